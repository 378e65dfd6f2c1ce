using System.Collections.Generic;

namespace VELREVEL
{
    /// <summary>
    /// Picks one added item at random, each with a chance proportional to its weight (all alike
    /// when no weight is positive).
    /// </summary>
    public class ModularRandomizer<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly List<float> weights = new List<float>();
        private float[] cumulative;

        /// <summary>
        /// Only weight is used; mode, extra and flag do not change the pick.
        /// </summary>
        public void Add(T item, int mode, float weight, int extra, bool flag)
        {
            items.Add(item);
            weights.Add(weight > 0f ? weight : 0f);
        }

        public bool IsEmpty()
        {
            return items.Count == 0;
        }

        public void Initialize()
        {
            cumulative = new float[weights.Count];
            float sum = 0f;
            for (int i = 0; i < weights.Count; i++)
            {
                sum += weights[i];
                cumulative[i] = sum;
            }
        }

        public T GetRandom()
        {
            float total = cumulative[cumulative.Length - 1];
            if (total <= 0f)
            {
                return items[UnityEngine.Random.Range(0, items.Count)];
            }

            float r = UnityEngine.Random.Range(0f, total);
            for (int i = 0; i < cumulative.Length; i++)
            {
                if (r < cumulative[i])
                {
                    return items[i];
                }
            }
            return items[weights.FindLastIndex(w => w > 0f)];
        }
    }
}
