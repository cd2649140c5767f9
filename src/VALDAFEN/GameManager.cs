/*
 * Drives the game as a fixed queue of nine phases: Start enqueues them in order, shows the opening
 * line and starts the first phase. Each phase signals completion by calling MoveToNextPhase, which
 * shows the outgoing phase's closing line and audio and then starts the next phase. Update
 * forwards frames only to the current phase. Because phases call MoveToNextPhase from their own
 * Start or Update, the current phase can change in the middle of such a call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VALDAFEN
{
	public class GameManager : UnitySingleton<GameManager>
	{
		private Queue<GamePhase> gamePhases;
		private GamePhase currentGamePhase;

		[SerializeField] private SentenceDisplay sentenceDisplay = default;
		[SerializeField] private AudioClip startingAudio = default;

		[SerializeField] private Bounds worldBounds = default;

		private string StartingSentence => "What's happening to me? I don't feel well...Something is wrong...";
		public Bounds WorldBounds => worldBounds;

		public SentenceDisplay SentenceDisplay => sentenceDisplay;

		#region Mono

		private void Start()
		{
			gamePhases = new Queue<GamePhase>();
			gamePhases.Enqueue(new VisonGamePhase(this));
			gamePhases.Enqueue(new MovementGamePhase(this));
			gamePhases.Enqueue(new TouchGamePhase(this));
			gamePhases.Enqueue(new BalanceGamePhase(this));
			gamePhases.Enqueue(new FreeMovementPhase(this));
			gamePhases.Enqueue(new SmellGamePhase(this));
			gamePhases.Enqueue(new TasteGamePhase(this));
			gamePhases.Enqueue(new HearingGamePhase(this));
			gamePhases.Enqueue(new DeliriumGamePhase(this));

			sentenceDisplay.SetSentence(StartingSentence, startingAudio);
			MoveToNextPhase();
		}

		public void MoveToNextPhase()
		{
			// This is null only on the first call, so the opening sentence is not replaced by an
			// end line there.
			if (currentGamePhase != null)
			{
				sentenceDisplay.SetSentence(currentGamePhase.EndPhaseSentence, currentGamePhase.EndPhaseAudio);
			}

			if (gamePhases.Any())
			{
				currentGamePhase = gamePhases.Dequeue();
				currentGamePhase.Start();
			}
			else
			{
				// Clearing the phase stops Update from forwarding frames once the queue is empty.
				currentGamePhase = null;
				Debug.Log("End of the game");
			}
		}

		private void Update()
		{
			if (currentGamePhase != null)
			{
				currentGamePhase.Update();
			}
		}

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.red;
			// Extents are half-sizes, so doubling them gives the full size of the box.
			Gizmos.DrawWireCube(worldBounds.center, worldBounds.extents * 2);
		}

		#endregion
	}
}
