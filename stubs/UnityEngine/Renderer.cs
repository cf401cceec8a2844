// Stand-in for the engine's native side of Renderer: the material it holds.
namespace UnityEngine
{
	public partial class Renderer
	{
		internal Material m_Material;

		private static partial Material Internal_GetMaterial(Renderer selfReference) { return selfReference.m_Material; }
		private static partial void Internal_SetMaterial(Renderer selfReference, Material value) { selfReference.m_Material = value; }
	}
}
