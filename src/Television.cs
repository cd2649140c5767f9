/*
 * Steps a television through paired sprite and audio lists, one entry per Interact call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Television : MonoBehaviour
{
    public List<Sprite> tvSprites;
    public List<AudioClip> audioClips;
    public AudioSource audioSource;
    public SpriteRenderer spriteRenderer;

    int index = 0;
    public bool Interact()
    {
        spriteRenderer.sprite = tvSprites[index];
        audioSource.clip = audioClips[index];
        // Volume rises with position but is capped at 0.1. For example, with 4 clips index 0 plays
        // silent, and index 1 gives 0.33, which is clamped to 0.1.
        var progress = (float)index / (audioClips.Count - 1);
        audioSource.volume = Mathf.Clamp(progress, 0, .1f);
        // Only the last clip loops.
        audioSource.loop = index >= audioClips.Count - 1;
        audioSource.Play();
        index++;
        // Returns true once every clip has been used, when index equals the clip count. tvSprites
        // needs at least as many entries as audioClips.
        return index >= audioClips.Count;
    }
}
