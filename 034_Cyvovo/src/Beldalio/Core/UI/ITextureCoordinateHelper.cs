using System.Runtime.InteropServices;
using Cyvovo.Core.Math;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Gives a built-in texture its coordinates: where a point of the surface falls on the texture.
    /// </summary>
    public interface ITextureCoordinateHelper
    {
        /// <summary>
        /// Computes the texture coordinates of a point; false when the point has none
        /// </summary>
        /// <param name="p">3D point</param>
        /// <param name="alphaXout">Return: texture coordinate along x</param>
        /// <param name="alphaYout">Return: texture coordinate along y</param>
        [return: MarshalAs(UnmanagedType.U1)]
        bool ComputeTextureCoordByPoint(ref Point3D p, ref double alphaXout, ref double alphaYout);
    }
}
