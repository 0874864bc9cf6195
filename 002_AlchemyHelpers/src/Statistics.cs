using System;
using System.Collections.Generic;
using System.Linq;

namespace Alchemy.Helpers
{
	/// <summary>
	/// A class to calculate the statistics of collections of points
	/// </summary>
	public class Statistics
	{

		#region Generics
		/// <summary>
		/// The average of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The average</returns>
		static public float Average(List<float> points)
		{
			
			// Summing in float loses precision on long or large-valued inputs before the division.
			float average = 0;
			foreach (float point in points)
			{
				average += point;
			}

			// An empty collection gives 0/0, which is NaN, not an exception.
			return average / points.Count;
		}

		/// <summary>
		/// The average of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The average</returns>
		static public float Average(float[] points)
		{
			
			float average = 0;
			foreach (float point in points)
			{
				average += point;
			}
			return average / points.Length;
		}

		/// <summary>
		/// The average of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The average</returns>
		static public float Average(List<int> points)
		{
			
			float average = 0;
			foreach (int point in points)
			{
				average += point;
			}
			return average / points.Count;
		}

		/// <summary>
		/// The average of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The average</returns>
		static public float Average(int[] points)
		{
			
			float average = 0;
			foreach (int point in points)
			{
				average += point;
			}
			return average / points.Length;
		}

		/// <summary>
		/// The average of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The average</returns>
		static public double Average(List<double> points)
		{
			
			double average = 0;
			foreach (double point in points)
			{
				average += point;
			}
			return average / points.Count;
		}

		/// <summary>
		/// The average of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The average</returns>
		static public double Average(double[] points)
		{
			
			double average = 0;
			foreach (double point in points)
			{
				average += point;
			}
			return average / points.Length;
		}

		/// <summary>
		/// The weighted average of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <param name="numPoints">The resampled number of points</param>
		/// <param name="pointAverage">The average value to sample against</param>
		/// <returns>The weighted average</returns>
		public static float WeightedAverage(List<float> points, int numPoints, float pointAverage)
		{
			
			float average = 0;
			foreach (float point in points)
			{
				average += point;
			}
			// Blends in numPoints virtual samples at pointAverage. For example, points {4,6} with
			// 2 samples of 0 give (10 + 0) / 4 = 2.5.
			return (average + numPoints * pointAverage) / (points.Count + numPoints);
		}

		/// <summary>
		/// The weighted average of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <param name="numPoints">The resampled number of points</param>
		/// <param name="pointAverage">The average value to sample against</param>
		/// <returns>The weighted average</returns>
		public static float WeightedAverage(float[] points, int numPoints, float pointAverage)
		{
			
			float average = 0;
			foreach (float point in points)
			{
				average += point;
			}
			return (average + numPoints * pointAverage) / (points.Length + numPoints);
		}

		/// <summary>
		/// The weighted average of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <param name="numPoints">The resampled number of points</param>
		/// <param name="pointAverage">The average value to sample against</param>
		/// <returns>The weighted average</returns>
		public static float WeightedAverage(List<int> points, int numPoints, int pointAverage)
		{
			
			float average = 0;
			foreach (int point in points)
			{
				average += point;
			}
			// The values are cast to float before multiplying so that numPoints * pointAverage
			// cannot overflow int.
			return (average + (float)numPoints * (float)pointAverage) / (points.Count + numPoints);
		}

		/// <summary>
		/// The weighted average of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <param name="numPoints">The resampled number of points</param>
		/// <param name="pointAverage">The average value to sample against</param>
		/// <returns>The weighted average</returns>
		public static float WeightedAverage(int[] points, int numPoints, int pointAverage)
		{
			
			float average = 0;
			foreach (int point in points)
			{
				average += point;
			}
			return (average + (float)numPoints * (float)pointAverage) / (points.Length + numPoints);
		}

		/// <summary>
		/// The weighted average of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <param name="numPoints">The resampled number of points</param>
		/// <param name="pointAverage">The average value to sample against</param>
		/// <returns>The weighted average</returns>
		public static double WeightedAverage(List<double> points, int numPoints, double pointAverage)
		{
			
			double average = 0;
			foreach (double point in points)
			{
				average += point;
			}
			return (average + numPoints * pointAverage) / (points.Count + numPoints);
		}

