using System;

namespace Cyvovo.Beldalio.Tools
{
    /// <summary>
    /// Sets and gets the QuadriVersion.
    /// </summary>
    public interface IQuadriOptions
    {
        /// <summary>
        /// Get or set the Quadri version.
        /// </summary>
        Version QuadriVersion { get; set; }
    }
}
