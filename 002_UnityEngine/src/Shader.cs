/*
 * Holds global shader state through static members only: clearing registrations, the texture unit
 * count and a single color. Every member forwards straight to a static partial Internal_ method,
 * so there is no per-instance state.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Shader : Object {
        private static partial void Internal_ClearAll();
        private static partial int Internal_GetTextureUnitCount();
        private static partial void Internal_SetTextureUnitCount(int value);
        private static partial void Internal_SetColor(Color color);

        // Clear all shader registrations
        public static void ClearAll()
        {
            Internal_ClearAll();
        }
        
        
        
        // The amount of texture units available for rendering.
        public static int textureUnitCount
        {
            get
            {
                return Internal_GetTextureUnitCount();
            }

            set
            {
                Internal_SetTextureUnitCount(value);
            }
        }
        /// <summary>
        /// Takes only a color and no property name, unlike ShaderProperties.SetColor.
        /// </summary>
        public static void SetColor(Color color)
        {
            Internal_SetColor(color);
        }

    }
}
