/*
 * Shows a sentence on the attached Text for sentenceDelay seconds and plays audio clips one after
 * another. SetSentence replaces the text and restarts the timer, then starts the clip at once or
 * queues it if the source is busy; Update starts queued clips once playback stops and clears
 * expired text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace VALDAFEN
{
    public class SentenceDisplay : MonoBehaviour
    {
        private Text sentenceText;
        [SerializeField]
        private AudioSource audioSource;
        [SerializeField]
        private float sentenceDelay;
        private float sentenceTime;
        private bool sentenceDisplayed;

        /// <summary>
        /// Fetches the Text component on first assignment.
        /// </summary>
        private string Sentence {
            set {
                if (sentenceText == null) {
                    sentenceText = GetComponent<Text>();
                }
                sentenceText.text = value;
            }
        }

        Queue<AudioClip> audioClips = new Queue<AudioClip>();

        public void SetSentence(string sentence, AudioClip audioClipToPlay)
        {
            // Null or empty sentences keep the current text and timer, so a clip can be sent
            // alone.
            if (!string.IsNullOrEmpty(sentence))
            {
                Sentence = sentence;
                sentenceDisplayed = true;
                sentenceTime = 0;
            }

            if (audioClipToPlay != null)
            {
                if (!audioSource.isPlaying)
                {
                    audioSource.clip = audioClipToPlay;
                    audioSource.volume = 1f;
                    audioSource.Play();
                }
                else
                {
                    audioClips.Enqueue(audioClipToPlay);
                }
            }
        }

        private void Update()
        {
            if (!audioSource.isPlaying && audioClips.Any())
            {
                audioSource.clip = audioClips.Dequeue();
                audioSource.Play();
            }

            if (!sentenceDisplayed)
            {
                return;
            }

            sentenceTime += Time.deltaTime;

            // With a delay of 2, the text clears on the first frame after 2 seconds.
            if(sentenceTime > sentenceDelay)
            {
                sentenceDisplayed = false;
                Sentence = string.Empty;
            }
        }
    }
}
