/*
 * Holds scene references and timings for the delirium phase; Start switches off the particles,
 * quote, credits and wall animator so they stay hidden until that phase turns them on one by one.
 */
using UnityEngine;

namespace VALDAFEN
{
	public class DeliriumGamePhaseData : UnitySingleton<DeliriumGamePhaseData>
	{
		public GameObject deliriumPoint;
		public GameObject particleSystems;

		public Animator wall;

		public AudioClip endAudioClip;
		public AudioClip startAudioClip;

		public GameObject quote;
		public GameObject credits;
		
		/// <summary>
		/// All of these are seconds, and each is counted from the moment the previous stage of the
		/// delirium sequence was reached.
		/// </summary>
		[Space]
		public float startPhaseDelay;
		public float wallDelay;
		public float fadeInDelay;
		public float displayQuote;
		public float creditDisplay;

		#region Mono

		private void Start()
		{
			particleSystems.SetActive(false);
			quote.SetActive(false);
			credits.SetActive(false);
			wall.enabled = false;
		}

		#endregion
	}
}
