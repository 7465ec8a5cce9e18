// Stand-in for the Syncfusion Windows Forms grid: GridMaskEditInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.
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
    /// The input mask of a masked text cell.
    /// </summary>
    public class GridMaskEditInfo
    {
        public string Mask { get; set; }

        public bool AllowPrompt { get; set; }

        public char PromptCharacter { get; set; } = '_';

        public char PaddingCharacter { get; set; } = ' ';
    }
}
