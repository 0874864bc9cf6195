/*
 * Tests for the Statistics overloads on float, int and double arrays and lists, each checked
 * against the same small inputs so that every type gives the same answer. The shared fixture {1,
 * 3} has mean 2 and population variance ((1 − 2)² + (3 − 2)²) / 2 = 1. The tests fix the exact
 * formulas behind the expected values: virtual samples blended into the weighted average, a
 * Bayesian estimate that only applies at or above a minimum count, population rather than sample
 * variance, null results for unequal lengths, and excess kurtosis.
 */
using System.Collections.Generic;
using Alchemy.Helpers;
using Xunit;

namespace Alchemy.Tests
{
    public class StatisticsTests
    {
        /// <summary>
        /// The same values appear as float, int and double, so every overload can be checked
        /// against the same expected results.
        /// </summary>
        private static readonly float[] F = { 1, 3 };
        private static readonly int[] I = { 1, 3 };
        private static readonly double[] D = { 1, 3 };

        [Fact]
        public void Average()
        {
            Assert.Equal(2f, Statistics.Average(F));
            Assert.Equal(2f, Statistics.Average(new List<float>(F)));
            Assert.Equal(2f, Statistics.Average(I));
            Assert.Equal(2f, Statistics.Average(new List<int>(I)));
            Assert.Equal(2.0, Statistics.Average(D));
            Assert.Equal(2.0, Statistics.Average(new List<double>(D)));
        }

        [Fact]
        public void WeightedAverageBlendsInVirtualSamples()
        {
            // This matches two extra samples of value 0 blended in: (4 + 6 + 0 × 2) / (2 + 2) =
            // 2.5.
            Assert.Equal(2.5f, Statistics.WeightedAverage(new float[] { 4, 6 }, 2, 0f));
            Assert.Equal(2.5f, Statistics.WeightedAverage(new List<float> { 4, 6 }, 2, 0f));
            Assert.Equal(2.5f, Statistics.WeightedAverage(new[] { 4, 6 }, 2, 0));
            Assert.Equal(2.5f, Statistics.WeightedAverage(new List<int> { 4, 6 }, 2, 0));
            Assert.Equal(2.5, Statistics.WeightedAverage(new double[] { 4, 6 }, 2, 0.0));
            Assert.Equal(2.5, Statistics.WeightedAverage(new List<double> { 4, 6 }, 2, 0.0));
        }

        [Fact]
        public void BayesianThresholds()
        {
            // The float and int overloads compute at a count equal to minimumNumber.
            Assert.Equal(7f, Statistics.Bayesian(new float[] { 10, 10 }, 4f, 2f));
            // This follows (minimum × mean + sum) / (minimum + count): (2 × 4 + 20) / (2 + 2) = 7.
            Assert.Equal(7f, Statistics.Bayesian(new List<float> { 10, 10 }, 4f, 2f));
            Assert.Equal(7f, Statistics.Bayesian(new[] { 10, 10 }, 4f, 2f));
            Assert.Equal(7f, Statistics.Bayesian(new List<int> { 10, 10 }, 4f, 2f));
            // Two values are fewer than the minimum of 3, so the result is the given mean, 4, and
            // not (12 + 20) / 5.
            Assert.Equal(4f, Statistics.Bayesian(new float[] { 10, 10 }, 4f, 3f));
            // The double overloads return the mean there, and compute above it.
            Assert.Equal(4.0, Statistics.Bayesian(new double[] { 10, 10 }, 4.0, 2.0));
            Assert.Equal(4.0, Statistics.Bayesian(new List<double> { 10, 10 }, 4.0, 2.0));
            // With a minimum of 1 the double overload does compute: (1 × 4 + 20) / (1 + 2) = 8.
            Assert.Equal(8.0, Statistics.Bayesian(new double[] { 10, 10 }, 4.0, 1.0));
        }

