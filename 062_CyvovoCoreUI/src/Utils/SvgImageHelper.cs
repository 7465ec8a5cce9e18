using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Svg;

namespace Cyvovo.Core.UI.Utils
{
    /// <summary>
    /// Draws SVG icons with the Svg library.
    /// </summary>
    public class SvgImageHelper : BaseSvgImageHelper
    {
        /// <summary>
        /// Returns null when there is no SVG data or it cannot be read.
        /// </summary>
        public override Image ConvertSvgToBitmap_FromResource(string resourceName, byte[] svgData, int width, int height)
        {
            if (svgData == null || svgData.Length == 0 || width <= 0 || height <= 0)
            {
                return null;
            }
            try
            {
                using (var stream = new MemoryStream(svgData))
                {
                    return SvgDocument.Open<SvgDocument>(stream).Draw(width, height);
                }
            }
            catch (Exception e)
            {
                m_Log.Error("Could not draw the SVG image '" + resourceName + "'", e);
                return null;
            }
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
