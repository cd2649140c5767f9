/*
 * Scene-placed settings for the smell phase, read through its singleton Instance by
 * SmellGamePhase. Start hides the smell object and every unlockable object, so they appear only
 * when the phase shows or unlocks them.
 */
using VALDAFEN;
using System.Collections.Generic;
using UnityEngine;

public class SmellGamePhaseData : UnitySingleton<SmellGamePhaseData>
{
    [SerializeField]
    SmellObject objectToSmell;
    public SmellObject ObjectToSmell => objectToSmell;

    [SerializeField]
    float interactionDelay;
    public float InteractionDelay => interactionDelay;

    [SerializeField]
    List<GameObject> objectToUnlock;
    public List<GameObject> ObjectToUnlock => objectToUnlock;

    [SerializeField]
    AudioClip audioSentence;
    public AudioClip AudioSentence => audioSentence;
    
    
    void Start()
    {
        objectToSmell.gameObject.SetActive(false);
        foreach (var g in objectToUnlock)
        {
            g.SetActive(false);
        }
    }
}
