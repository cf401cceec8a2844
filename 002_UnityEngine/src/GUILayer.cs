/*
 * Looks up texture boxes and their screen rectangles by name on a GUI layer. Each public method
 * passes its arguments unchanged to a static partial Internal_ counterpart, with this as
 * selfReference.
 */
using System.Runtime.CompilerServices;


namespace UnityEngine
{
    public partial class GUILayer : Behaviour {
        private static partial TextureBox Internal_GetTexture(GUILayer selfReference, string name);
        private static partial void Internal_SetPosition(GUILayer selfReference, string name, Rect r);
        private static partial Rect Internal_GetPosition(GUILayer selfReference, string name);
        
        // Get a named texturebox
        public TextureBox GetTexture(string name)
        {
            // Returns whatever the internal lookup gives for name. No null or empty check is made
            // on name here.
            return Internal_GetTexture(this, name);
        }
        // *undocumented*
        public void SetPosition(string name, Rect r)
        {
            Internal_SetPosition(this, name, r);
        }
        // *undocumented*
        public Rect GetPosition(string name)
        {
            return Internal_GetPosition(this, name);
        }
    }
}
