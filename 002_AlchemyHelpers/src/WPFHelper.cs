using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Alchemy.Helpers
{
	/// <summary>
	/// Static class for helper methods
	/// </summary>
	public static class WPFHelper
	{
		#region Public Constannts

		/// <summary>
		/// Specifies that the Uri is absolute and refers to the location of 
		/// the assembly that contains the code currently being executed 
		/// (“pack://application:,,,”).
		/// </summary>
		public const string UriApplication = "pack://application:,,,";

		/// <summary>
		/// Specifies that the Uri is absolute and refers to the location from 
		/// which the current Applicationsassembly was loaded 
		/// (“pack://siteoforigin:,,,”).
		/// </summary>
		public const string UriSiteOfOrigin = "pack://siteoforigin:,,,";

		#endregion

		#region Public Methods

		/// <summary>
		/// Quick fix to refresh an element even though wpf does not see that 
		/// it is invalid
		/// </summary>
		/// <param name="element">element to refresh</param>
		public static void RefreshElement(UIElement element)
		{
			// Toggling the visibility forces a new layout pass even when no property reports a
			// change.
			element.Visibility = Visibility.Collapsed;
			element.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Sets the window state to maximized.
		/// </summary>
		public static void Maximize()
		{
			Application.Current.MainWindow.WindowState = WindowState.Maximized;
		}

		/// <summary>
		/// Gets the element from a list box based on a point. This is used for
		/// drag and drop.
		/// </summary>
		/// <param name="box">list box to extract element from</param>
		/// <param name="point">relative point</param>
		/// <returns>selected object</returns>
		public static object GetListBoxElementFromPoint(ListBox box, Point point)
		{
			IEnumerator<UIElement> elements = VisualTreeHelper.FindElementsInHostCoordinates(
				point, box).GetEnumerator();
			// Only the first element returned is used; walking up from it finds the item
			// container.
			UIElement element = elements.MoveNext() ? elements.Current : null;

			while (true)
			{
				// The walk stops at the list box itself, so a point outside any item gives null.
				if (element == null || element == box)
					return null;

				// For an element that is not an item container this returns UnsetValue, and the
				// walk then moves on to the parent.
				object data = box.ItemContainerGenerator.ItemFromContainer(
					element as DependencyObject);

				if (!data.Equals(DependencyProperty.UnsetValue))
					return data;

				element = VisualTreeHelper.GetParent(element) as UIElement;
			}
		}

		/// <summary>
		/// Gets the size of a TextBlock based on its textface, its font size, and 
		/// its text
		/// </summary>
		/// <param name="text">Text in block</param>
		/// <param name="typeFaceName">Name of the font</param>
		/// <param name="fontSize">font size</param>
		/// <returns>size of the text block</returns>
		public static Size GetTextBlockSize(string text, string typeFaceName, double fontSize)
		{
			TextBlock block = new TextBlock();
			block.Text = text;
			block.FontFamily = new FontFamily(typeFaceName);
			block.FontSize = fontSize;
			// The block is never placed in the visual tree, so these sizes come from whatever this
			// measurement gives for an element that has not been laid out.
			return new Size(block.ActualWidth, block.ActualHeight);
		}
		#endregion

		#region Drawing Methods

		public static Path CreateLineFromPoints(List<Point> points, Transform worldToScreen)
		{
			PathFigure pf = new PathFigure();
			PathGeometry pg = new PathGeometry();
			Path p = new System.Windows.Shapes.Path();

			// Set figure properties
			pf.IsClosed = false;
			pf.IsFilled = false;
			// Throws on an empty list. The first point is both the start point and the first
			// segment, so it is drawn as a zero-length segment.
			pf.StartPoint = points[0];

			// Create and build line segments for each datapoint
			PathSegmentCollection pointPath = new PathSegmentCollection();
			for (int i = 0; i < points.Count; i++)
			{
				LineSegment lineSeg = new LineSegment();
				lineSeg.Point = points[i];
				pointPath.Add(lineSeg);
			}

			// Add to figure
			pf.Segments = pointPath;

			// Add figure to PathGeometry Figure collection
			pg.Figures.Add(pf);

			// Transform the viewport to the screen
			pg.Transform = worldToScreen;

			// Assign PathGeometry to Path
			p.Data = pg;

			return p;
		}
		#endregion
	}
}
