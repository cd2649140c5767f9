/*
 * Drives one PostProcessVolume on this object with either a blur profile or a fade-in profile.
 * Each setter swaps in its profile before setting the weight, so the most recent call decides
 * which effect shows. Both setters depend on Start having already fetched the volume.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace VALDAFEN
{
	public class PostProcessorEffect : UnitySingleton<PostProcessorEffect>
	{
		private PostProcessVolume postProcessVolume;
		[SerializeField] private PostProcessProfile blurryProfile = default;
		[SerializeField] private PostProcessProfile fadeInProfile = default;

		private void Start()
		{
			postProcessVolume = GetComponent<PostProcessVolume>();
		}

		public void SetBlurryWeight(float weight)
		{
			postProcessVolume.profile = blurryProfile;
			postProcessVolume.weight = weight;
		}

		public void SetFadeInWeight(float weight)
		{
			postProcessVolume.profile = fadeInProfile;
			postProcessVolume.weight = weight;
		}
	}
}
