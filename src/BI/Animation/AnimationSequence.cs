using System.Collections.Generic;
using System.Linq;
using BI.Util;

namespace BI.Animation
{
    /// <summary>
    /// Animations and nested sequences, run one after another, or all at once when built with
    /// true. A sequence built with a target runs its animations on that target (nested sequences
    /// without their own target inherit it). Animations on a destroyed target are skipped.
    /// </summary>
    public class AnimationSequence
    {
        const float EPSILON = 0.0001f;

        private readonly List<object> items = new List<object>();
        private readonly bool together;
        private readonly object target;

        public AnimationSequence()
        {
        }

        public AnimationSequence(bool together)
        {
            this.together = together;
        }

        // Typed as a Unity object: with object, a view would bind to the bool ctor through
        // Object's implicit bool.
        public AnimationSequence(UnityEngine.Object target)
        {
            this.target = target;
        }

        public void Enqueue(AnimationSequence sequence)
        {
            items.Add(sequence);
        }

        public void Enqueue(IAnimation animation)
        {
            items.Add(animation);
        }

        /// <summary>
        /// Starts the animations as their turn comes and yields each wait in seconds (never 0):
        /// in order the waits add up, together the longest branch decides.
        /// </summary>
        internal IEnumerable<float> Run(object parentTarget)
        {
            object t = target ?? parentTarget;
            if (!together)
            {
                foreach (object item in items)
                    foreach (float wait in RunItem(item, t))
                        yield return wait;
                yield break;
            }

            var running = new List<IEnumerator<float>>();
            var left = new List<float>();
            foreach (object item in items)
            {
                var run = RunItem(item, t).GetEnumerator();
                if (run.MoveNext())
                {
                    running.Add(run);
                    left.Add(run.Current);
                }
            }
            while (running.Count > 0)
            {
                float step = left.Min();
                yield return step;
                for (int i = 0; i < running.Count;)
                {
                    left[i] -= step;
                    if (left[i] > EPSILON)
                    {
                        i++;
                    }
                    else if (running[i].MoveNext())
                    {
                        left[i] = running[i].Current;
                        i++;
                    }
                    else
                    {
                        running.RemoveAt(i);
                        left.RemoveAt(i);
                    }
                }
            }
        }

        private static IEnumerable<float> RunItem(object item, object target)
        {
            var sequence = item as AnimationSequence;
            return sequence != null ? sequence.Run(target) : RunAnimation((IAnimation)item, target);
        }

        private static IEnumerable<float> RunAnimation(IAnimation animation, object target)
        {
            if (UnityObjectUtils.IsDestroyed(target))
            {
                yield break;
            }
            float duration = animation.Execute(target);
            if (duration > EPSILON)
            {
                yield return duration;
            }
        }
    }
}
