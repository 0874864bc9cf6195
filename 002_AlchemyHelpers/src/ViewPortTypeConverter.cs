using System;
using System.ComponentModel;
using System.Globalization;

namespace Alchemy.Helpers
{
	/// <summary>
	/// Converts strings to viewports
	/// </summary>
	public class ViewPortTypeConverter :
		TypeConverter
	{
		#region Public Methods

		/// <summary>
		/// Whether the source type can be converted to a viewport
		/// </summary>
		/// <param name="context">ITypeDescriptorContext context</param>
		/// <param name="sourceType">Type sourceType</param>
		/// <returns>bool</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context,
			Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Converts the value to a viewport
		/// </summary>
		/// <param name="context">ITypeDescriptorContext context</param>
		/// <param name="culture">CultureInfo culture</param>
		/// <param name="value">object value</param>
		/// <returns>the converted value</returns>
		public override object ConvertFrom(ITypeDescriptorContext context,
			CultureInfo culture, object value)
		{
			// A null or non-string value is handed to the base converter, which will throw.
			string stringViewPort = value as string;

			if (stringViewPort != null)
			{
				try
				{
					return ViewPort.Parse(stringViewPort);
				}
				catch (Exception ex)
				{
					// Any parsing failure is wrapped with the input text and its type, and the
					// original stays as the inner exception.
					throw new Exception(
						string.Format("Cannot convert '{0}' ({1}) because {2}",
						value, value.GetType(), ex.Message), ex);
				}
			}
			else
			{
				return base.ConvertFrom(context, culture, value);
			}
		}
		#endregion
	}
}
