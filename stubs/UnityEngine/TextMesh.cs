// Stand-in for the engine's native side of TextMesh: the text it shows.
namespace UnityEngine
{
	public partial class TextMesh
	{
		internal string m_Text = "";

		private static partial string Internal_GetText(TextMesh selfReference) { return selfReference.m_Text; }
		private static partial void Internal_SetText(TextMesh selfReference, string value) { selfReference.m_Text = value; }
	}
}