		/// <summary>
		/// The weighted average of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <param name="numPoints">The resampled number of points</param>
		/// <param name="pointAverage">The average value to sample against</param>
		/// <returns>The weighted average</returns>
		public static double WeightedAverage(double[] points, int numPoints, double pointAverage)
		{
			
			double average = 0;
			foreach (double point in points)
			{
				average += point;
			}
			return (average + numPoints * pointAverage) / (points.Length + numPoints);
		}

		/// <summary>
		/// The Bayesian Estimate of the mean of this dataset
		/// </summary>
		/// <param name="points">The collection of points. An important note is that this collection must
		/// have constant access speed.</param>
		/// <param name="mean">the mean (found earlier) of the set of points</param>
		/// <param name="minimumNumber">The Bayesian estimate is only computed if the length of the array 'points'
		/// is larger than this number</param>
		/// <returns>The Bayesian Estimate of the mean</returns>
		public static float Bayesian(float[] points, float mean, float minimumNumber)
		{
			
			float average = 0;

			// The threshold is inclusive here (>=), but the double overloads use > instead, so a
			// count equal to minimumNumber is treated differently.
			if (points.Length >= minimumNumber)
			{
				foreach (float point in points)
				{
					average += point;
				}
				// The known mean counts as minimumNumber extra samples. For example, points
				// {10,10} with mean 4 and minimum 2 give (20 + 8) / 4 = 7.
				average += mean * minimumNumber;
				return average / (points.Length + minimumNumber);
			}
			else
			{
				// When there are too few points, the prior mean is returned unchanged.
				return mean;
			}
		}

		/// <summary>
		/// The Bayesian Estimate of the mean of this dataset
		/// </summary>
		/// <param name="points">The collection of points. An important note is that this collection must
		/// have constant access speed.</param>
		/// <param name="mean">the mean (found earlier) of the set of points</param>
		/// <param name="minimumNumber">The Bayesian estimate is only computed if the length of the array 'points'
		/// is larger than this number</param>
		/// <returns>The Bayesian Estimate of the mean</returns>
		public static float Bayesian(int[] points, float mean, float minimumNumber)
		{
			
			float average = 0;

			if (points.Length >= minimumNumber) {
				foreach (int point in points) {
					average += point;
				}
				average += mean * minimumNumber;
				return average / (points.Length + minimumNumber);
			} else {
				return mean;
			}
		}

		/// <summary>
		/// The Bayesian Estimate of the mean of this dataset
		/// </summary>
		/// <param name="points">The collection of points. An important note is that this collection must
		/// have constant access speed.</param>
		/// <param name="mean">the mean (found earlier) of the set of points</param>
		/// <param name="minimumNumber">The Bayesian estimate is only computed if the length of the array 'points'
		/// is larger than this number</param>
		/// <returns>The Bayesian Estimate of the mean</returns>
		public static double Bayesian(double[] points, double mean, double minimumNumber)
		{
			
			double average = 0;
			
			// Strictly greater than, unlike the float and int overloads, so equal counts fall back
			// to the mean.
			if (points.Length > minimumNumber)
			{
				foreach (double point in points)
				{
					average += point;
				}
				average += mean * minimumNumber;
				return average / (points.Length + minimumNumber);
			}
			else
			{
				return mean;
			}
		}

		/// <summary>
		/// The Bayesian Estimate of the mean of this dataset
		/// </summary>
		/// <param name="points">The collection of points. An important note is that this collection must
		/// have constant access speed.</param>
		/// <param name="mean">the mean (found earlier) of the set of points</param>
		/// <param name="minimumNumber">The Bayesian estimate is only computed if the length of the array 'points'
		/// is larger than this number</param>
		/// <returns>The Bayesian Estimate of the mean</returns>
		public static float Bayesian(List<float> points, float mean, float minimumNumber)
		{
			
			float average = 0;

			if (points.Count >= minimumNumber)
			{
				foreach (float point in points)
				{
					average += point;
				}
				average += mean * minimumNumber;
				return average / (points.Count + minimumNumber);
			}
			else
			{
				return mean;
			}
		}

