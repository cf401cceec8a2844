/*
 * Draws debug shapes and holds the gizmo color, using static members only. Each draw method
 * forwards to a static partial Internal_ method, except DrawRay, which is built on DrawLine and
 * has no internal call of its own.
 */
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Gizmos {
        private static partial Color Internal_GetColor();
        private static partial void Internal_SetColor(Color value);
        private static partial void Internal_DrawSphere(Vector3 center, float radius);
        private static partial void Internal_DrawWireSphere(Vector3 center, float radius);
        private static partial void Internal_DrawLine(Vector3 from, Vector3 to);

        // *undocumented*
        public static void DrawSphere(Vector3 center, float radius)
        {
            Internal_DrawSphere(center, radius);
        }
        // Draw a wireframe sphere with /center/ and /radius/.
        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Internal_DrawWireSphere(center, radius);
        }
        // *undocumented*
        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Internal_DrawLine(from, to);
        }
        // *undocumented*
        public static void DrawRay(Vector3 from, Vector3 to)
        {
            // The second argument is added to the start point, so it acts as an offset rather than
            // an end point. For example, from (1,0,0) and to (0,2,0) draw a line ending at
            // (1,2,0).
            DrawLine(from, from + to);
        }
        
        // The color used for all following gizmo

        public static Color color
        {
            get
            {
                return Internal_GetColor();
            }
            // Static, so one color value is shared by every caller of the draw methods above.
            set
            {
                Internal_SetColor(value);
            }
        }
    }
}
