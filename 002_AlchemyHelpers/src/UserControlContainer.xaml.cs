/*
 * Hosts user controls in LayoutRoot: SwitchControl replaces every child with one control and
 * copies its size, AddControl and RemoveControl leave the size alone, and GetControl reads the
 * first child.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Alchemy.Helpers
{
	public partial class UserControlContainer : UserControl
	{
		public UserControlContainer()
		{
			InitializeComponent();
		}

		public void SwitchControl(UserControl newControl)
		{
			// Clearing first means a null argument leaves the container empty.
			LayoutRoot.Children.Clear();

			// Handle no new control.
			if (newControl != null)
			{
				this.Height = newControl.Height;
				this.Width = newControl.Width;
				LayoutRoot.Children.Add(newControl);
			}
		}

		private void gridGlass_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
		}

		public void RemoveControl(UserControl control)
		{
			LayoutRoot.Children.Remove(control);
		}

		public void AddControl(UserControl control)
		{
			LayoutRoot.Children.Add(control);
		}

		public T GetControl<T>()
		{
			// Throws when LayoutRoot has no children, and the cast throws if the first child is
			// not a T.
			object element = LayoutRoot.Children[0];
			return (T)element;
		}
	}
}
