/*
 * Runs the touch step: the player holds the grab key while the grab object is visible until time
 * reaches GrabTime, after which the object is hidden and the game advances. Press and release are
 * registered separately, so grab mirrors the key state. Update fills or drains time, shows the
 * grab prompt only while not grabbing and the object is visible, and pushes the fill ratio to the
 * object's transparency.
 */
using VALDAFEN;
using UnityEngine;


public class TouchGamePhase : GamePhase
{
    public override string EndPhaseSentence => "I'm getting my strength back...I have to get out of this bed. ";
    public override AudioClip EndPhaseAudio => UnitySingleton<TouchGamePhaseData>.Instance.AudioClip;
    float time;

    bool grab;


    public TouchGamePhase(GameManager gameManager) : base(gameManager)
    {

    }

    protected override void OnPhaseStarted()
    {
        base.OnPhaseStarted();

        InputManager.Instance.Register(this, InputManager.Instance.GetKeyCode(InputManager.GRAB), InputState.Pressed, OnGrabbedPressed);
        InputManager.Instance.Register(this, InputManager.Instance.GetKeyCode(InputManager.GRAB), InputState.Released, OnGrabbedReleased);

        UnitySingleton<TouchGamePhaseData>.Instance.GrabObject.SetActive(true);
        UnitySingleton<KeyDisplay>.Instance.Hide();
        // The timer starts from zero on each phase start.
        time = 0;
    }

    public override void Update()
    {
        base.Update();

        var touchGamePhaseData = UnitySingleton<TouchGamePhaseData>.Instance;
        var isObjectGrabbedVisible = IsVisible(touchGamePhaseData.GrabObject);
        if(grab && isObjectGrabbedVisible)
        {
            time += Time.deltaTime;
            if(time >= touchGamePhaseData.GrabTime)
            {
                UnitySingleton<TouchGamePhaseData>.Instance.GrabObject.SetActive(false);
                GameManager.MoveToNextPhase();
                // Unregisters after requesting the next phase, so the grab callbacks stop running
                // for this phase.
                UnitySingleton<InputManager>.Instance.UnRegisterAll(this);
            }
            UnitySingleton<KeyDisplay>.Instance.Hide();
        }
        else
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }

            // The prompt appears only while the key is not held; during a hold it is hidden above.
            if (isObjectGrabbedVisible)
            {
                UnitySingleton<KeyDisplay>.Instance.Display(InputManager.GRAB, touchGamePhaseData.GrabObject);
            }
            else
            {
                UnitySingleton<KeyDisplay>.Instance.Hide();
            }
        }
        // E.g. 1 of 2 s gives an alpha of 0.5.
        touchGamePhaseData.SetGrabProgress(time/touchGamePhaseData.GrabTime);
    }

    void OnGrabbedPressed()
    {
        // Each new press discards progress left from an earlier hold, so one unbroken hold of
        // GrabTime is needed.
        time = 0;
        grab = true;
    }
    void OnGrabbedReleased()
    {
        grab = false;
    }
}
