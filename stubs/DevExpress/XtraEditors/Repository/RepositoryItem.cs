// Stands in for DevExpress: the settings and events of an editor, shared by every editor made from it (in grids, bars and forms).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem()
        {
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            Appearance = new AppearanceObject();
            AutoHeight = true;
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public bool ReadOnly { get; set; }

        public bool AutoHeight { get; set; }

        public string NullText { get; set; }

        public HorzAlignment DefaultAlignment { get; set; }

        public FormatInfo DisplayFormat { get; private set; }

        public FormatInfo EditFormat { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        public BorderStyles BorderStyle { get; set; }

        /// <summary>The editor that is using these settings now, if any.</summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        public event KeyEventHandler KeyDown;

        public event KeyPressEventHandler KeyPress;

        public event EventHandler Enter;

        public event EventHandler Leave;

        public event EventHandler Click;

        /// <summary>Makes an editor that uses these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            return new TextEdit(this);
        }

        /// <summary>The text the value is shown with.</summary>
        public virtual string GetDisplayText(object value)
        {
            if (value == null || value == DBNull.Value) return NullText ?? string.Empty;
            return DisplayFormat.GetDisplayText(value);
        }

        /// <summary>
        /// Empty in this stub, as is EndUpdate; in DevExpress the pair holds back change
        /// notifications until EndUpdate, so many settings can change with one refresh.
        /// </summary>
        public virtual void BeginUpdate()
        {
        }

        public virtual void EndUpdate()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void RaiseEditValueChanged(BaseEdit editor)
        {
            EditValueChanged?.Invoke(editor, EventArgs.Empty);
        }

        internal bool RaiseEditValueChanging(BaseEdit editor, object oldValue, object newValue)
        {
            var e = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging?.Invoke(editor, e);
            return !e.Cancel;
        }

        internal void RaiseKeyDown(BaseEdit editor, KeyEventArgs e)
        {
            KeyDown?.Invoke(editor, e);
        }

        internal void RaiseKeyPress(BaseEdit editor, KeyPressEventArgs e)
        {
            KeyPress?.Invoke(editor, e);
        }

        internal void RaiseEnter(BaseEdit editor)
        {
            Enter?.Invoke(editor, EventArgs.Empty);
        }

        internal void RaiseLeave(BaseEdit editor)
        {
            Leave?.Invoke(editor, EventArgs.Empty);
        }

        internal void RaiseClick(BaseEdit editor)
        {
            Click?.Invoke(editor, EventArgs.Empty);
        }
    }
}
