using System;
using System.Drawing;

namespace Cyvovo.Core.UI.Utils
{
    /// <summary>
    /// Turns SVG icons held in resources into bitmaps. The application registers the class that
    /// does the drawing (<see cref="RegisterImplementation"/>) at start; <see cref="Create"/> gives an
    /// instance of it, or of <see cref="SvgImageHelper"/> while none is registered.
    /// </summary>
    public abstract class BaseSvgImageHelper
    {
        private static Type m_ImplementationType;

        /// <summary>
        /// Registers the class that <see cref="Create"/> makes; it must derive from this class.
        /// </summary>
        public static void RegisterImplementation(Type implementationType)
        {
            if (implementationType == null)
            {
                throw new ArgumentNullException("implementationType");
            }
            if (!typeof(BaseSvgImageHelper).IsAssignableFrom(implementationType) || implementationType.IsAbstract)
            {
                throw new ArgumentException(string.Format("{0} is no concrete {1}", implementationType, typeof(BaseSvgImageHelper)), "implementationType");
            }
            m_ImplementationType = implementationType;
        }

        public static BaseSvgImageHelper Create()
        {
            return (BaseSvgImageHelper)Activator.CreateInstance(m_ImplementationType ?? typeof(SvgImageHelper));
        }

        /// <summary>
        /// Draws the SVG document (the bytes of the resource with the given name) into a bitmap of
        /// the given size.
        /// </summary>
        public abstract Image ConvertSvgToBitmap_FromResource(string resourceName, byte[] svgData, int width, int height);
    }
}
