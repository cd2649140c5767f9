/*
 * Plays the final scripted sequence as a chain of timers, each of which starts counting only after
 * the previous stage is reached. After startPhaseDelay the character is frozen facing the wall.
 * Then the wall animation starts, the post-process fade ramps in, and the quote and then the
 * credits appear before the MainMenu scene loads. The delays therefore add up: with
 * startPhaseDelay 2, wallDelay 3, fadeInDelay 1, displayQuote 4 and creditDisplay 5, the fade is
 * full at 7 seconds and the scene loads at about 16.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VALDAFEN
{
	public class DeliriumGamePhase : GamePhase
	{
		private float wallDelay;
		private float fadeInDelay;
		private float startDelay;
		private float quoteDelay;
		private float creditsDelay;

		/// <summary>
		/// One-shot flags that make the start setup and the end audio run on a single frame,
		/// although their branches are entered every frame.
		/// </summary>
		private bool startDone;
		private bool endDone;

		public DeliriumGamePhase(GameManager gameManager) : base(gameManager) { }
		public override string EndPhaseSentence => "If you don't get lost, there's a chance you may never be found.";
		public override AudioClip EndPhaseAudio => UnitySingleton<DeliriumGamePhaseData>.Instance.endAudioClip;
		public string StartPhaseSentence => "But what...what's going on? I hear, I see and I feel impossible things! What is happening to me?";

		protected override void OnPhaseStarted()
		{
			base.OnPhaseStarted();
			UnitySingleton<DeliriumGamePhaseData>.Instance.particleSystems.SetActive(true);
		}

		public override void Update()
		{
			base.Update();

			startDelay += Time.deltaTime;
			if (startDelay >= UnitySingleton<DeliriumGamePhaseData>.Instance.startPhaseDelay)
			{
				if (!startDone)
				{
					startDone = true;
					GameManager.SentenceDisplay.SetSentence(StartPhaseSentence,
						UnitySingleton<DeliriumGamePhaseData>.Instance.startAudioClip);

					Character.Instance.BlockCameraMovement(true);
					Character.Instance.BlockMovement();

					Character.Instance.transform.position =
						UnitySingleton<DeliriumGamePhaseData>.Instance.deliriumPoint.transform.position;
					Character.Instance.transform.LookAt(UnitySingleton<DeliriumGamePhaseData>.Instance.wall.transform);
				}

				wallDelay += Time.deltaTime;
				if (wallDelay > UnitySingleton<DeliriumGamePhaseData>.Instance.wallDelay)
				{
					UnitySingleton<DeliriumGamePhaseData>.Instance.wall.enabled = true;
					fadeInDelay += Time.deltaTime;
					if (fadeInDelay > UnitySingleton<DeliriumGamePhaseData>.Instance.fadeInDelay)
					{
						// The weight is the number of seconds elapsed past the fade threshold, so
						// the fade reaches 1 one second after it begins; with fadeInDelay 2, a
						// counter of 2.5 gives 0.5.
						var fadeInWeight = fadeInDelay - UnitySingleton<DeliriumGamePhaseData>.Instance.fadeInDelay;
						UnitySingleton<PostProcessorEffect>.Instance.SetFadeInWeight(fadeInWeight);
						if (fadeInWeight >= 1.0f)
						{
							if (!endDone)
							{
								endDone = true;
								// Plays the end clip directly with an empty line, since this phase
								// finishes by loading a scene rather than by calling
								// MoveToNextPhase.
								GameManager.SentenceDisplay.SetSentence(string.Empty, EndPhaseAudio);
							}

							UnitySingleton<DeliriumGamePhaseData>.Instance.quote.SetActive(true);
							quoteDelay += Time.deltaTime;
							if (quoteDelay > UnitySingleton<DeliriumGamePhaseData>.Instance.displayQuote)
							{
								UnitySingleton<DeliriumGamePhaseData>.Instance.credits.SetActive(true);
								creditsDelay += Time.deltaTime;
								if (creditsDelay > UnitySingleton<DeliriumGamePhaseData>.Instance.creditDisplay)
								{
									SceneManager.LoadScene("MainMenu");
								}
							}
						}
					}
				}
			}
		}
	}
}
