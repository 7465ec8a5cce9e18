// Stand-in for Brimeto TrimBim: TextStyle (Brimeto.Technology.TrimBim), written from what our callers use.
using System;
using System.Globalization;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// How a billboard text is drawn.
    /// </summary>
    public class TextStyle
    {
        /// <summary>
        /// Where the text's anchor lies on the text.
        /// </summary>
        public enum AlignmentType
        {
            LeftBaseline,
            CenterBaseline,
            RightBaseline,
            LeftBottom,
            CenterBottom,
            RightBottom,
            LeftMiddle,
            CenterMiddle,
            RightMiddle,
            LeftUpper,
            CenterUpper,
            RightUpper
        }

        [Flags]
        public enum Option
        {
            Underline = 1,
            DoNotScale = 2
        }

        public enum LayoutType
        {
            UnicodeSimple
        }

        public TextStyle(string font, double height, Option options, double offsetX, double offsetY, Angle rotation, LayoutType layout, AlignmentType alignment, double lineSpacing, double verticalDistanceToObject)
        {
            Font = font;
            Height = height;
            Options = options;
            OffsetX = offsetX;
            OffsetY = offsetY;
            Rotation = rotation;
            Layout = layout;
            Alignment = alignment;
            LineSpacing = lineSpacing;
            VerticalDistanceToObject = verticalDistanceToObject;
        }

        public string Font { get; private set; }

        public double Height { get; private set; }

        public Option Options { get; private set; }

        public double OffsetX { get; private set; }

        public double OffsetY { get; private set; }

        public Angle Rotation { get; private set; }

        public LayoutType Layout { get; private set; }

        public AlignmentType Alignment { get; private set; }

        public double LineSpacing { get; private set; }

        public double VerticalDistanceToObject { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "font=\"{0}\" height={1} options={2} offset=({3} {4}) rotation={5} layout={6} align={7} spacing={8} distance={9}",
                Font, Height, Options, OffsetX, OffsetY, Rotation, Layout, Alignment, LineSpacing, VerticalDistanceToObject);
        }
    }
}
