/*
 * Smoke effect for the smell object: its particle systems restart whenever it is enabled, and
 * SetProgress tints each of them from white toward smellColor.
 */
using UnityEngine;

public class SmellObject : MonoBehaviour
{
    [SerializeField]
    ParticleSystem[] smokeParticles;
    [SerializeField]
    Color smellColor;

    private void OnEnable()
    {
        foreach (var s in smokeParticles)
        {
            s.Play();
        }
    }

    public void SetProgress(float progress)
    {

        foreach(var s in smokeParticles)
        {
            var renderer = s.GetComponent<ParticleSystemRenderer>();
            var color = Color.white;
            // A fixed multiplier of 4 pushes channels above 1, e.g. progress 0.5 toward pure red
            // gives (4, 2, 2).
            var intensity = Mathf.Pow(2, 2);
            var intensityColor = new Color(Mathf.Lerp(color.r, smellColor.r, progress) * intensity, Mathf.Lerp(color.g, smellColor.g, progress) * intensity, Mathf.Lerp(color.b, smellColor.b, progress) * intensity, 1);
            renderer.material.color = intensityColor;
        }
    }
}
