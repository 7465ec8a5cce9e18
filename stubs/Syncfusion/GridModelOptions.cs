// Stand-in for the Syncfusion Windows Forms grid: GridModelOptions (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// How the current cell moves past the end of a row.
    /// </summary>
    public class GridModelOptions
    {
        public bool WrapCell { get; set; }

        public GridWrapCellBehavior WrapCellBehavior { get; set; }
    }
}