		/// <summary>
		/// The Bayesian Estimate of the mean of this dataset
		/// </summary>
		/// <param name="points">The collection of points. An important note is that this collection must
		/// have constant access speed.</param>
		/// <param name="mean">the mean (found earlier) of the set of points</param>
		/// <param name="minimumNumber">The Bayesian estimate is only computed if the length of the array 'points'
		/// is larger than this number</param>
		/// <returns>The Bayesian Estimate of the mean</returns>
		public static float Bayesian(List<int> points, float mean, float minimumNumber)
		{
			
			float average = 0;

			if (points.Count >= minimumNumber) {
				foreach (int point in points) {
					average += point;
				}
				average += mean * minimumNumber;
				return average / (points.Count + minimumNumber);
			} else {
				return mean;
			}
		}

		/// <summary>
		/// The Bayesian Estimate of the mean of this dataset
		/// </summary>
		/// <param name="points">The collection of points. An important note is that this collection must
		/// have constant access speed.</param>
		/// <param name="mean">the mean (found earlier) of the set of points</param>
		/// <param name="minimumNumber">The Bayesian estimate is only computed if the length of the array 'points'
		/// is larger than this number</param>
		/// <returns>The Bayesian Estimate of the mean</returns>
		public static double Bayesian(List<double> points, double mean, double minimumNumber)
		{
			double average = 0;
			// Strictly greater than, as in the double array overload.
			if (points.Count > minimumNumber)
			{
				foreach (double point in points)
				{
					average += point;
				}
				average += mean * minimumNumber;
				return average / (points.Count + minimumNumber);
			}
			else
			{
				return mean;
			}
		}
		#endregion

		#region Variance
		/// <summary>
		/// The variance of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The variance</returns>
		public static float Variance(List<float> points)
		{
			
			float U = 0;
			float average = Average(points);
			foreach (float point in points)
			{
				U += (float)Math.Pow(point - average, 2);
			}

			// This is the population variance, dividing by n rather than n - 1. For example, {1,3}
			// gives ((1)^2 + (1)^2) / 2 = 1. An empty input gives NaN.
			return (U / points.Count);
		}

		/// <summary>
		/// The variance of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The variance</returns>
		public static float Variance(float[] points)
		{
			
			float U = 0;
			float average = Average(points);
			foreach (float point in points)
			{
				U += (float)Math.Pow(point - average, 2);
			}
			return (U / points.Length);
		}

		/// <summary>
		/// The variance of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The variance</returns>
		public static float Variance(List<int> points)
		{
			
			float U = 0;
			float average = Average(points);
			foreach (int point in points)
			{
				// The int point is converted to float before the mean is subtracted.
				U += (float)Math.Pow(point - average, 2);
			}
			return (U / points.Count);
		}

		/// <summary>
		/// The variance of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The variance</returns>
		public static float Variance(int[] points)
		{
			
			float U = 0;
			float average = Average(points);
			foreach (int point in points)
			{
				U += (float)Math.Pow(point - average, 2);
			}
			return (U / points.Length);
		}

		/// <summary>
		/// The variance of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The variance</returns>
		public static double Variance(List<double> points)
		{
			
			double U = 0;
			double average = Average(points);
			foreach (double point in points)
			{
				U += Math.Pow(point - average, 2);
			}
			return (U / points.Count);
		}

		/// <summary>
		/// The variance of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The variance</returns>
		public static double Variance(double[] points)
		{
			
			double U = 0;
			double average = Average(points);
			foreach (double point in points)
			{
				U += Math.Pow(point - average, 2);
			}
			return (U / points.Length);
		}
		#endregion

		#region Standard deviation
		/// <summary>
		/// The standard deviation of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The standard deviation</returns>
		public static float StdDev(List<float> points)
		{
			
			// The square root of the population variance, so it inherits the divide by n and the
			// NaN for empty input.
			return (float)Math.Sqrt(Variance(points));
		}

		/// <summary>
		/// The standard deviation of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The standard deviation</returns>
		public static float StdDev(List<int> points)
		{
			
			return (float)Math.Sqrt(Variance(points));
		}

