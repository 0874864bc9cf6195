namespace Alchemy.Helpers
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Convenience helper methods for Bitmaps
    /// </summary>
    public static class BitmapHelper
    {
        /// <summary>
        /// Gets scaled WriteableBitmap from stream with maximum allowed width and/or height
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="maxWidth">The max width. Value will be used to scale width and height proportionally</param>
        /// <param name="maxHeight">The max height. Value will be used to scale width and height proportionally</param>
        /// <returns></returns>
        public static WriteableBitmap GetImageSource(Stream stream, double maxWidth, double maxHeight)
        {
            // The stream is decoded synchronously here, so PixelWidth and PixelHeight are set by
            // the time the scale factors are computed.
            BitmapImage srcBitmapImage = new BitmapImage();
            srcBitmapImage.SetSource(stream);

            // The bitmap is wrapped in an Image because WriteableBitmap.Render takes a UIElement.
            Image src = new Image();
            src.Source = srcBitmapImage;

            // calculate real scaling factor
            double widthScaleFactor = 1;
            double heightScaleFactor = 1;
            // A NaN limit fails every comparison, so that axis keeps factor 1 and only the other
            // axis limits the size.
            if (srcBitmapImage.PixelHeight > maxHeight)
            {
                heightScaleFactor = maxHeight / srcBitmapImage.PixelHeight;
            }

            if (srcBitmapImage.PixelWidth > maxWidth)
            {
                widthScaleFactor = maxWidth / srcBitmapImage.PixelWidth;
            }

            // The smaller factor makes both sides fit, and neither factor exceeds 1, so images are
            // only shrunk. For example, 800x600 with limits 400x400 gives 0.5 and 0.667, so the
            // scale is 0.5 and the result is 400x300.
            double scaleFactor = Math.Min(heightScaleFactor, widthScaleFactor);

            // calcualte new width and height
            int newWidth = Convert.ToInt32(srcBitmapImage.PixelWidth * scaleFactor);
            int newHeight = Convert.ToInt32(srcBitmapImage.PixelHeight * scaleFactor);

            // create new writable bitmap
            WriteableBitmap wo = new WriteableBitmap(newWidth, newHeight);
            // render new image in size newWidth * newHeight
            wo.Render(src, new ScaleTransform { ScaleX = scaleFactor, ScaleY = scaleFactor });
            // Invalidate is needed for the rendered pixels to show up in the bitmap.
            wo.Invalidate();

            return wo;
        }

		/// <summary>
		/// Gets WriteableBitmap from a stream
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns></returns>
		public static WriteableBitmap GetImageSource(Stream stream)
		{
			BitmapImage srcBitmapImage = new BitmapImage();
			srcBitmapImage.SetSource(stream);

			Image src = new Image();
			src.Source = srcBitmapImage;

			// create new writable bitmap
			WriteableBitmap wo = new WriteableBitmap(srcBitmapImage.PixelWidth, srcBitmapImage.PixelHeight);
			// render image in its original size
			wo.Render(src, new ScaleTransform());
			wo.Invalidate();

			return wo;
		}

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <returns></returns>
        public static Image GetImage(string uri)
        {
            try
            {
                Image img = new Image();
                // A missing resource makes GetResourceStream return null. The dereference then
                // throws, and the catch turns that into a null result.
                Stream stream = Application.GetResourceStream(new Uri(uri, UriKind.Relative)).Stream;
                img.Source = GetImageSource(stream);

                return img;
            }
            catch
            {
                // Any failure, whether a bad URI, a missing resource or an undecodable image,
                // gives null, so callers must check for it.
                return null;
            }
        }

        /// <summary>
        /// Gets the scaled image with given height
        /// </summary>
        /// <param name="uri">The image Uri.</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        public static Image GetImageByHeight(string uri, double height)
        {
            try
            {
                Image img = new Image();
                Stream stream = Application.GetResourceStream(new Uri(uri, UriKind.Relative)).Stream;
                // NaN width means only the height limits the scale. Images shorter than the height
                // keep their size.
                img.Source = GetImageSource(stream, double.NaN, height);

                return img;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the scaled image with given width.
        /// </summary>
        /// <param name="uri">The image Uri.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        public static Image GetImageByWidth(string uri, double width)
        {
            try
            {
                Image img = new Image();
                Stream stream = Application.GetResourceStream(new Uri(uri, UriKind.Relative)).Stream;
                img.Source = GetImageSource(stream, width, double.NaN);

                return img;
            }
            catch
            {
                return null;
            }
        }
    }
}
