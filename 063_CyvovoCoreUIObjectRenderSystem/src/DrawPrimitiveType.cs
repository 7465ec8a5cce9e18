namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// The kind of primitive a render handler is asked to draw between beginDrawPrimitive and
/// endDrawPrimitive. Names that different handlers use for the same kind share its value.
/// </summary>
public enum DrawPrimitiveType
{
    POINTS = 0,
    PointList = POINTS,
    ePTPoints = POINTS,
    ePoints = POINTS,
    dptPoint = POINTS,
    POINTS_INDEXED = 1,
    ePTPointsI = POINTS_INDEXED,
    LINES = 2,
    LineList = LINES,
    eLines = LINES,
    LINES_INDEXED = 3,
    LINE_STRIP = 4,
    LineStrip = LINE_STRIP,
    PolyLines = LINE_STRIP,
    LINE_STRIP_INDEXED = 5,
    LineLoop = 6,
    TRIANGLE = 7,
    PrimitiveType_3dTriangles = TRIANGLE,
    INDEXED_TRIANGLE = 8,
    TRIANGLE_STRIP = 9,
    QUAD_STRIP = 10,
    GRID = 11,
    POLYGON = 12,
    POLYGON_SHELL = 13,
    POLYGON_SHELL_INDEXED = 14,
    POLYGON_HOLE = 15,
    HOLE_POLYGON = POLYGON_HOLE,
    POLYGON_HOLE_INDEXED = 16,
    TEXT = 17,
    dptText = TEXT,
    SymbolWorld = 18,
    FeatureWorldLabeled = 19
}
}
