// Stands in for DevExpress: the settings of an editor that drops down a popup.
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
        }

        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }

        public bool ShowPopupCloseButton { get; set; }

        public event EventHandler Popup;

        public event CloseUpEventHandler CloseUp;

        public event ClosedEventHandler Closed;

        public event System.ComponentModel.CancelEventHandler QueryPopUp;

        public event System.ComponentModel.CancelEventHandler BeforePopup;

        internal bool RaiseQueryPopUp(BaseEdit editor)
        {
            var e = new System.ComponentModel.CancelEventArgs();
            BeforePopup?.Invoke(editor, e);
            QueryPopUp?.Invoke(editor, e);
            return !e.Cancel;
        }

        internal void RaisePopup(BaseEdit editor)
        {
            Popup?.Invoke(editor, EventArgs.Empty);
        }

        internal CloseUpEventArgs RaiseCloseUp(BaseEdit editor, object value, PopupCloseMode mode)
        {
            var e = new CloseUpEventArgs(value, mode != PopupCloseMode.Cancel, mode);
            CloseUp?.Invoke(editor, e);
            return e;
        }

        internal void RaiseClosed(BaseEdit editor, PopupCloseMode mode)
        {
            Closed?.Invoke(editor, new ClosedEventArgs(mode));
        }
    }
}
