/*
 * Holds the movement phase's word-mechanism reference, audio, cooldown and list of sprite
 * combinations. Each combination is a list of pools, and each pool pairs a target sprite with
 * candidate sprites. Fetching a combination reshuffles every one of its pools, so the order
 * differs on each load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

namespace VALDAFEN
{
    [Serializable]
    public class SpritePool
    {
        public Sprite sprite;
        public List<Sprite> pool;
    }

    [Serializable]
    public class SpriteCombinaison
    {
        public List<SpritePool> combinaison;
    }

    public class MovementGamePhaseData : UnitySingleton<MovementGamePhaseData>
    {
        [SerializeField] private WordMechanism wordMechanism = default;
        [SerializeField] private List<SpriteCombinaison> spriteCombinaisons = default;
        [SerializeField] private AudioClip armAudio = default;
        [SerializeField] private AudioClip legAudio = default;
        [SerializeField] private float interactionDelay = default;

        public WordMechanism WordMechanism => wordMechanism;

        /// <summary>
        /// The phase compares its success count against this, so one solve is needed per stored
        /// combination.
        /// </summary>
        public int IterationCount => spriteCombinaisons.Count;

        public AudioClip ArmAudio => armAudio;

        public AudioClip LegAudio => legAudio;

        public float InteractionDelay => interactionDelay;

        /// <summary>
        /// The index must be within the list. The stored instance is returned with each pool's list
        /// replaced by a shuffled copy, so the new order stays on this component's data.
        /// </summary>
        public SpriteCombinaison GetSpriteCombinaison(int index)
        {
            var combinaison = spriteCombinaisons[index];
            foreach (var spritePool in combinaison.combinaison)
            {
                spritePool.pool = Shuffle(spritePool.pool, spritePool.sprite);
            }

            return combinaison;
        }

        private static List<Sprite> Shuffle(List<Sprite> list, Sprite firstElement)
        {
            var n = list.Count;

            var rng = new Random();

            var shuffled = new List<Sprite>(list);

            // Fisher–Yates shuffle performed on a copy, so the caller's list keeps its order.
            while (n > 1)
            {
                n--;
                var k = rng.Next(n + 1);
                var value = shuffled[k];
                shuffled[k] = shuffled[n];
                shuffled[n] = value;
            }

            // Moves the target out of the front slot by swapping it with a random later slot,
            // since the int overload of Range excludes its maximum. For example, [A, C, B] with
            // target A and index 2 becomes [B, C, A].
            if (firstElement == shuffled[0])
            {
                var randIndex = UnityEngine.Random.Range(1, shuffled.Count);
                shuffled[0] = shuffled[randIndex];
                shuffled[randIndex] = firstElement;
            }

            return shuffled;
        }

        #region Mono

        /// <summary>
        /// Keeps the mechanism hidden until the movement phase activates it.
        /// </summary>
        private void Start()
        {
			WordMechanism.gameObject.SetActive(false);
		}

        #endregion
    }
}
