using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// A single material reference; each read and write goes to the engine.
    /// </summary>
    public class Skybox : GOComponent {
        [MethodImpl(MethodImplOptions.InternalCall)] static extern Material Internal_GetMaterial(Skybox selfReference);
        [MethodImpl(MethodImplOptions.InternalCall)] static extern void Internal_SetMaterial(Skybox selfReference, Material value);

        // The skybox material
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