		/// <summary>
		/// The standard deviation of the points in the list
		/// </summary>
		/// <param name="points">List of points</param>
		/// <returns>The standard deviation</returns>
		public static double StdDev(List<double> points)
		{
			
			return Math.Sqrt(Variance(points));
		}

		/// <summary>
		/// The standard deviation of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The standard deviation</returns>
		public static float StdDev(float[] points)
		{
			
			return (float)Math.Sqrt(Variance(points));
		}

		/// <summary>
		/// The standard deviation of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The standard deviation</returns>
		public static float StdDev(int[] points)
		{
		   
			return (float)Math.Sqrt(Variance(points));
		}

		/// <summary>
		/// The standard deviation of the points in the array
		/// </summary>
		/// <param name="points">Array of points</param>
		/// <returns>The standard deviation</returns>
		public static double StdDev(double[] points)
		{
			
			return Math.Sqrt(Variance(points));
		}
		#endregion

		#region Covariance
		/// <summary>
		/// The covariance of the points in the passed in arrays
		/// </summary>
		/// <param name="xpoints">Array of x points</param>
		/// <param name="ypoints">Array of y points</param>
		/// <returns>The covariance</returns>
		static public float? Covariance(float[] xpoints, float[] ypoints)
		{
			
			// Both averages are computed before the lengths are compared, so empty inputs give NaN
			// averages, not an exception.
			float xAverage = Average(xpoints);
			float yAverage = Average(ypoints);
			// Mismatched lengths return null instead of throwing, and Pearson passes that null on.
			if (xpoints.Length != ypoints.Length)
			{
				return null;
			}
			float covariance = 0;
			for (int x = 0; x < xpoints.Length; x++)
			{
				covariance += (xpoints[x] - xAverage) * (ypoints[x] - yAverage);
			}

			// The population covariance. For example, x {1,3} and y {2,6} give ((-1)(-2) + (1)(2))
			// / 2 = 2.
			return covariance / xpoints.Length;
		}

		/// <summary>
		/// The covariance of the points in the passed in lists
		/// </summary>
		/// <param name="xpoints">List of x points</param>
		/// <param name="ypoints">List of y points</param>
		/// <returns>The covariance</returns>
		static public float? Covariance(List<float> xpoints, List<float> ypoints)
		{
			
			float xAverage = Average(xpoints);
			float yAverage = Average(ypoints);
			if (xpoints.Count != ypoints.Count)
			{
				return null;
			}
			float covariance = 0;
			for (int x = 0; x < xpoints.Count; x++)
			{
				covariance += (xpoints[x] - xAverage) * (ypoints[x] - yAverage);
			}

			return covariance / xpoints.Count;
		}

		/// <summary>
		/// The covariance of the points in the passed in lists
		/// </summary>
		/// <param name="xpoints">List of x points</param>
		/// <param name="ypoints">List of y points</param>
		/// <returns>The covariance</returns>
		static public float? Covariance(List<int> xpoints, List<int> ypoints)
		{
			
			float xAverage = Average(xpoints);
			float yAverage = Average(ypoints);
			if (xpoints.Count != ypoints.Count)
			{
				return null;
			}
			float covariance = 0;
			for (int x = 0; x < xpoints.Count; x++)
			{
				covariance += (xpoints[x] - xAverage) * (ypoints[x] - yAverage);
			}

			return covariance / xpoints.Count;
		}

		/// <summary>
		/// The covariance of the points in the passed in arrays
		/// </summary>
		/// <param name="xpoints">Array of x points</param>
		/// <param name="ypoints">Array of y points</param>
		/// <returns>The covariance</returns>
		static public float? Covariance(int[] xpoints, int[] ypoints)
		{
			
			float xAverage = Average(xpoints);
			float yAverage = Average(ypoints);
			if (xpoints.Length != ypoints.Length)
			{
				return null;
			}
			float covariance = 0;
			for (int x = 0; x < xpoints.Length; x++)
			{
				covariance += (xpoints[x] - xAverage) * (ypoints[x] - yAverage);
			}
			return covariance / xpoints.Length;
		}

