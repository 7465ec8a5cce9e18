// Stands in for Divelements SandRibbon: the data of a help request (F1) on a shown tooltip.
using System;

namespace Divelements.SandRibbon
{
    public delegate void ToolTipHelpRequestEventHandler(object sender, ToolTipHelpRequestEventArgs e);

    /// <summary>The tooltip that was shown when help was asked for.</summary>
    public class ToolTipHelpRequestEventArgs : EventArgs
    {
        public ToolTipHelpRequestEventArgs(SuperToolTip toolTip)
        {
            ToolTip = toolTip;
        }

        public SuperToolTip ToolTip { get; }
    }
}
