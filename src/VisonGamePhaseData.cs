/*
 * Scene settings for the vision phase, read through its singleton Instance: the hold time, the
 * light object to look at, its particle effect and the closing audio.
 */
using VALDAFEN;
using UnityEngine;

public class VisonGamePhaseData : UnitySingleton<VisonGamePhaseData>
{
    [SerializeField]
    float staticDelay;
    public float StaticDelay => staticDelay;

    [SerializeField]
    GameObject light;
    public GameObject Light => light;

    [SerializeField]
    ParticleSystem lightVfx;
    public ParticleSystem LightVfx => lightVfx;

    [SerializeField]
    AudioClip audioSentence;
    public AudioClip AudioSentence => audioSentence;
    
    
}
