namespace Cyvovo.Beldalio.Tools
{

    /// <summary>
    /// Interface for Crs selection
    /// </summary>
    public interface ICrsImportOptions
    {
        /// <summary>
        /// Specifies if the transformation of coordinate is needed
        /// </summary>
        bool IsTransformationNeeded { get; set; }

        /// <summary>
        /// Is transformation possible??
        /// </summary>
        bool IsTransformationAvailable { get; set; }

        /// <summary>
        /// Coordinate to be used
        /// </summary>
        Cyvovo.Core.CoordinateOperations.ICrsData ToCrs { get; set; }

        /// <summary>
        /// datamodel
        /// </summary>
        Cyvovo.Core.Model.ObjectModel Model { get; }

        /// <summary>
        /// Does the user choose a CRS?
        /// </summary>
        bool HasUserDefinedCrs { get; set; }
    }
}
