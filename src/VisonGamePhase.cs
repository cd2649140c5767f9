/*
 * Runs the vision step: the screen starts fully blurred, and keeping the light in view for
 * StaticDelay seconds clears the blur, stops the light effect and advances the game. Looking away
 * drains the timer, and each frame the blur weight follows the remaining fraction.
 */
using VALDAFEN;
using UnityEngine;

public class VisonGamePhase : GamePhase
{
    public override string EndPhaseSentence => "At last I can see again. A room? What's all this... ";
    public override AudioClip EndPhaseAudio => UnitySingleton<VisonGamePhaseData>.Instance.AudioSentence;

    /// <summary>
    /// Not reset in OnPhaseStarted, so the phase starts from whatever value the field already
    /// holds.
    /// </summary>
    public float timeStatic;
    public VisonGamePhase(GameManager gameManager) : base(gameManager)
    {

    }

    protected override void OnPhaseStarted()
    {
        base.OnPhaseStarted();

        UnitySingleton<PostProcessorEffect>.Instance.SetBlurryWeight(1);

        UnitySingleton<VisonGamePhaseData>.Instance.LightVfx.Play();
    }

    public override void Update()
    {
        base.Update();

        var isLightVisible = IsVisible(UnitySingleton<VisonGamePhaseData>.Instance.Light);
        if(isLightVisible)
        {
            timeStatic += Time.deltaTime;
            if (timeStatic >= UnitySingleton<VisonGamePhaseData>.Instance.StaticDelay)
            {
                UnitySingleton<PostProcessorEffect>.Instance.SetBlurryWeight(0);
                
                UnitySingleton<VisonGamePhaseData>.Instance.LightVfx.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                UnitySingleton<GameManager>.Instance.MoveToNextPhase();
                // Returning skips the blur update below, which would replace the weight of 0 with
                // 1 minus a ratio of at least 1.
                return;
            }
        }
        else
        {
            if (timeStatic > 0)
                timeStatic -= Time.deltaTime;
        }

        // E.g. 0.5 of 2 s gives 1 - 0.25 = 0.75 blur.
        UnitySingleton<PostProcessorEffect>.Instance.SetBlurryWeight(1 - (timeStatic/ UnitySingleton<VisonGamePhaseData>.Instance.StaticDelay));
    }
}
