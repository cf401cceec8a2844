// Stand-in for the engine: the animation calls made on a GameObject. They act on its AnimationComponent;
// SampleAnimation only records the clip and time (state only).
namespace UnityEngine
{
	public partial class GameObject
	{
		// Last SampleAnimation call.
		internal Animation Internal_SampledAnimation;
		internal float Internal_SampledTime;

		public void PlayAnimation(Animation clip)
		{
			if (animation != null) animation.Play(clip);
		}

		public void SampleAnimation(Animation clip, float time) { Internal_SampledAnimation = clip; Internal_SampledTime = time; }

		public void StopAnimation()
		{
			if (animation != null) animation.Stop();
		}
	}
}
