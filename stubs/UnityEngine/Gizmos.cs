// Stand-in for the engine's native side of Gizmos: editor drawing, only the colour kept.
namespace UnityEngine
{
	public partial class Gizmos
	{
		internal static Color m_Color = Color.white;

		private static partial Color Internal_GetColor() { return m_Color; }
		private static partial void Internal_SetColor(Color value) { m_Color = value; }
		private static partial void Internal_DrawSphere(Vector3 center, float radius) { }
		private static partial void Internal_DrawWireSphere(Vector3 center, float radius) { }
		private static partial void Internal_DrawLine(Vector3 from, Vector3 to) { }
	}
}
