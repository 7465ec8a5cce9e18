// Stand-in for the Syncfusion Windows Forms grid: GridSaveCellInfoEventHandler (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    public delegate void GridSaveCellInfoEventHandler(object sender, GridSaveCellInfoEventArgs e);
}
