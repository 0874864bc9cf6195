using System;
using System.Globalization;

namespace Alchemy.Helpers
{
	/// <summary>
	/// Viewport for use in graphing
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(ViewPortTypeConverter))]
	public class ViewPort
	{
		#region Attributes

		/// <summary>
		/// minimum X value
		/// </summary>
		private double x_min;

		/// <summary>
		/// minimum Y value
		/// </summary>
		private double y_min;

		/// <summary>
		/// maximum X value
		/// </summary>
		private double x_max;

		/// <summary>
		/// maximum Y value
		/// </summary>
		private double y_max;

		#endregion

		#region Getters and Setters

		/// <summary>
		/// Get or set X_MIN of a viewport
		/// </summary>
		public double X_MIN
		{
			get { return x_min; }
			set { x_min = value; }
		}

		/// <summary>
		/// Get or set Y_MIN of a viewport
		/// </summary>
		public double Y_MIN
		{
			get { return y_min; }
			set { y_min = value; }
		}

		/// <summary>
		/// Get and set X_MAX of a viewport
		/// </summary>
		public double X_MAX
		{
			get { return x_max; }
			set { x_max = value; }
		}

		/// <summary>
		/// Get or set Y_MAX of a viewport
		/// </summary>
		public double Y_MAX
		{
			get { return y_max; }
			set { y_max = value; }
		}

		/// <summary>
		/// Calculate viewport range on X
		/// </summary>
		public double X_RANGE
		{
			// Nothing forces the minimum to be below the maximum, so a range can be negative or
			// zero.
			get { return (x_max - x_min); }
		}

		/// <summary>
		/// Calculate viewport range on Y
		/// </summary>
		public double Y_RANGE
		{
			get { return (y_max - y_min); }
		}

		/// <summary>
		/// Get the midpoint of the viewport on the X axis
		/// </summary>
		public double MidPointX
		{
			// For example, with x from 2 to 10 the range is 8 and the midpoint is 8 / 2 + 2 = 6.
			get { return (X_RANGE / 2 + x_min); }
		}

		/// <summary>
		/// Get the midpoint of the viewport on the Y axis
		/// </summary>
		public double MidPointY
		{
			get { return (Y_RANGE / 2 + y_min); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Constructor for the viewport
		/// </summary>
		/// <param name="xmin">minimum X value</param>
		/// <param name="xmax">maximum X value</param>
		/// <param name="ymin">minimum Y value</param>
		/// <param name="ymax">maximimum Y value</param>
		public ViewPort(double xmin, double xmax, double ymin, double ymax)
		{
			// The arguments come in the order xmin, xmax, ymin, ymax, but the fields are assigned
			// in a different order.
			x_min = xmin;
			y_min = ymin;
			x_max = xmax;
			y_max = ymax;
		}

		/// <summary>
		/// Parse the passed in viewport
		/// </summary>
		/// <param name="viewPort">viewport to be parsed</param>
		/// <returns>viewport</returns>
		public static ViewPort Parse(string viewPort)
		{
			if (string.IsNullOrEmpty(viewPort))
			{
				throw new FormatException(
					"Cannot parse an empty string into a Viewport");
			}

			// Empty entries are dropped, so "1,,2,3,4" still counts as four parts, while "1,2,3"
			// fails.
			string[] portions = viewPort.Split(new string[] { "," }, 
				StringSplitOptions.RemoveEmptyEntries);

			if (portions.Length != 4)
			{
				throw new FormatException(
					string.Format("Cannot parse '{0}' int a ViewPort because it " +
					"is not in the X_MIN, X_MAX, YMIN, Y_MAX format.", viewPort));
			}

			// Parses in order X_MIN, X_MAX, Y_MIN, Y_MAX using the invariant culture, since the
			// comma separates the values and so cannot be the decimal mark.
			return new ViewPort(
				double.Parse(portions[0].Trim(), CultureInfo.InvariantCulture),
				double.Parse(portions[1].Trim(), CultureInfo.InvariantCulture),
				double.Parse(portions[2].Trim(), CultureInfo.InvariantCulture),
				double.Parse(portions[3].Trim(), CultureInfo.InvariantCulture));
		}
		#endregion
	}
}
