/*
 * Runs the taste step: with interaction on and the taste object in view, interactionTime climbs to
 * the configured delay and the game moves to the next phase; otherwise the timer drains back.
 * OnPhaseStarted registers the interact key, shows the object and clears the flag. Update keeps
 * the timer, key prompt and shader progress in step. OnInteractPressed flips the flag only while
 * the object is visible.
 */
using VALDAFEN;
using UnityEngine;


public class TasteGamePhase : GamePhase
{
    public override string EndPhaseSentence => "Oh boy! It's so delicious! ";
    public override AudioClip EndPhaseAudio => UnitySingleton<TasteGamePhaseData>.Instance.AudioSentence;
    bool interact;

    float interactionTime;



    public TasteGamePhase(GameManager gameManager) : base(gameManager)
    {

    }

    protected override void OnPhaseStarted()
    {
        base.OnPhaseStarted();

        // As in the smell phase, Pressed_Released calls back on both press and release, so
        // interaction stays on only while the key is held.
        InputManager.Instance.Register(this, InputManager.Instance.GetKeyCode(InputManager.INTERACT), InputState.Pressed_Released, OnInteractPressed);

        UnitySingleton<TasteGamePhaseData>.Instance.ObjectToTaste.SetActive(true);

        // Only the flag is cleared here; interactionTime keeps whatever value it already has.
        interact = false;     
    }

    public override void Update()
    {
        base.Update();

        var isObjectToTasteVisible = IsVisible(UnitySingleton<TasteGamePhaseData>.Instance.ObjectToTaste);
        if (interact && isObjectToTasteVisible)
        {
            interactionTime += Time.deltaTime;
            if (interactionTime >= UnitySingleton<TasteGamePhaseData>.Instance.InteractionDelay)
            {
                // After this, no more interact callbacks run for this phase.
                UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
                UnitySingleton<GameManager>.Instance.MoveToNextPhase();
            }
        }
        else
        {
            if (interactionTime > 0)
                interactionTime -= Time.deltaTime;
        }
        
        if (isObjectToTasteVisible)
        {
            if (interact)
                UnitySingleton<KeyDisplay>.Instance.Hide();
            else
                UnitySingleton<KeyDisplay>.Instance.Display(InputManager.INTERACT, UnitySingleton<TasteGamePhaseData>.Instance.ObjectToTaste);
        }
        else
        {
            UnitySingleton<KeyDisplay>.Instance.Hide();
        }

        

        // E.g. 2 of 4 s gives 0.5, which is passed on to the material threshold.
        UnitySingleton<TasteGamePhaseData>.Instance.SetProgress(interactionTime / UnitySingleton<TasteGamePhaseData>.Instance.InteractionDelay);
    }

    void OnInteractPressed()
    {
        if (IsVisible(UnitySingleton<TasteGamePhaseData>.Instance.ObjectToTaste))
        {
            interact = !interact;
        }
        else
        {
            interact = false;
        }
    }
}
