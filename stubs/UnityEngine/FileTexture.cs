// Stand-in for the engine's native side of FileTexture: a movie texture's frames (the host sets the count).
namespace UnityEngine
{
	public partial class FileTexture
	{
		internal int Internal_FrameCount = 1;
		internal int m_Frame;

		private static partial int Internal_GetFrameCount(FileTexture selfReference) { return selfReference.Internal_FrameCount; }
		private static partial int Internal_GetFrame(FileTexture selfReference) { return selfReference.m_Frame; }
		private static partial void Internal_SetFrame(FileTexture selfReference, int value) { selfReference.m_Frame = value; }
	}
}
