/*
 * User control that hosts a native drawing view. On load it creates a native controller against
 * the control's window handle, optionally with the active project's native pointer, and wires a
 * hidden console into it. Mouse wheel input goes to the native view controller, a middle-button
 * double-click runs ZoomExtents, F1 opens a drawing file and F2 shows or hides the console.
 * Properties must be assigned before load, because OnLoad writes into that panel.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using System;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;
    using Cyvovo.Core.Application;

    public partial class ODACanvas : UserControl
    {
        /// <summary>
        /// Set in OnLoad from Module1.aed and null until then, so every method that dereferences it
        /// depends on OnLoad having run.
        /// </summary>
        private unsafe ODAController* m_odaController;
        private bool m_inPanMode;
        private bool m_inOrbitMode;
        private bool m_setQuadriPointer;
        private Point m_lMousePoint;
        private Point m_draggingMousePoint;
        private ODAConsole m_console;
        private ODAProperties m_properties;

        /// <summary>
        /// setQuadriPointer decides whether OnLoad hands the controller the active project's native
        /// pointer or a null pointer.
        /// </summary>
        public unsafe ODACanvas(bool setQuadriPointer)
        {
            bool flag = false;
            try
            {
                this.m_odaController = null;
                this.m_inPanMode = false;
                this.m_inOrbitMode = false;
                this.m_setQuadriPointer = setQuadriPointer;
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

        /// <summary>
        /// CheckFileExists is false, so the dialog accepts the name of a file that does not exist;
        /// only an OK result reaches OpenDWGFile(string).
        /// </summary>
        private void OpenDWGFile()
        {
            OpenFileDialog dialog = new OpenFileDialog {
                CheckFileExists = false,
                DefaultExt = "dwg",
                Filter = "Dwg files|*.dwg",
                Title = "Open drawing file"
            };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.OpenDWGFile(dialog.FileName);
            }
        }

        public ODAProperties Properties
        {
            get
            {
                return this.m_properties;
            }
            set
            {
                this.m_properties = value;
            }
        }

        protected unsafe override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Cursor = Cursors.Cross;
            // The console is made non-top-level so it can sit in the canvas's own Controls, docked
            // at the bottom; it starts hidden until F2.
            this.m_console = new ODAConsole {
                TopLevel = false
            };
            base.Controls.Add(this.m_console);
            this.m_console.Dock = DockStyle.Bottom;
            this.m_console.Visible = false;
            // Stays null unless setQuadriPointer is true. In that case the active model's project
            // must be a QuadriProjectBase, or the cast throws.
            nvdb.Project* selectedProject = null;
            if (this.m_setQuadriPointer)
            {
                // These two reads throw away their results; they run only for whatever their
                // getters do before the active model is reached.
                _ = ApplicationBase.Instance;
                _ = ApplicationBase.DataManager;
                selectedProject = (nvdb.Project*) ((QuadriProjectBase) Binder.Current.ActiveModel.Project).ProjectPtr.ToPointer();
            }
            // The controller is created against this control's native window handle and the chosen
            // project pointer, and it is stored for all later calls.
            ODAController* odaController = Module1.aed((HWND__*) this.Handle.ToPointer(), selectedProject);
            this.m_odaController = odaController;
            Module1.aeu(Module1.amn(Module1.aby(odaController)));
            Module1.afm(Module1.amm(Module1.abz(this.m_odaController)), this.m_console);
            // m_properties must already be set, as CADWindow does, or this line throws. The
            // created item becomes the panel's first object, and its Type becomes the grid
            // caption.
            this.m_properties.Object = PropertyHelper.CreateItem(default);
            // Keeps the control reachable until the native calls above, which got its handle, have
            // returned.
            GC.KeepAlive(this);
        }

        protected unsafe override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // The local y holds e.Delta, so Module1.aev receives the cursor X, the cursor Y and
            // then the wheel delta.
            ODAViewController* viewController = Module1.amn(Module1.aby(this.m_odaController));
            int y = e.Delta;
            int num2 = e.Y;
            int x = e.X;
            Module1.aev(viewController, x, num2, y);
            GC.KeepAlive(this);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing any mouse button ends both pan and orbit mode.
            base.OnMouseUp(e);
            if (this.m_inPanMode)
            {
                this.m_inPanMode = false;
            }
            if (this.m_inOrbitMode)
            {
                this.m_inOrbitMode = false;
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Middle)
            {
                this.ZoomExtents();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only key-down messages (0x100, WM_KEYDOWN) are handled here; every other message
            // goes to the base.
            if (msg.Msg != 0x100)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            switch (keyData)
            {
                case Keys.F1:
                    this.OpenDWGFile();
                    break;

                case Keys.F2:
                    if (this.m_console.Visible)
                    {
                        this.m_console.Hide();
                    }
                    else
                    {
                        this.m_console.Show();
                    }
                    break;

                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
            // Returning true marks F1 and F2 as handled, so the key goes no further.
            return true;
        }

        /// <summary>
        /// Runs the same view-controller call chain as OnLoad, then Module1.abv on the controller
        /// itself. It needs OnLoad to have run, because m_odaController is null before that.
        /// </summary>
        private unsafe void ZoomExtents()
        {
            Module1.aeu(Module1.amn(Module1.aby(this.m_odaController)));
            Module1.abv(this.m_odaController);
            GC.KeepAlive(this);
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
