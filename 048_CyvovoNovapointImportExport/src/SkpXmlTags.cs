/*
 * Holds the XML names for the Sketchup adapter option settings as string constants, visible only
 * inside this assembly.
 */
namespace Cyvovo.Novapoint.ImportExport
{
    internal static class SkpXmlTags
    {
        /// <summary>
        /// Same text as the root element name that WriteOptions.Serialize writes literally, so the
        /// two must be changed together.
        /// </summary>
        public const string SKETCHUP_ADAPTER_OPTIONS = "SketchupAdapterOptions";
        public const string RESOLUTION = "Resolution";
        public const string USE_INSERTION_POINT = "UseInsertionPoint";
        public const string ANGLE_TO_NORTH_DEGREES = "AngleToNorthDegrees";
        public const string DESC = "Desc";
        public const string CREATE_ALLSURFACEPATCHES_WITH_TIN = "CreateAllSurfacePatchesWithTin";

        /// <summary>
        /// Global and local insertion point coordinates, with one name per axis.
        /// </summary>
        public const string GLOBAL_POINT_X = "GlobalPointX";
        public const string GLOBAL_POINT_Y = "GlobalPointY";
        public const string GLOBAL_POINT_Z = "GlobalPointZ";

        public const string LOCAL_POINT_X = "LocalPointX";
        public const string LOCAL_POINT_Y = "LocalPointY";
        public const string LOCAL_POINT_Z = "LocalPointZ";

        /// <summary>
        /// Names for choosing the rotation point and for its three coordinates.
        /// </summary>
        public const string ROTATION_POINT_FROM_DEFINITION = "RotationPointFromDefinition";
        public const string ROTATION_POINT_FROM_GLOBAL_INSERTION = "RotationPointFromGlobalInsertion";
        public const string ROTATION_POINT_FROM_LOCAL_INSERTION = "RotationPointFromLocalInsertion";
        public const string ROTATION_POINT_X = "RotationPointX";
        public const string ROTATION_POINT_Y = "RotationPointY";
        public const string ROTATION_POINT_Z = "RotationPointZ";

        /// <summary>
        /// Rotation axis and per-axis scale factors; the lower-case d in the values is part of the
        /// stored name.
        /// </summary>
        public const string ROTATION_VECTOR_DX = "RotationVectordX";
        public const string ROTATION_VECTOR_DY = "RotationVectordY";
        public const string ROTATION_VECTOR_DZ = "RotationVectordZ";

        public const string SCALE_FACTOR_DX = "ScaleFactordX";
        public const string SCALE_FACTOR_DY = "ScaleFactordY";
        public const string SCALE_FACTOR_DZ = "ScaleFactordZ";
        
        /// <summary>
        /// Names for the layer list, for each layer, and for a layer's included flag and name.
        /// </summary>
        public const string LAYERS = "Layers";
        public const string LAYER = "Layer";
        public const string LAYER_IS_INCLUDED = "LayerIsIncluded";
        public const string LAYER_NAME = "LayerName";
        
        /// <summary>
        /// Offset, origin, true north and moving method names.
        /// </summary>
        public const string DELTA_X = "DeltaX";
        public const string DELTA_Y = "DeltaY";
        public const string DELTA_Z = "DeltaZ";
        public const string ORG_X = "OriginX";
        public const string ORG_Y = "OriginY";
        public const string ORG_Z = "OriginZ";
        public const string TRUE_NORTH = "TrueNorth";
        public const string MOVING_METHOD = "MovingMethod";
        
        /// <summary>
        /// Unit and file version names; SKP_UNIT is stored as plain Unit.
        /// </summary>
        public const string SKP_UNIT = "Unit";
        public const string SKP_FILEVERSION = "FileVersion";
        public const string SKP_LENGTH_UNITS = "LengthUnit";

    }
}
