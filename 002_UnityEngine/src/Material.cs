using System;
using System.Runtime.CompilerServices;


namespace UnityEngine
{
    /// <summary>
    /// Named properties are matched by the engine; a name the shader lacks is not checked on this
    /// side.
    /// </summary>
    public partial class Material : Object {
        private static partial void Internal_SetColor(Material selfReference, string name, Color color);
        private static partial void Internal_SetTexture(Material selfReference, string name, Texture tex);
        private static partial void Internal_SetMatrix(Material selfReference, string name, Matrix4x4 mat);
        /// <summary>
        /// The target material is passed first, so lhs and rhs are read while this material
        /// receives the result.
        /// </summary>
        private static partial void Internal_Lerp(Material selfReference, Material lhs, Material rhs, float t);
        private static partial Shader Internal_GetShader(Material selfReference);
        private static partial void Internal_SetShader(Material selfReference, Shader value);
        private static partial int Internal_GetPassCount(Material selfReference);
        /// <summary>
        /// No check against passCount is made here before the pass index goes to the engine.
        /// </summary>
        private static partial void Internal_SetPass(Material selfReference, int pass);
        /// <summary>
        /// Static factory: the shader is given as a string and the returned Material may come back
        /// null, which is not checked here.
        /// </summary>
        private static partial Material Internal_Create(string shader);
        // Set a named color property in the material.
        public void SetColor(string name, Color color)
        {
            Internal_SetColor(this, name, color);
        }
        // Set a named texture property in the material.
        public void SetTexture(string name, Texture tex)
        {
            Internal_SetTexture(this, name, tex);
        }
        public void SetMatrix(string name, Matrix4x4 mat)
        {
            Internal_SetMatrix(this, name, mat);
        }
        
        // Interpolates every property by /t/ between /lhs/ and /rhs/.
        public void Lerp(Material lhs, Material rhs, float t)
        {
            Internal_Lerp(this, lhs, rhs, t);
        }
        // Activate the given pass for rendering.
        public void SetPass(int pass)
        {
            Internal_SetPass(this, pass);
        }
        
        // Create a new material from shader.
        public static Material Create(string shader)
        {
            return Internal_Create(shader);
        }
        
        // The shader used by the material.
        public Shader shader {
            get {
                return Internal_GetShader(this);
            }
            // Swapping the shader goes straight to the engine; passCount should be read again
            // afterwards instead of reusing an earlier value.
            set {
                Internal_SetShader(this, value);
            }
        }
        // How many passes are in this material (Read Only).
        public int passCount {
            get {
                return Internal_GetPassCount(this);
            }
        }
    }
}
