// Stand-in for Brimeto TrimBim: AlignmentCurve (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using System.Globalization;
using System.Linq;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// An alignment as geometry: its horizontal and vertical curves under a name.
    /// </summary>
    public class AlignmentCurve : IGeometryDefinition
    {
        public AlignmentCurve(string name, HorizontalCurve horizontalCurve, VerticalCurve verticalCurve)
        {
            Name = name;
            HorizontalCurve = horizontalCurve;
            VerticalCurve = verticalCurve;
        }

        public string Name { get; private set; }

        public HorizontalCurve HorizontalCurve { get; private set; }

        public VerticalCurve VerticalCurve { get; private set; }

        public string ToText()
        {
            return "alignment \"" + Name + "\" start=" + HorizontalCurve.StartMeasure.ToString("R", CultureInfo.InvariantCulture)
                + " horizontal=" + HorizontalCurve.Segments.Count + " [" + string.Join("; ", HorizontalCurve.Segments.Select(s => s.ToText())) + "]"
                + " vertical=" + VerticalCurve.Segments.Count + " [" + string.Join("; ", VerticalCurve.Segments.Select(s => s.ToText())) + "]";
        }
    }
}
