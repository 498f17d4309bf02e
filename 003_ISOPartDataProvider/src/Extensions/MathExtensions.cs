/*
 * Reduces a float array to one value. The average and first-value helpers treat zeros as absent
 * and return 0 when no nonzero entry exists, while Max throws on an empty array.
 */
using System.Linq;

namespace ISOPartDataProvider.Extensions
{
    internal static class MathExtensions
    {
        public static float AvgNonZero(this float[] values)
        {
            return values.Where(x => x != 0).DefaultIfEmpty(0).Average();
        }

        public static float MaxMulti(this float[] values)
        {
            return values.Max();
        }

        public static float FirstNonZero(this float[] values)
        {
            return values.Where(x => x != 0).DefaultIfEmpty(0).First();
        }
    }
}
