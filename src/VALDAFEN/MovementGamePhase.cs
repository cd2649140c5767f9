/*
 * Runs a sprite puzzle on the word mechanism. Each left click, while the mechanism is visible,
 * advances its sprites, and a true result from NextSprite counts as a solved combination. After
 * each solve short of the last, the arms line plays and clicks are ignored for InteractionDelay
 * seconds. The first click after that loads the next combination and advances it in the same
 * click. Once one combination per stored entry is solved, input is released and the next phase
 * starts with the leg audio as its end line.
 */
using UnityEngine;

namespace VALDAFEN
{
    public class MovementGamePhase : GamePhase
    {
        /// <summary>
        /// Number of solved combinations, which is also the index of the combination to load next.
        /// </summary>
        private int interactionCount;
        private float interactionDelay;
        /// <summary>
        /// Starts true so the first combination can be played without waiting.
        /// </summary>
        private bool delayIsOver;

        /// <summary>
        /// Set after a solve so that the next accepted click swaps in the next combination, which
        /// leaves the solved one on show during the cooldown.
        /// </summary>
        private bool startedWordMechanic;
        private SpriteCombinaison currentCombinaison;

        public override string EndPhaseSentence => "And now my legs? Something's wrong with my eyes... Everything is so strange...If only I could put my glasses on...";

        public string ArmsSentence => "I found my arms? But...I'm missing something...I feel so incomplete... ";
        public override AudioClip EndPhaseAudio => UnitySingleton<MovementGamePhaseData>.Instance.LegAudio;

        public MovementGamePhase(GameManager gameManager) : base(gameManager) { }

        protected override void OnPhaseStarted()
        {
            base.OnPhaseStarted();

            UnitySingleton<InputManager>.Instance.Register(this, KeyCode.Mouse0, InputState.Released,
                OnMouseLeftReleased);

            UnitySingleton<MovementGamePhaseData>.Instance.WordMechanism.gameObject.SetActive(true);
            startedWordMechanic = false;

            interactionCount = 0;
            delayIsOver = true;
            currentCombinaison = UnitySingleton<MovementGamePhaseData>.Instance.GetSpriteCombinaison(interactionCount);
            UnitySingleton<MovementGamePhaseData>.Instance.WordMechanism.Reset(currentCombinaison);
        }

        public override void Update()
        {
            base.Update();

            if (!delayIsOver)
            {
                interactionDelay += Time.deltaTime;
                // The prompt stays hidden during the cooldown, matching the clicks that
                // OnMouseLeftReleased ignores then.
                UnitySingleton<KeyDisplay>.Instance.Hide();

                if (interactionDelay >= UnitySingleton<MovementGamePhaseData>.Instance.InteractionDelay)
                {
                    delayIsOver = true;
                }
            }
            else
            {
                var wordMechanism = UnitySingleton<MovementGamePhaseData>.Instance.WordMechanism;
                if (IsVisible(wordMechanism.gameObject))
                {
                    UnitySingleton<KeyDisplay>.Instance.Display("Left Mouse", "Change Letter", wordMechanism.gameObject,
                        60);
                }
                else
                {
                    UnitySingleton<KeyDisplay>.Instance.Hide();
                }
            }
        }

        private void OnMouseLeftReleased()
        {
            if (!delayIsOver)
                return;

            var wordMechanism = UnitySingleton<MovementGamePhaseData>.Instance.WordMechanism;
            if (startedWordMechanic)
            {
                startedWordMechanic = false;
                // With interactionCount 1 this loads the second combination, and the same click
                // then applies NextSprite to that fresh state.
                currentCombinaison = UnitySingleton<MovementGamePhaseData>.Instance.GetSpriteCombinaison(interactionCount);
                wordMechanism.Reset(currentCombinaison);
            }

            if (IsVisible(wordMechanism.gameObject) && wordMechanism.NextSprite())
            {
                interactionCount++;
                // For example, with two stored combinations the first solve makes the count 1 and
                // starts the cooldown, and the second solve makes it 2 and ends the phase.
                if (interactionCount >= UnitySingleton<MovementGamePhaseData>.Instance.IterationCount)
                {
                    UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
                    UnitySingleton<GameManager>.Instance.MoveToNextPhase();
                }
                else
                {
                    GameManager.SentenceDisplay.SetSentence(ArmsSentence, UnitySingleton<MovementGamePhaseData>.Instance.ArmAudio);
                    startedWordMechanic = true;
                    delayIsOver = false;
                    interactionDelay = 0f;
                }
            }
        }
    }
}
