/*
 * Event arguments derived from EventArgs, holding only a private boolean field.
 */
using System;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace PriveLiaClassLibrary.Forms
{
    public class RoadBaseExitingEventArgs : EventArgs
    {
        private bool m_Cancel;

        public RoadBaseExitingEventArgs()
        {
        }
    }

}
