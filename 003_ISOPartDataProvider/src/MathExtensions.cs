/*
 * Helpers that reduce several property values to a single float.
 */
using System.Linq;

namespace ISOPartDataProvider
{
    static class MathExtensions
    {
        public static float AvgNonZero(params float[] values)
        {
            // Zeros are ignored, and 0 is returned if nothing remains. For example, (0, 4, 6)
            // gives 5.
            return values.Where(x => x != 0).DefaultIfEmpty(0).Average();
        }
        public static float MaxMulti(params float[] values)
        {
            return values.Max();
        }
        public static float FirstNonZero(params float[] values)
        {
            // Returns the first nonzero value, or 0.
            return values.Where(x => x != 0).DefaultIfEmpty(0).First();
        }
    }
}
