using System;
using System.Runtime.CompilerServices;


namespace UnityEngine
{
    /// <summary>
    /// Setting the texture takes a Texture reference, while GUILayer finds boxes by name.
    /// </summary>
    public partial class TextureBox : Object {
        private static partial Color Internal_GetColor(TextureBox selfReference);
        private static partial void Internal_SetColor(TextureBox selfReference, Color value);
        private static partial void Internal_SetTexture(TextureBox selfReference, Texture tex);
        
        public void SetTexture(Texture tex)
        {
            Internal_SetTexture(this, tex);
        }
        
        
        // The color of the texture box. The texture will fade if this is a fading texture
        public Color color {
            get {
                return Internal_GetColor(this);
            }
            // Color is a value type, so changing a fetched color has no effect until it is
            // assigned back.
            set {
                Internal_SetColor(this, value);
            }
        }
    }
}
