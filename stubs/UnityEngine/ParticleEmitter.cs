// Stand-in for the engine's native side of ParticleEmitter: whether it emits, no particles.
namespace UnityEngine
{
	public partial class ParticleEmitter
	{
		internal bool m_Emit = true;

		private static partial bool Internal_IsEmitting(ParticleEmitter selfReference) { return selfReference.m_Emit; }
		private static partial void Internal_SetEmit(ParticleEmitter selfReference, bool value) { selfReference.m_Emit = value; }
	}
}
