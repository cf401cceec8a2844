// Stand-in for the engine's native side of Skybox: the material it holds.
namespace UnityEngine
{
	public partial class Skybox
	{
		internal Material m_Material;

		private static partial Material Internal_GetMaterial(Skybox selfReference) { return selfReference.m_Material; }
		private static partial void Internal_SetMaterial(Skybox selfReference, Material value) { selfReference.m_Material = value; }
	}
}
