/*
 * Holds scene references and the cooldown for the hearing phase; Start hides the remote and the
 * television until that phase activates them.
 */
using UnityEngine;

namespace VALDAFEN
{
	public class HearingGamePhaseData : UnitySingleton<HearingGamePhaseData>
	{
		public GameObject remote = default;
		public Television television = default;
		public float interactionDelay;
		public AudioClip endPhaseAudio;

		#region Mono
		
		private void Start()
		{
			remote.SetActive(false);
			television.gameObject.SetActive(false);
		}

		#endregion
	}
}
