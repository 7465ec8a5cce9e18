/*
 * Holds what GetInfo found for one coordinate reference system; the three parts are set once here
 * and never change afterwards.
 */
namespace Cyvovo.Core.CoordinateOperations
{
    /// <summary>
    /// The registries' information on one coordinate reference system.
    /// </summary>
    internal class CrsDataInfo : ICrsDataInfo
    {
        /// <summary>
        /// Any argument may be null, but GetInfo never passes all three as null, because it returns
        /// null instead.
        /// </summary>
        public CrsDataInfo(CoordinateSystemInfo projection, CoordinateSystemInfo vertical, CoordinateSystemInfo compound)
        {
            Projection = projection;
            Vertical = vertical;
            Compound = compound;
        }

        public CoordinateSystemInfo Projection { get; }

        public CoordinateSystemInfo Vertical { get; }

        public CoordinateSystemInfo Compound { get; }
    }
}
