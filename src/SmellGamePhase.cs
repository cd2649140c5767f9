/*
 * Runs the smell step of the game: the player keeps the smell object in view with interaction on
 * until interactionTime reaches the configured delay, which reveals the unlockable objects and
 * advances the game. OnPhaseStarted registers the interact key and shows the object. Update fills
 * or drains the timer each frame, drives the key prompt and feeds the fill ratio to the object's
 * smoke. OnInteractPressed flips the interact flag.
 */
using VALDAFEN;
using UnityEngine;

public class SmellGamePhase : GamePhase
{
    bool interact;
    float interactionTime;
    
    public override string EndPhaseSentence => "Hummmm, it smells really good! I'm so happy to regain my sense of smell!";
    public override AudioClip EndPhaseAudio => UnitySingleton<SmellGamePhaseData>.Instance.AudioSentence;
    
    public SmellGamePhase(GameManager gameManager) : base(gameManager)
    {

    }

    protected override void OnPhaseStarted()
    {
        base.OnPhaseStarted();

        // Pressed_Released calls back on both key down and key up, so the toggle turns on at press
        // and off at release, and the player in effect has to hold the key.
        UnitySingleton<InputManager>.Instance.Register(this, InputManager.Instance.GetKeyCode(InputManager.INTERACT), InputState.Pressed_Released, OnInteractPressed);

        UnitySingleton<SmellGamePhaseData>.Instance.ObjectToSmell.gameObject.SetActive(true);
    }

    public override void Update()
    {
        base.Update();

        var isObjectToSmellVisible = IsVisible(UnitySingleton<SmellGamePhaseData>.Instance.ObjectToSmell.gameObject);

        if (interact && isObjectToSmellVisible)
        {
            interactionTime += Time.deltaTime;
            if (interactionTime >= UnitySingleton<SmellGamePhaseData>.Instance.InteractionDelay)
            {
                var objectsToUnlock = UnitySingleton<SmellGamePhaseData>.Instance.ObjectToUnlock;
                foreach(var o in objectsToUnlock)
                {
                    o.SetActive(true);
                }

                // Unregistering stops OnInteractPressed from firing once the phase is over.
                UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
                UnitySingleton<GameManager>.Instance.MoveToNextPhase();
            }
        }
        else
        {
            // Progress drains at the rate it fills, e.g. 1.2 s held and then 0.5 s looking away
            // leaves about 0.7 s.
            if (interactionTime > 0)
                interactionTime -= Time.deltaTime;
        }

        if (isObjectToSmellVisible)
        {
            if (interact)
                UnitySingleton<KeyDisplay>.Instance.Hide();
            else
                UnitySingleton<KeyDisplay>.Instance.Display(InputManager.INTERACT, UnitySingleton<SmellGamePhaseData>.Instance.ObjectToSmell.gameObject);
        }
        else
        {
            UnitySingleton<KeyDisplay>.Instance.Hide();
        }


        // Ratio for the smoke tint, e.g. 1.5 of 3 s gives 0.5.
        UnitySingleton<SmellGamePhaseData>.Instance.ObjectToSmell.SetProgress(interactionTime / UnitySingleton<SmellGamePhaseData>.Instance.InteractionDelay);
    }

    void OnInteractPressed()
    {
        if (IsVisible(UnitySingleton<SmellGamePhaseData>.Instance.ObjectToSmell.gameObject))
        {
            interact = !interact;
        }
        else
        {
            interact = false;
        }
    }
}
