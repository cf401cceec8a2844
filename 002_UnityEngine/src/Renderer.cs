using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Only the first material is exposed through this property.
    /// </summary>
    public partial class Renderer : GOComponent {
        private static partial Material Internal_GetMaterial(Renderer selfReference);
        private static partial void Internal_SetMaterial(Renderer selfReference, Material value);

        // Returns the first material assigned to the renderer. Changing material changes the material of the object belonging to the renderer i.e the object that latest frame was closest to the camera.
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
