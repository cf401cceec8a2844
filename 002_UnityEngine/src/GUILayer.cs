using System.Runtime.CompilerServices;


namespace UnityEngine
{
    /// <summary>
    /// Every call here finds the box by a string name; an unknown name is handled by the engine,
    /// not here.
    /// </summary>
    public class GUILayer : Behaviour {
        [MethodImpl(MethodImplOptions.InternalCall)] static extern TextureBox Internal_GetTexture(GUILayer selfReference, string name);
        [MethodImpl(MethodImplOptions.InternalCall)] static extern void Internal_SetPosition(GUILayer selfReference, string name, Rect r);
        [MethodImpl(MethodImplOptions.InternalCall)] static extern Rect Internal_GetPosition(GUILayer selfReference, string name);
        
        // Get a named texturebox
        public TextureBox GetTexture(string name)
        {
            // May return null if no box has that name; the result isn't checked.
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
