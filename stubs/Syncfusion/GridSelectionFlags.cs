// Stand-in for the Syncfusion Windows Forms grid: GridSelectionFlags (Syncfusion.Windows.Forms.Grid), written from what our callers use.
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
    [Flags]
    public enum GridSelectionFlags
    {
        None = 0,
        Row = 1,
        Column = 2,
        Table = 4,
        Cell = 8,
        Multiple = 16,
        Shift = 32,
        Keyboard = 64,
        AlphaBlend = 128,
        Any = Row | Column | Table | Cell,
        Default = Any | Multiple | Shift | Keyboard | AlphaBlend
    }
}
