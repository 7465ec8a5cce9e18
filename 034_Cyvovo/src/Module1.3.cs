using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.CadStyles;

/// <summary>
/// The rest of Module1 (034): the check of a draw visitor's native object, the scale of a native line
/// style, a line drawn in a line style, and the triangle marker of a line's chainage (as Module1.2.cs,
/// which stays out as decompiled C++/CLI, holds it); the check of an object against its rule's
/// spatial attributes.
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

    /// <summary>
    /// Draws a filled triangle marker on a transparent square bitmap and saves it as a PNG in the
    /// temp folder. Returns the path of the PNG file, or null when every save attempt has thrown.
    /// The caller owns the returned file.
    /// </summary>
    internal static string CreateTriangleIconFile(Color color, float size, [MarshalAs(UnmanagedType.U1)] bool upwards)
    {
        double sizeValue = (double)size;
        // The triangle's base spans 35% of the size (0.7 * 0.5). For a size of 20 that gives a
        // width of about 7 pixels.
        float triangleWidth = (float)(sizeValue * 0.699999988079071 * 0.5);
        // The bitmap is square, with the requested size rounded to whole pixels. A size of 20.4
        // gives 20 x 20, and a size below 0.5 rounds to 0.
        int pixelSize = (int)Math.Round(sizeValue);
        Bitmap bitmap = new Bitmap(pixelSize, pixelSize, PixelFormat.Format32bppArgb);
        Graphics graphics = Graphics.FromImage(bitmap);
        graphics.Clear(Color.Transparent);
        SolidBrush brush = new SolidBrush(color);
        float extent = (float)pixelSize;
        // This centres the base horizontally. With an extent of 20 and a width of 7, the base runs
        // from x = 6.5 to x = 13.5.
        float left = (float)(((double)extent - (double)triangleWidth) * 0.5);
        float right = (float)((double)left + (double)triangleWidth);
        float center = extent * 0.5f;
        // The apex is always at the bitmap centre, so only the base row changes. An upward marker
        // has its base on the bottom row (pixelSize - 1), and a downward marker has it on row 1.
        float baseY = upwards ? (float)(pixelSize - 1) : 1f;
        PointF[] points = new PointF[] { new PointF(left, baseY), new PointF(right, baseY), new PointF(center, center) };
        graphics.FillPolygon(brush, points);
        // Each failed attempt is swallowed and the whole save-and-rename sequence runs again with
        // a fresh temp name.
        const int maxAttempts = 10;
        for (int attempt = 0; attempt < maxAttempts; attempt++)
        {
            try
            {
                // GetTempFileName creates an empty file with a unique name, so Save overwrites
                // that reserved file.
                string tempFileName = Path.GetTempFileName();
                bitmap.Save(tempFileName, ImageFormat.Png);
                // The file is renamed to gain a .png extension, and the extension-less temp name
                // is not kept. If a file with the new name already exists, Move throws and the
                // loop tries again with another temp name.
                string pngFileName = tempFileName + ".png";
                File.Move(tempFileName, pngFileName);
                // The Graphics object is disposed only on the successful path, just before
                // returning.
                if (graphics != null)
                {
                    ((IDisposable)graphics).Dispose();
                }
                return pngFileName;
            }
            catch (Exception)
            {
            }
        }
        return null;
    }

    /// <summary>
    /// Whether an object passes its rule's choice of spatial attributes: a feature passes when the rule
    /// uses one of its spatial attributes (a rule that names none uses them all); other objects pass.
    /// </summary>
    internal static bool PassesRenderFilter(Cyvovo.Core.Model.IObjectItem objectItem, DrawingAttrsBase drawAttrs)
    {
        SpatialAttributesToUse spatialAttributesToUse = drawAttrs?.SpatialAttributesToUseInfo;
        Cyvovo.Novapoint.Core.QuadriFeatureItem feature = objectItem as Cyvovo.Novapoint.Core.QuadriFeatureItem;
        if (null == spatialAttributesToUse || null == feature)
            return true;
        for (int i = 0; i < feature.SpatialAttributes.Count; i++)
        {
            if (spatialAttributesToUse.UseSpatialAttribute(feature.SpatialAttributes.GetAttributeAt(i).AttributeTypeId))
                return true;
        }
        return false;
    }
}
