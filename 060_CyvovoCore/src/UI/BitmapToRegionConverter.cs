namespace Cyvovo.Core.UI
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class BitmapToRegionConverter
    {
        /// <summary>
        /// Builds a region from every pixel that does not match transparencyColor within tolerance
        /// on each channel. A null image gives null; the caller owns the returned Region.
        /// </summary>
        public static Region CreateRegion(Bitmap inputImage, Color transparencyColor, int tolerance)
        {
            if (null == inputImage)
                return null;

            // One 1x1 rectangle is added per kept pixel, and GetPixel is called for each one, so
            // time and path size grow with width times height.
            GraphicsPath grPath = new GraphicsPath();  // A graphics path, with teh region in it. We'll then turn that into a real Region object.

            // Go through every pixel in the image, and check the color of each one
            for (int i = 0; i < inputImage.Width; ++i)
            {
                for (int j = 0; j < inputImage.Height; ++j)
                {
                    // If a pixel isn't the transparency color or some "close match to it based on the tolerance..
                    if (!CompareColor(inputImage.GetPixel(i, j), transparencyColor, tolerance))
                    {
                        grPath.AddRectangle(new Rectangle(i, j, 1, 1)); // ..then add it to the region's path
                    }
                }
            }

            // Turn the region path into a real Region, and return it.
            Region pResult = new Region(grPath);
            grPath.Dispose();
            return pResult;
        }

        /// <summary>
        /// Creates a region from a bitmap buy using the alpha blending bit to determine what is transparent.
        /// </summary>
        /// <param name="inputImage">The input image.</param>
        /// <returns>The region to set to the region</returns>
        public static Region CreateRegionFromAlpha(Bitmap inputImage)
        {
            if (null == inputImage)
                return null;

            // Any pixel with non-zero alpha is kept, so partly transparent edge pixels become
            // fully opaque in the region.
            GraphicsPath grPath = new GraphicsPath();  // A graphics path, with teh region in it. We'll then turn that into a real Region object.

            // Go through every pixel in the image, and check the color of each one
            for (int i = 0; i < inputImage.Width; ++i)
            {
                for (int j = 0; j < inputImage.Height; ++j)
                {
                    // If the pixel is visible accoring to its alpha blending
                    if (inputImage.GetPixel(i, j).A != 0)
                    {
                        grPath.AddRectangle(new Rectangle(i, j, 1, 1)); // ..then add it to the region's path
                    }
                }
            }

            // Turn the region path into a real Region, and return it.
            Region pResult = new Region(grPath);
            grPath.Dispose();
            return pResult;
        }

        /// <summary>
        /// Checks each of R, G and B on its own and ignores alpha; with tolerance 10, (100,100,100)
        /// matches (110,95,100). A negative tolerance is treated as 0.
        /// </summary>
        private static bool CompareColor(Color c1, Color c2, int tolerance)
        {
            if (tolerance < 0)
                tolerance = 0;

            if (System.Math.Abs(c1.R - c2.R) > tolerance)
                return false;

            if (System.Math.Abs(c1.G - c2.G) > tolerance)
                return false;

            if (System.Math.Abs(c1.B - c2.B) > tolerance)
                return false;

            return true;
        }
    }
}
