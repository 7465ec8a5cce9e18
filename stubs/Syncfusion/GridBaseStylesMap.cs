// Stand-in for the Syncfusion Windows Forms grid: GridBaseStylesMap (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Collections.Generic;
using System.Drawing;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The grid's named base styles.
    /// </summary>
    public class GridBaseStylesMap
    {
        private readonly Dictionary<string, GridBaseStyle> m_Styles = new Dictionary<string, GridBaseStyle>();

        public GridBaseStylesMap()
        {
            GridStyleInfo standard = new GridStyleInfo();
            standard.Interior = new BrushInfo(SystemColors.Window);
            GridStyleInfo header = new GridStyleInfo();
            header.Interior = new BrushInfo(SystemColors.Control);
            header.CellType = GridCellTypeName.Header;
            header.VerticalAlignment = GridVerticalAlignment.Middle;
            GridStyleInfo columnHeader = new GridStyleInfo();
            columnHeader.BaseStyle = "Header";
            columnHeader.HorizontalAlignment = GridHorizontalAlignment.Center;
            GridStyleInfo rowHeader = new GridStyleInfo();
            rowHeader.BaseStyle = "Header";
            AddRange(new[] { new GridBaseStyle("Standard", standard), new GridBaseStyle("Header", header),
                new GridBaseStyle("Column Header", columnHeader), new GridBaseStyle("Row Header", rowHeader) });
        }

        public GridBaseStyle this[string name]
        {
            get
            {
                GridBaseStyle style;
                return name != null && m_Styles.TryGetValue(name, out style) ? style : null;
            }
        }

        /// <summary>
        /// Adds the styles, each replacing a style of the same name.
        /// </summary>
        public void AddRange(GridBaseStyle[] styles)
        {
            foreach (GridBaseStyle style in styles)
                m_Styles[style.Name] = style;
        }

        /// <summary>
        /// Lays the named style, after the styles it is based on, over <paramref name="target"/>.
        /// </summary>
        internal void Apply(string name, GridStyleInfo target, int depth = 0)
        {
            GridBaseStyle style = this[name];
            if (style == null || depth > 8)
                return;
            if (style.StyleInfo.BaseStyle != null)
                Apply(style.StyleInfo.BaseStyle, target, depth + 1);
            target.ModifyStyle(style.StyleInfo);
        }
    }
}
