using System.Collections.Generic;

/// <summary>
/// The rest of Module1 (027): the points of the engine's 2D line strings, which design curves read.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Number of points of the line string.
    /// </summary>
    internal static unsafe uint kjd(Quadri.Math.LineString2D* lineString)
    {
        return (uint)nvdb.NativeStore.Get<List<double[]>>(lineString).Count;
    }

    /// <summary>
    /// The point at <paramref name="index"/> of the line string.
    /// </summary>
    internal static unsafe Quadri.Math.Point2D kjc(Quadri.Math.LineString2D* lineString, uint index)
    {
        double[] point = nvdb.NativeStore.Get<List<double[]>>(lineString)[(int)index];
        Quadri.Math.Point2D result;
        result.X = point[0];
        result.Y = point[1];
        return result;
    }

    /// <summary>
    /// X of the point.
    /// </summary>
    internal static double kiv(Quadri.Math.Point2D point)
    {
        return point.X;
    }

    /// <summary>
    /// Y of the point.
    /// </summary>
    internal static double kiw(Quadri.Math.Point2D point)
    {
        return point.Y;
    }
}
