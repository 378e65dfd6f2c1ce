using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace BI.Animation
{
    /// <summary>
    /// Plays queued sequences one after another. OnAllSequencesComplete is raised one frame after
    /// the last one ends, if nothing new was queued meanwhile.
    /// </summary>
    public class AnimationSequencer : MonoBehaviour
    {
        public UnityAction OnAllSequencesComplete;

        private readonly Queue<AnimationSequence> queue = new Queue<AnimationSequence>();
        private bool playing;

        public void Enqueue(AnimationSequence sequence)
        {
            queue.Enqueue(sequence);
            if (!playing && gameObject.activeInHierarchy)
            {
                playing = true;
                StartCoroutine(Play());
            }
        }

        private IEnumerator Play()
        {
            while (queue.Count > 0)
            {
                foreach (float wait in queue.Dequeue().Run(null))
                {
                    yield return new WaitForSeconds(wait);
                }
                if (queue.Count == 0)
                {
                    yield return null;
                }
            }
            playing = false;
            if (OnAllSequencesComplete != null)
            {
                OnAllSequencesComplete();
            }
        }

        // Deactivation stops the coroutine; the next Enqueue starts a new one.
        void OnDisable()
        {
            playing = false;
        }
    }
}
