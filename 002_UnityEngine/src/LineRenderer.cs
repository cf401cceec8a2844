/*
 * Builds lines on a component through integer handles. AddLine returns a handle, and AddPosition,
 * SetWidth and RemoveLine take that handle to address the same line. Each method forwards to a
 * static partial Internal_ method with this as selfReference.
 */
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class LineRenderer : GOComponent {
        private static partial int Internal_AddLine(LineRenderer selfReference, Color c1, Color c2);
        private static partial void Internal_RemoveLine(LineRenderer selfReference, int handle);
        private static partial void Internal_AddPosition(LineRenderer selfReference, int handle, Vector3 position);
        private static partial void Internal_SetWidth(LineRenderer selfReference, int handle, float start, float end);

        // *undocumented*
        public int AddLine(Color c1, Color c2)
        {
            // The returned int is the only reference to the new line that this class hands back,
            // so callers must keep it for later calls.
            return Internal_AddLine(this, c1, c2);
        }
        // *undocumented*
        public void RemoveLine(int handle)
        {
            Internal_RemoveLine(this, handle);
        }
        // *undocumented*
        public void AddPosition(int handle, Vector3 position)
        {
            Internal_AddPosition(this, handle, position);
        }
        // *undocumented*
        public void SetWidth(int handle, float start, float end)
        {
            // start and end are forwarded in that order, with no checks.
            Internal_SetWidth(this, handle, start, end);
        }
    }
}
