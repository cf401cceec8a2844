// Stand-in for the engine: what the graphics hardware supports (state set by the host).
namespace UnityEngine
{
	public static class Graphics
	{
		public static bool supportsVertexProgram { get { return Internal_SupportsVertexProgram; } }
		internal static bool Internal_SupportsVertexProgram = true;
	}
}
