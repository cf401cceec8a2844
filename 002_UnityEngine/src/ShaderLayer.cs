/*
 * Gives a layer one material property. It is read through Internal_GetMaterial and written through
 * Internal_SetMaterial, both with this as selfReference, and nothing is cached here.
 */
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class ShaderLayer : Behaviour {
        private static partial Material Internal_GetMaterial(ShaderLayer selfReference);
        private static partial void Internal_SetMaterial(ShaderLayer selfReference, Material value);
        
        public Material material {
            get {
                return Internal_GetMaterial(this);
            }
            set {
                Internal_SetMaterial(this, value);
            }
        }
    }
}