        [Fact]
        public void VarianceAndStdDevArePopulationValues()
        {
            // The mean is 5 and the squared deviations sum to 32; dividing by the count 8 gives 4,
            // with square root 2, whereas the sample variance would be 32 / 7.
            var values = new double[] { 2, 4, 4, 4, 5, 5, 7, 9 };
            Assert.Equal(4.0, Statistics.Variance(values));
            Assert.Equal(2.0, Statistics.StdDev(values));
            Assert.Equal(4.0, Statistics.Variance(new List<double>(values)));
            Assert.Equal(2.0, Statistics.StdDev(new List<double>(values)));
            Assert.Equal(1f, Statistics.Variance(F));
            Assert.Equal(1f, Statistics.StdDev(F));
            Assert.Equal(1f, Statistics.Variance(new List<float>(F)));
            Assert.Equal(1f, Statistics.StdDev(new List<float>(F)));
            Assert.Equal(1f, Statistics.Variance(I));
            Assert.Equal(1f, Statistics.StdDev(I));
            Assert.Equal(1f, Statistics.Variance(new List<int>(I)));
            Assert.Equal(1f, Statistics.StdDev(new List<int>(I)));
        }

        [Fact]
        public void CovarianceIsNullForUnequalLengths()
        {
            // With means 2 and 4, the deviation products are (−1)(−2) and (1)(2); their sum of 4
            // divided by the count 2 gives 2.
            Assert.Equal(2f, Statistics.Covariance(F, new float[] { 2, 6 }));
            Assert.Equal(2f, Statistics.Covariance(new List<float>(F), new List<float> { 2, 6 }));
            Assert.Equal(2f, Statistics.Covariance(I, new[] { 2, 6 }));
            Assert.Equal(2f, Statistics.Covariance(new List<int>(I), new List<int> { 2, 6 }));
            Assert.Equal(2.0, Statistics.Covariance(D, new double[] { 2, 6 }));
            Assert.Equal(2.0, Statistics.Covariance(new List<double>(D), new List<double> { 2, 6 }));
            // When the lengths differ, the result is null rather than a number or an exception.
            Assert.Null(Statistics.Covariance(F, new float[] { 2 }));
            Assert.Null(Statistics.Covariance(new List<int>(I), new List<int> { 2 }));
            Assert.Null(Statistics.Covariance(D, new double[] { 2 }));
        }

        [Fact]
        public void Pearson()
        {
            // {1, 3} against {6, 2} lies on a falling straight line, so the correlation is exactly
            // −1.
            Assert.Equal(-1f, Statistics.Pearson(F, new float[] { 6, 2 }));
            Assert.Equal(-1f, Statistics.Pearson(new List<float>(F), new List<float> { 6, 2 }));
            Assert.Equal(-1f, Statistics.Pearson(I, new[] { 6, 2 }));
            Assert.Equal(-1f, Statistics.Pearson(new List<int>(I), new List<int> { 6, 2 }));
            Assert.Equal(-1.0, Statistics.Pearson(D, new double[] { 6, 2 }));
            Assert.Equal(-1.0, Statistics.Pearson(new List<double>(D), new List<double> { 6, 2 }));
            Assert.Null(Statistics.Pearson(D, new double[] { 2 }));
        }

        [Fact]
        public void KurtosisIsExcessKurtosis()
        {
            // For {1, 3} the fourth central moment is 1 and the squared variance is 1, so 1 / 1 −
            // 3 gives −2, which shows that 3 is subtracted.
            Assert.Equal(-2f, Statistics.Kurtosis(F));
            Assert.Equal(-2f, Statistics.Kurtosis(new List<float>(F)));
            Assert.Equal(-2f, Statistics.Kurtosis(I));
            Assert.Equal(-2f, Statistics.Kurtosis(new List<int>(I)));
            Assert.Equal(-2.0, Statistics.Kurtosis(D));
            Assert.Equal(-2.0, Statistics.Kurtosis(new List<double>(D)));
        }
    }
}
