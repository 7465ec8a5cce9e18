// Stand-in for the Syncfusion Windows Forms grid: GridShowButtons (Syncfusion.Windows.Forms.Grid), written from what our callers use.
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
    public enum GridShowButtons
    {
        Show,
        ShowCurrentRow,
        ShowCurrentCell,
        Hide
    }
}
