/*
 * Exposes a texture's frame count and its current frame. Each property access forwards to a static
 * partial Internal_ method, passing the texture itself as selfReference, and no value is cached in
 * this class.
 */
using System.Runtime.CompilerServices;


namespace UnityEngine
{
    public partial class FileTexture : Texture {
        private static partial int Internal_GetFrameCount(FileTexture selfReference);
        private static partial int Internal_GetFrame(FileTexture selfReference);
        private static partial void Internal_SetFrame(FileTexture selfReference, int value);
        
        // Get amount of movie frames
        public int frameCount
        {
            get
            {
                return Internal_GetFrameCount(this);
            }
        }
        
        
        // Get frame
        public int frame
        {
            get
            {
                return Internal_GetFrame(this);
            }

            // The new frame is passed on as given; this setter does not compare it with
            // frameCount.
            set
            {
                Internal_SetFrame(this, value);
            }
        }
    }
}
