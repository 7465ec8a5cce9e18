// Stands in for DevExpress: a column header to draw: its caption, where the caption goes, and its inner elements.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Drawing
{
    public class HeaderObjectInfoArgs : ObjectInfoArgs
    {
        public HeaderObjectInfoArgs(Rectangle bounds, string caption, Rectangle captionRect) : base(bounds)
        {
            Caption = caption;
            CaptionRect = captionRect;
            InnerElements = new List<DrawElementInfo>();
        }

        public string Caption { get; set; }

        public Rectangle CaptionRect { get; set; }

        public List<DrawElementInfo> InnerElements { get; private set; }
    }
}
