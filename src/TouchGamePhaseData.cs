/*
 * Holds the touch phase settings and fades the grab object's alpha with progress. Start hides the
 * object until the phase enables it.
 */
using VALDAFEN;
using UnityEngine;

public class TouchGamePhaseData : UnitySingleton<TouchGamePhaseData>
{
    [SerializeField]
    float grabTime;
    public float GrabTime => grabTime;

    [SerializeField, Range(0,1)]
    float alphaMin;
    
    [SerializeField]
    GameObject objectToGrab;
    public GameObject GrabObject => objectToGrab;

    [SerializeField]
    AudioClip audioClip;
    public AudioClip AudioClip => audioClip;

    void Start()
    {
        objectToGrab.SetActive(false);
    }

    public void SetGrabProgress(float progress)
    {
        // The floor keeps the object partly visible, e.g. alphaMin 0.2 turns progress 0.05 into
        // alpha 0.2, while values above 1 cap at 1.
        progress = Mathf.Clamp(progress, alphaMin, 1);
        MeshRenderer meshRenderer = objectToGrab.GetComponentInChildren<MeshRenderer>();

        // The material's RGB is kept and only alpha is replaced.
        var color = meshRenderer.material.color;

        meshRenderer.material.color = new Color(color.r, color.g, color.b, progress);
    }
}