		/// <summary>
		/// The covariance of the points in the passed in arrays
		/// </summary>
		/// <param name="xpoints">Array of x points</param>
		/// <param name="ypoints">Array of y points</param>
		/// <returns>The covariance</returns>
		static public double? Covariance(double[] xpoints, double[] ypoints)
		{
			
			double xAverage = Average(xpoints);
			double yAverage = Average(ypoints);
			if (xpoints.Length != ypoints.Length)
			{
				return null;
			}
			double covariance = 0;
			for (int x = 0; x < xpoints.Length; x++) {
				covariance += (xpoints[x] - xAverage) * (ypoints[x] - yAverage);
			}
			return covariance / xpoints.Length;
		}

		/// <summary>
		/// The covariance of the points in the passed in lists
		/// </summary>
		/// <param name="xpoints">List of x points</param>
		/// <param name="ypoints">List of y points</param>
		/// <returns>The covariance</returns>
		static public double? Covariance(List<double> xpoints, List<double> ypoints)
		{
			
			double xAverage = Average(xpoints);
			double yAverage = Average(ypoints);
			if (xpoints.Count != ypoints.Count)
			{
				return null;
			}
			double covariance = 0;
			for (int x = 0; x < xpoints.Count; x++)
			{
				covariance += (xpoints[x] - xAverage) * (ypoints[x] - yAverage);
			}
			return covariance / xpoints.Count;
		}
		#endregion

		#region Pearson
		/// <summary>
		/// The Pearson Index of the points in the passed in arrays
		/// </summary>
		/// <param name="xpoints">Array of x points</param>
		/// <param name="ypoints">Array of y points</param>
		/// <returns>The pearson index</returns>
		static public float? Pearson(float[] xpoints, float[] ypoints)
		{
			
			float? covariance = Covariance(xpoints, ypoints);
			if (covariance != null)
			{
				float covTemp = (float)covariance;
				float sdTimes = StdDev(xpoints) * StdDev(ypoints);
				// If either series is constant, the product of deviations is zero, which gives NaN
				// or infinity rather than null. For example, with x {1,3} and y {2,6}, 2 / (1 * 2)
				// = 1.
				return covTemp / (sdTimes);
			}
			return null;
		}

		/// <summary>
		/// The Pearson Index of the points in the passed in lists
		/// </summary>
		/// <param name="xpoints">List of x points</param>
		/// <param name="ypoints">List of y points</param>
		/// <returns>The pearson index</returns>
		static public float? Pearson(List<float> xpoints, List<float> ypoints)
		{
			
			float? covariance = Covariance(xpoints, ypoints);
			if (covariance != null)
			{
				float covTemp = (float)covariance;
				float sdTimes = StdDev(xpoints) * StdDev(ypoints);
				return covTemp / (sdTimes);
			}
			return null;
		}

		/// <summary>
		/// The Pearson Index of the points in the passed in lists
		/// </summary>
		/// <param name="xpoints">List of x points</param>
		/// <param name="ypoints">List of y points</param>
		/// <returns>The pearson index</returns>
		static public float? Pearson(List<int> xpoints, List<int> ypoints)
		{
			
			float? covariance = Covariance(xpoints, ypoints);
			if (covariance != null)
			{
				float covTemp = (float)covariance;
				float sdTimes = StdDev(xpoints) * StdDev(ypoints);
				return covTemp / (sdTimes);
			}
			return null;
		}

		/// <summary>
		/// The Pearson Index of the points in the passed in arrays
		/// </summary>
		/// <param name="xpoints">Array of x points</param>
		/// <param name="ypoints">Array of y points</param>
		/// <returns>The pearson index</returns>
		static public float? Pearson(int[] xpoints, int[] ypoints)
		{
			
			float? covariance = Covariance(xpoints, ypoints);
			if (covariance != null)
			{
				float covTemp = (float)covariance;
				float sdTimes = StdDev(xpoints) * StdDev(ypoints);
				return covTemp / (sdTimes);
			}
			return null;
		}

