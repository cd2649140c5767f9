/*
 * Unlocks character movement and advances from inside its own start, so it never receives an
 * Update, and GameManager shows its empty sentence and null clip when leaving it.
 */
using UnityEngine;

namespace VALDAFEN
{
    public class FreeMovementPhase : GamePhase
    {
        public override string EndPhaseSentence => string.Empty;
        public override AudioClip EndPhaseAudio => null;

        public FreeMovementPhase(GameManager gameManager) : base(gameManager) { }

        protected override void OnPhaseStarted()
        {
            base.OnPhaseStarted();
            Character.Instance.UnlockMovement();
            UnitySingleton<GameManager>.Instance.MoveToNextPhase();
        }
    }
}
