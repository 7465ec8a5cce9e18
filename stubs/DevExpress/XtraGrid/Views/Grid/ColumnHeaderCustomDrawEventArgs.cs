// Stands in for DevExpress: the arguments of a handler that draws a column header itself.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, GridColumn column, HeaderObjectInfoArgs info, AppearanceObject appearance)
        {
            Cache = cache;
            Column = column;
            Info = info;
            Appearance = appearance;
        }

        public GraphicsCache Cache { get; private set; }

        public GridColumn Column { get; private set; }

        public HeaderObjectInfoArgs Info { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public Rectangle Bounds
        {
            get { return Info.Bounds; }
        }

        public Graphics Graphics
        {
            get { return Cache.Graphics; }
        }

        /// <summary>True when the handler has drawn the header.</summary>
        public bool Handled { get; set; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
}
