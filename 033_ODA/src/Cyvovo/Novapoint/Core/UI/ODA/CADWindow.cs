/*
 * Hosts a drawing canvas and its property panel side by side in a split container. The canvas gets
 * the panel as its Properties before either one loads, so whatever the canvas shows lands in this
 * panel. OpenFile passes a path straight to the canvas.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;
    using Cyvovo.Core.UI;

    public class CADWindow : DataWindow
    {
        private ODACanvas m_canvas;
        private ODAProperties m_properties;
        private SplitContainer m_splitContainer;

        /// <summary>
        /// If any step throws before flag is set, the finally block disposes the partly built
        /// window so its child controls are released.
        /// </summary>
        public CADWindow()
        {
            bool flag = false;
            try
            {
                base.SuspendLayout();
                SplitContainer container = new SplitContainer {
                    Dock = DockStyle.Fill
                };
                this.m_splitContainer = container;
                this.m_canvas = new ODACanvas(true) {
                    Dock = DockStyle.Fill
                };
                this.m_properties = new ODAProperties {
                    Dock = DockStyle.Fill
                };
                // This must happen before the canvas loads, because ODACanvas.OnLoad writes an
                // initial object into this panel.
                this.m_canvas.Properties = this.m_properties;
                this.m_splitContainer.Panel1.Controls.Add(this.m_canvas);
                this.m_splitContainer.Panel2.Controls.Add(this.m_properties);
                // Gives the canvas about four fifths of the width. For a width of 1000, 1000 -
                // 1000/5 = 800. Integer division means a width of 7 gives 7 - 1 = 6.
                this.m_splitContainer.SplitterDistance = base.Width - (base.Width / 5);
                base.Controls.Add(this.m_splitContainer);
                base.ResumeLayout(false);
                base.PerformLayout();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeManaged()
        {
            this.DisposeUnmanaged();
        }

        private void DisposeUnmanaged()
        {
        }

        public void OpenFile(string dwgFile)
        {
            this.m_canvas.OpenDWGFile(dwgFile);
        }

        [HandleProcessCorruptedStateExceptions]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
