/*
 * Base class for every game phase: GameManager calls Start once when the phase is dequeued, which
 * runs the OnPhaseStarted hook, and then calls Update every frame until another phase replaces it.
 */
using UnityEngine;

namespace VALDAFEN
{
	public abstract class GamePhase
	{
		private GameManager gameManager;

		public abstract string EndPhaseSentence { get; }
		public abstract AudioClip EndPhaseAudio { get; }

		protected GameManager GameManager => gameManager;

		protected GamePhase(GameManager gameManager)
		{
			this.gameManager = gameManager;
		}

		public void Start()
		{
			OnPhaseStarted();
		}

		public virtual void Update()
		{
		}

		protected virtual void OnPhaseStarted()
		{
		}

		public bool IsVisible(GameObject gameObject)
		{
			var pos = Character.Instance.Camera.WorldToViewportPoint(gameObject.transform.position);
			// A z above 0 means in front of the camera, and x and y must lie strictly between 0
			// and 1. Only the object's pivot is tested, so a pivot exactly on the screen edge
			// counts as hidden.
			return pos.z > 0 && pos.x > 0 && pos.x < 1 && pos.y > 0 && pos.y < 1;
		}
	}
}
