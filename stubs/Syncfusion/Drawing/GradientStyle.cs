// Stand-in for the Syncfusion Windows Forms grid: GradientStyle (Syncfusion.Drawing), written from what our callers use.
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

namespace Syncfusion.Drawing
{
    /// <summary>
    /// The direction of a gradient fill.
    /// </summary>
    public enum GradientStyle
    {
        None,
        Horizontal,
        Vertical
    }
}
