/*
 * Sets named float, color and texture values through static methods, with no instance needed. Each
 * method passes its name and value unchanged to its static partial Internal_ counterpart.
 */
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class ShaderProperties {
        private static partial void Internal_SetFloat(string name, float f);
        private static partial void Internal_SetColor(string name, Color color);
        private static partial void Internal_SetTexture(string name, Texture tex);

        /// <summary>
        /// No check is made on name, so a null or empty name is passed on as given.
        /// </summary>
        public static void SetFloat(string name, float f)
        {
            Internal_SetFloat (name, f);
        }

        public static void SetColor(string name, Color color)
        {
            Internal_SetColor (name, color);
        }

        public static void SetTexture(string name, Texture tex)
        {
			Internal_SetTexture (name, tex);
        }
    }
}
