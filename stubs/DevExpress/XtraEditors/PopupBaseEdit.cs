// Stands in for DevExpress: an editor that drops down a popup to pick its value.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public abstract class PopupBaseEdit : BaseEdit, DevExpress.Utils.Win.IPopupControl
    {
        private ToolStripDropDown m_dropDown;
        private PopupCloseMode m_closeMode;

        protected PopupBaseEdit(RepositoryItemPopupBase properties) : base(properties)
        {
        }

        public new RepositoryItemPopupBase Properties
        {
            get { return (RepositoryItemPopupBase)base.Properties; }
        }

        /// <summary>The popup window while it is open or being closed (a CloseUp handler keeps its size).</summary>
        public Control PopupWindow
        {
            get { return m_dropDown ?? m_closing; }
        }

        private ToolStripDropDown m_closing;

        public bool IsPopupOpen
        {
            get { return m_dropDown != null; }
        }

        public event ClosedEventHandler Closed;

        /// <summary>Opens the popup unless QueryPopUp cancels it.</summary>
        public virtual void ShowPopup()
        {
            if (IsPopupOpen || (ReadOnly && Properties.AllowDropDownWhenReadOnly != Utils.DefaultBoolean.True)) return;
            if (!Properties.RaiseQueryPopUp(this)) return;
            var content = CreatePopupContent();
            if (content == null) return;
            m_closeMode = PopupCloseMode.Normal;
            m_dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            m_dropDown.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = new Size(Math.Max(Width, content.Width), content.Height), Margin = Padding.Empty });
            m_dropDown.Closed += (s, e) => OnPopupClosed(content);
            Properties.RaisePopup(this);
            m_dropDown.Show(this, new Point(0, Height));
        }

        /// <summary>Closes the popup, taking its value.</summary>
        public void ClosePopup()
        {
            ClosePopup(PopupCloseMode.Normal);
        }

        public void CancelPopup()
        {
            ClosePopup(PopupCloseMode.Cancel);
        }

        protected void ClosePopup(PopupCloseMode mode)
        {
            if (m_dropDown == null) return;
            m_closeMode = mode;
            m_dropDown.Close();
        }

        private void OnPopupClosed(Control content)
        {
            var dropDown = m_dropDown;
            m_dropDown = null;
            m_closing = dropDown;
            var e = Properties.RaiseCloseUp(this, PopupValue(content), m_closeMode);
            m_closing = null;
            if (e.AcceptValue) EditValue = e.Value;
            // Not disposed: Mono's message loop still asks a popup closed by a click in it for its window.
            dropDown.Items.Clear();
            Properties.RaiseClosed(this, m_closeMode);
            Closed?.Invoke(this, new ClosedEventArgs(m_closeMode));
        }

        /// <summary>The control shown in the popup.</summary>
        protected abstract Control CreatePopupContent();

        /// <summary>The value the popup gives when it closes.</summary>
        protected abstract object PopupValue(Control content);

        /// <summary>A drop-down button beside the editor's text that opens the popup.</summary>
        protected Button CreateDropButton()
        {
            var button = new Button { Text = "\u25BE", Dock = DockStyle.Right, Width = 18, FlatStyle = FlatStyle.Flat, TabStop = false };
            button.Click += (s, e) => { if (IsPopupOpen) ClosePopup(); else ShowPopup(); };
            return button;
        }
    }
}
