using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Reading gives the engine's current emitting state, not the last value written.
    /// </summary>
    public class ParticleEmitter : GOComponent {
        [MethodImpl(MethodImplOptions.InternalCall)] static extern bool Internal_IsEmitting(ParticleEmitter selfReference);
        [MethodImpl(MethodImplOptions.InternalCall)] static extern void Internal_SetEmit(ParticleEmitter selfReference, bool value);

        // Are the particles supposed to keep on being emitted ?
        public bool emit {
            get {
                return Internal_IsEmitting(this);
            }
            set {
                Internal_SetEmit(this, value);
            }
        }
    }
}
