/*
 * Runs a two-step hearing puzzle. The player first grabs the remote while it is on screen, which
 * hides the remote and enables the interact key. The player then uses the television repeatedly
 * until its Interact call reports the end. The interact callback only sets a flag, after the
 * cooldown and a visibility check. Update consumes that flag, calls Interact and restarts the
 * cooldown. When Interact returns true, all inputs are released and the next phase starts.
 */
using UnityEngine;

namespace VALDAFEN
{
	public class HearingGamePhase : GamePhase
	{
		private float interactionDelay;
		private bool hasGrabbed;
		private bool interact;

		public HearingGamePhase(GameManager gameManager) : base(gameManager) { }
		public override string EndPhaseSentence => "Finally, I can hear again";
		public override AudioClip EndPhaseAudio => UnitySingleton<HearingGamePhaseData>.Instance.endPhaseAudio;

		protected override void OnPhaseStarted()
		{
			base.OnPhaseStarted();

			UnitySingleton<InputManager>.Instance.Register(this, UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.GRAB),
				InputState.Released, OnGrabReleased);
			UnitySingleton<HearingGamePhaseData>.Instance.remote.SetActive(true);
			UnitySingleton<HearingGamePhaseData>.Instance.television.gameObject.SetActive(true);
		}

		public override void Update()
		{
			base.Update();

			if (hasGrabbed)
			{
				// interactionDelay starts at zero and grows only after the grab, so even the first
				// use of the television waits the full cooldown.
				if (interactionDelay >= UnitySingleton<HearingGamePhaseData>.Instance.interactionDelay)
				{
					var tv = UnitySingleton<HearingGamePhaseData>.Instance.television;

					if (IsVisible(tv.gameObject))
					{
						UnitySingleton<KeyDisplay>.Instance.Display(InputManager.INTERACT, tv.gameObject);

						if (interact)
						{
							var end = tv.Interact();
							interactionDelay = 0f;
							// The flag is cleared together with the timer, so one key release
							// yields at most one Interact call.
							interact = false;

							if (end)
							{
								UnitySingleton<KeyDisplay>.Instance.Hide();
								UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
								UnitySingleton<GameManager>.Instance.MoveToNextPhase();
								return;
							}
						}
					}
					else
					{
						UnitySingleton<KeyDisplay>.Instance.Hide();
						return;
					}
				}
				else
				{
					interactionDelay += Time.deltaTime;
					UnitySingleton<KeyDisplay>.Instance.Hide();
					return;
				}
			}
			else
			{
				var remote = UnitySingleton<HearingGamePhaseData>.Instance.remote;
				if (IsVisible(remote))
				{
					UnitySingleton<KeyDisplay>.Instance.Display(InputManager.GRAB, remote);
				}
				else
				{
					UnitySingleton<KeyDisplay>.Instance.Hide();
				}
			}
		}

		private void OnGrabReleased()
		{
			var remote = UnitySingleton<HearingGamePhaseData>.Instance.remote;
			// The hasGrabbed check keeps the interact handler from being registered twice if grab
			// is released again.
			if (IsVisible(remote) && !hasGrabbed)
			{
				hasGrabbed = true;
				remote.SetActive(false);
				UnitySingleton<InputManager>.Instance.Register(this,
					UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.INTERACT), InputState.Released,
					OnInteractReleased);
			}
		}

		private void OnInteractReleased()
		{
			if (interactionDelay >= UnitySingleton<HearingGamePhaseData>.Instance.interactionDelay)
			{
				var tv = UnitySingleton<HearingGamePhaseData>.Instance.television;

				if (IsVisible(tv.gameObject))
				{
					interact = true;
				}
			}
		}
	}
}
