/*
 * Settings for the taste phase, plus the hook that maps its progress onto the object's material.
 * Start hides the object until the phase shows it.
 */
using VALDAFEN;
using UnityEngine;

public class TasteGamePhaseData : UnitySingleton<TasteGamePhaseData>
{
    [SerializeField]
    GameObject objectToTaste;
    public GameObject ObjectToTaste => objectToTaste;

    [SerializeField]
    float interactionDelay;
    public float InteractionDelay => interactionDelay;

    [SerializeField]
    public AudioClip audioSentence;
    public AudioClip AudioSentence => audioSentence;

    void Start()
    {
        objectToTaste.SetActive(false);
    }

    public void SetProgress(float progress)
    {
        // Scales progress by 5, so 0.5 writes 2.5 to _ColorThreshold on the first MeshRenderer
        // found under the object.
        objectToTaste.GetComponentInChildren<MeshRenderer>().material.SetFloat("_ColorThreshold", progress * 5f);
    }
}
