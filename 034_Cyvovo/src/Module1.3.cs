using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.CadStyles;

/// <summary>
/// The rest of Module1 (034): the check of a draw visitor's native object, the scale of a native line
/// style and a line drawn in a line style.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Checks that a managed draw visitor still owns its native draw visitor.
    /// </summary>
    internal static unsafe void dry(nvdb.util.DrawNVDBVisitorBase* visitor)
    {
        if (visitor == null)
            throw new ObjectDisposedException("DrawNVDBVisitorBase", "The draw visitor's native object has been released");
    }

    /// <summary>
    /// Sets the scale a native line style's dash and gap lengths are drawn at.
    /// </summary>
    internal static unsafe void fsd(Cyvovo.Novapoint.Core.UI.CadStyles.LineStyle* lineStyle, double scale)
    {
        lineStyle->Scale = scale;
    }

    /// <summary>
    /// Draws a line in the line style of the attributes: each dash of the style's pattern (its
    /// lengths times the style's scale, repeated along the line) as a line strip of its own, a dot
    /// as a strip of one point twice; a continuous style draws the whole line as one strip.
    /// </summary>
    internal static void fib(IDrawBasicPrimitive next, LineString3D line, LineStyleDrawingAttrs attrs)
    {
        if (next == null || line == null || line.Count < 2)
            return;

        LineStyleWrapper style = attrs == null ? null : attrs.LineStyle;
        double[] pattern = style == null ? new double[0] : style.Dashes.Select(length => length * style.Scale).ToArray();
        if (pattern.Length < 2 || pattern.Sum(length => System.Math.Abs(length)) <= 0.0)
        {
            DrawStrip(next, line);
            return;
        }

        int k = 0;
        double left = System.Math.Abs(pattern[0]);
        List<Point3D> dash = pattern[0] >= 0.0 ? new List<Point3D> { line[0] } : null;
        for (int i = 0; i + 1 < line.Count; i++)
        {
            Point3D a = line[i];
            Point3D b = line[i + 1];
            double segment = a.Distance(b);
            double position = 0.0;
            while (segment - position > left)
            {
                position += left;
                Point3D p = a + (b - a) * (position / segment);
                if (dash != null)
                {
                    dash.Add(p);
                    DrawStrip(next, dash);
                }
                k = (k + 1) % pattern.Length;
                left = System.Math.Abs(pattern[k]);
                dash = pattern[k] >= 0.0 ? new List<Point3D> { p } : null;
            }
            left -= segment - position;
            if (dash != null)
                dash.Add(b);
        }
        if (dash != null && dash.Count > 1)
            DrawStrip(next, dash);
    }

    private static void DrawStrip(IDrawBasicPrimitive next, List<Point3D> points)
    {
        next.beginDrawPrimitive(DrawPrimitiveType.LINE_STRIP);
        foreach (Point3D point in points)
            next.vertex3D(point.X, point.Y, point.Z);
        next.endDrawPrimitive();
    }
}
