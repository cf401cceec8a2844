using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Holds a single material, read and written through the engine on every access.
    /// </summary>
    public class ShaderLayer : Behaviour {
        [MethodImpl(MethodImplOptions.InternalCall)] static extern Material Internal_GetMaterial(ShaderLayer selfReference);
        [MethodImpl(MethodImplOptions.InternalCall)] static extern void Internal_SetMaterial(ShaderLayer selfReference, Material value);
        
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
