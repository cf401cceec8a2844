// Stand-in for the engine's native side of ShaderLayer: the material it holds.
namespace UnityEngine
{
	public partial class ShaderLayer
	{
		internal Material m_Material;

		private static partial Material Internal_GetMaterial(ShaderLayer selfReference) { return selfReference.m_Material; }
		private static partial void Internal_SetMaterial(ShaderLayer selfReference, Material value) { selfReference.m_Material = value; }
	}
}
