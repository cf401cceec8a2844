/*
 * Gives a text mesh one text property. It is read through Internal_GetText and written through
 * Internal_SetText, both with this as selfReference, and nothing is cached here.
 */
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class TextMesh : GOComponent {
        private static partial string Internal_GetText(TextMesh selfReference);
        private static partial void Internal_SetText(TextMesh selfReference, string value);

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
