/*
 * Exposes one emit flag for a particle emitter. Reading calls Internal_IsEmitting and writing
 * calls Internal_SetEmit, both with this as selfReference, so the flag is not stored in this
 * class.
 */
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class ParticleEmitter : GOComponent {
        private static partial bool Internal_IsEmitting(ParticleEmitter selfReference);
        private static partial void Internal_SetEmit(ParticleEmitter selfReference, bool value);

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
