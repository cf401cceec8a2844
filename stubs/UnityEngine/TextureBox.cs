// Stand-in for the engine's native side of TextureBox: a GUI box's colour and place.
namespace UnityEngine
{
	public partial class TextureBox
	{
		internal Color m_Color = Color.white;
		internal Rect Internal_Position;

		private static partial Color Internal_GetColor(TextureBox selfReference) { return selfReference.m_Color; }
		private static partial void Internal_SetColor(TextureBox selfReference, Color value) { selfReference.m_Color = value; }
		private static partial void Internal_SetTexture(TextureBox selfReference, Texture tex) { }
	}
}
