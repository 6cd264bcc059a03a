using System;

namespace FuzzyGen
{
    /// <summary>
    /// Range of an axis (U, V or Y), or the span of the functions on it.
    /// </summary>
    [Serializable]
    public class Bounds
    {
        public float Min = 0;
        public float Max = 1;

        public Bounds()
        {
        }

        public Bounds(float min, float max)
        {
            Min = min;
            Max = max;
        }
    }
}
