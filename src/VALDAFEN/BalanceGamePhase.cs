/*
 * Runs a balancing challenge in which the character keeps tipping sideways and the player holds
 * the move keys to push the tilt back. Once the balance point is on screen, releasing Space
 * teleports the character onto it and starts an attempt. The input callbacks only change the drift
 * field. Update turns drift into rotation, reads back the resulting lean, and then overwrites
 * drift with that lean. Tipping past MaxAngle returns the character to the origin point and
 * re-arms Space for a retry, and staying within the limit for BalanceDuration seconds ends the
 * phase.
 */
using UnityEngine;

namespace VALDAFEN
{
	public class BalanceGamePhase : GamePhase
	{
		/// <summary>
		/// True only during an attempt; it gates the tilt simulation in Update, and the "Stand up"
		/// prompt appears only while it is false.
		/// </summary>
		private bool gamePhaseStarted;
		private Sense drift;
		private Sense currentDirection;
		private float balanceTime;


		public override string EndPhaseSentence => "I have finally found a proper balance. Let's explore this room a little...";

		public string FallSentence => "Ouch! That hurts!";

		public override AudioClip EndPhaseAudio => UnitySingleton<BalanceGamePhaseData>.Instance.EndPhaseAudio;

		public BalanceGamePhase(GameManager gameManager) : base(gameManager)
		{
		}

		protected override void OnPhaseStarted()
		{
			base.OnPhaseStarted();
			UnitySingleton<InputManager>.Instance.Register(this, KeyCode.Space, InputState.Released, OnSpaceReleased);
		}

		public override void Update()
		{
			base.Update();

			var gamePhaseData = UnitySingleton<BalanceGamePhaseData>.Instance;
			var balancePoint = gamePhaseData.BalancePoint;
			if (!gamePhaseStarted && IsVisible(balancePoint))
			{
				UnitySingleton<KeyDisplay>.Instance.Display(KeyCode.Space, "Stand up", balancePoint);
			}
			else
			{
				UnitySingleton<KeyDisplay>.Instance.Hide();
			}

			if (gamePhaseStarted)
			{
				// Seconds spent in the current attempt; for example, at 60 fps with a
				// BalanceDuration of 5, about 300 frames must pass without a fall.
				balanceTime += Time.deltaTime;
				// The character keeps rolling toward the current drift, so without input the tilt
				// only grows until the angle limit ends the attempt.
				var rotation = drift == Sense.Left ? Character.Instance.transform.forward : Character.Instance.transform.forward * -1f;
				Character.Instance.transform.Rotate(rotation, Time.deltaTime * gamePhaseData.FallingSpeed);
				// The implicit Vector3-to-Vector2 conversion drops z, so this is the lean in the
				// x/y plane, and a negative result is read as leaning left.
				var angle = Vector2.SignedAngle(Character.Instance.transform.up, Vector3.up);
				if (angle < 0f)
				{
					currentDirection = Sense.Left;
				}
				else
				{
					currentDirection = Sense.Right;
				}

				// The hint for the matching move key appears only while the drift used for this
				// frame's rotation equals the measured lean.
				if (drift == currentDirection)
				{
					if (currentDirection == Sense.Left)
					{
						UnitySingleton<EquilibrateDisplay>.Instance.DisplayLeft(UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.MOVE_LEFT).ToString());
					}
					else
					{
						UnitySingleton<EquilibrateDisplay>.Instance.DisplayRight(UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.MOVE_RIGHT).ToString());
					}
				}
				else
				{
					UnitySingleton<EquilibrateDisplay>.Instance.Hide();
				}
				drift = currentDirection;

				// Both bounds are inclusive: with MaxAngle 30, an angle of exactly -30 survives
				// and -30.5 ends the attempt.
				if (!IsAngleBetween(angle, gamePhaseData.MaxAngle * -1f, gamePhaseData.MaxAngle))
				{
					gamePhaseStarted = false;
					Character.Instance.transform.position = gamePhaseData.OriginPoint.transform.position;
					Character.Instance.transform.rotation = gamePhaseData.OriginPoint.transform.rotation;
					// Clearing every registration drops the move-key handlers, and Space is then
					// registered again so the next release starts a fresh attempt.
					UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
					UnitySingleton<InputManager>.Instance.Register(this, KeyCode.Space, InputState.Released, OnSpaceReleased);
					Character.Instance.BlockCameraMovement(false);
					UnitySingleton<EquilibrateDisplay>.Instance.Hide();
					GameManager.SentenceDisplay.SetSentence(FallSentence, gamePhaseData.FallAudio);
					return;
				}

				// This is checked after the fall test, so a frame that both exceeds the angle and
				// reaches the duration counts as a fall.
				if (balanceTime >= gamePhaseData.BalanceDuration)
				{
					UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
					Character.Instance.BlockCameraMovement(false);
					UnitySingleton<EquilibrateDisplay>.Instance.Hide();
					UnitySingleton<GameManager>.Instance.MoveToNextPhase();
				}
			}
		}

		private void OnSpaceReleased()
		{
			gamePhaseStarted = true;
			balanceTime = 0f;
			// Reset per attempt so a retry starts from zero time and a known drift.
			drift = Sense.Left;
			// Space is removed during the attempt so a second release cannot restart it midway,
			// and the fall branch registers it again.
			UnitySingleton<InputManager>.Instance.UnRegister(this, KeyCode.Space, InputState.Released);
			UnitySingleton<InputManager>.Instance.Register(this, UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.MOVE_LEFT), InputState.Holded, OnMoveLeftHolded);
			UnitySingleton<InputManager>.Instance.Register(this, UnitySingleton<InputManager>.Instance.GetKeyCode(InputManager.MOVE_RIGHT), InputState.Holded, OnMoveRightHolded);
			Character.Instance.BlockCameraMovement(true);

			var gamePhaseData = UnitySingleton<BalanceGamePhaseData>.Instance;
			Character.Instance.transform.position = gamePhaseData.BalancePoint.transform.position;
			Character.Instance.transform.rotation = gamePhaseData.BalancePoint.transform.rotation;
		}

		/// <summary>
		/// Holding left sets the drift to the right, and holding right sets it to the left,
		/// countering the lean for the rotation applied in the next Update.
		/// </summary>
		private void OnMoveLeftHolded()
		{
			drift = Sense.Right;
		}

		private void OnMoveRightHolded()
		{
			drift = Sense.Left;
		}

		/// <summary>
		/// Both ends are inclusive, and if min exceeds max then no angle passes.
		/// </summary>
		public static bool IsAngleBetween(float angle, float min, float max)
		{
			return angle >= min && angle <= max;
		}

		private enum Sense
		{
			Left,
			Right
		}
	}
}
