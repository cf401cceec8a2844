using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Text goes across as a string on every set, so frequent updates each cost a native call.
    /// </summary>
    public class TextMesh : GOComponent {
        [MethodImpl(MethodImplOptions.InternalCall)] static extern string Internal_GetText(TextMesh selfReference);
        [MethodImpl(MethodImplOptions.InternalCall)] static extern void Internal_SetText(TextMesh selfReference, string value);

        // The text that is displayed
        public string text {
            get {
                return Internal_GetText(this);
            }
            set {
                Internal_SetText(this, value);
            }
        }
    }
}
