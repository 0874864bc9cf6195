using System;

namespace Alchemy.Helpers
{
    public class NumericHelper
    {
        /// <summary>
        /// Epsilon.
        /// </summary>
        private static double epsilon = 0.0001;

        /// <summary>
        /// This instance property writes the static field, so setting it on any instance changes
        /// CompareDouble for every caller.
        /// </summary>
        public double Epsilon
        {
            get { return epsilon; }
            set { epsilon = value; }
        }

        /// <summary>
        /// Compares two float values.
        /// Use NumericHelper.Epsilon to set maximum allowed difference
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public static int CompareDouble(double x, double y)
        {
            double delta = x - y;

            // Differences strictly below epsilon count as equal. With 0.0001, 1.00005 and 1.0 give
            // 0. A NaN input fails every test and also yields 0.
            if (Math.Abs(delta) < epsilon)
                return 0; // x and y are equal because diff is less than epsilon
            else
            {
                if (delta > 0)
                    return 1; // x is bigger than y
                else if (delta < 0)
                    return -1; // x is smaller than y
                else
                    return 0; // they are equal
            }
        }
    }
}