		/// <summary>
		/// The Pearson Index of the points in the passed in arrays
		/// </summary>
		/// <param name="xpoints">Array of x points</param>
		/// <param name="ypoints">Array of y points</param>
		/// <returns>The pearson index</returns>
		static public double? Pearson(double[] xpoints, double[] ypoints)
		{
			
			double? covariance = Covariance(xpoints, ypoints);
			if (covariance != null)
			{
				double covTemp = (double)covariance;
				double sdTimes = StdDev(xpoints) * StdDev(ypoints);
				return covTemp / (sdTimes);
			}
			return null;
		}

		/// <summary>
		/// The Pearson Index of the points in the passed in lists
		/// </summary>
		/// <param name="xpoints">List of x points</param>
		/// <param name="ypoints">List of y points</param>
		/// <returns>The pearson index</returns>
		static public double? Pearson(List<double> xpoints, List<double> ypoints)
		{
			
			double? covariance = Covariance(xpoints, ypoints);
			if (covariance != null)
			{
				double covTemp = (double)covariance;
				double sdTimes = StdDev(xpoints) * StdDev(ypoints);
				return covTemp / (sdTimes);
			}
			return null;
		}
		#endregion

		#region Kurtosis
		/// <summary>
		/// The kurtosis of a distribution
		/// </summary>
		/// <param name="points">an array of points</param>
		/// <returns>The excess kurtosis</returns>
		public static float Kurtosis(float[] points)
		{
			
			float fourthMoment = 0;
			float average = Average(points);
			foreach (float point in points)
			{
				fourthMoment += (float)Math.Pow(point - average, 4);
			}
			// The population excess kurtosis: m4 / (n * var^2) - 3, where var divides by n.
			// Variance is computed twice, each a full pass. A constant input divides by zero.
			return fourthMoment / (points.Length * Variance(points) * Variance(points)) - 3;
		}

		/// <summary>
		/// The kurtosis of a distribution
		/// </summary>
		/// <param name="points">a list of points</param>
		/// <returns>The excess kurtosis</returns>
		public static float Kurtosis(List<float> points)
		{
			
			float fourthMoment = 0;
			float average = Average(points);
			foreach (float point in points)
			{
				fourthMoment += (float)Math.Pow(point - average, 4);
			}
			return fourthMoment / (points.Count * Variance(points) * Variance(points)) - 3;
		}

		/// <summary>
		/// The kurtosis of a distribution
		/// </summary>
		/// <param name="points">an array of points</param>
		/// <returns>The excess kurtosis</returns>
		public static float Kurtosis(int[] points)
		{
			
			float fourthMoment = 0;
			float average = Average(points);
			foreach (int point in points)
			{
				fourthMoment += (float)Math.Pow(point - average, 4);
			}
			return fourthMoment / (points.Length * Variance(points) * Variance(points)) - 3;
		}

		/// <summary>
		/// The kurtosis of a distribution
		/// </summary>
		/// <param name="points">a list of points</param>
		/// <returns>The excess kurtosis</returns>
		public static float Kurtosis(List<int> points)
		{
			
			float fourthMoment = 0;
			float average = Average(points);
			foreach (int point in points)
			{
				fourthMoment += (float)Math.Pow(point - average, 4);
			}
			return fourthMoment / (points.Count * Variance(points) * Variance(points)) - 3;
		}

		/// <summary>
		/// The kurtosis of a distribution
		/// </summary>
		/// <param name="points">an array of points</param>
		/// <returns>The excess kurtosis</returns>
		public static double Kurtosis(double[] points)
		{
			
			double fourthMoment = 0;
			double average = Average(points);
			foreach (double point in points)
			{
				fourthMoment += Math.Pow(point - average, 4);
			}
			return fourthMoment / (points.Length * Variance(points) * Variance(points)) - 3;
		}

		/// <summary>
		/// The kurtosis of a distribution
		/// </summary>
		/// <param name="points">a list of points</param>
		/// <returns>The excess kurtosis</returns>
		public static double Kurtosis(List<double> points)
		{
			
			double fourthMoment = 0;
			double average = Average(points);
			foreach (double point in points)
			{
				fourthMoment += Math.Pow(point - average, 4);
			}
			// For example, {1,3}: the mean is 2, m4 = 2, var = 1, so 2 / (2 * 1) - 3 = -2.
			return fourthMoment / (points.Count * Variance(points) * Variance(points)) - 3;
		}
		#endregion
	}
}
