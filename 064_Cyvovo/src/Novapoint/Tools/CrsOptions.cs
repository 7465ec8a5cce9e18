using Cyvovo.Beldalio.Tools;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The CRS choices of a file read outside the import tools (the CRS evaluation of a file and the transformation
    /// of its model): whether the data is to be transformed, into which CRS, and whether that failed.
    /// </summary>
    public class CrsOptions : ICrsImportOptions
    {
        public bool IsTransformationNeeded { get; set; }

        public bool IsTransformationAvailable { get; set; }

        public ICrsData ToCrs { get; set; }

        public ObjectModel Model { get; set; }

        public bool HasUserDefinedCrs { get; set; }

        public bool TransformationFailed { get; set; }

        public bool TransformationCompleted { get; set; }
    }
}
