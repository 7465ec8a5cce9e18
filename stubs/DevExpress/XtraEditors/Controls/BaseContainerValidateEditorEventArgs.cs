// Stands in for DevExpress: the arguments of a grid checking the value typed in a cell.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
            Valid = true;
        }

        public object Value { get; set; }

        public bool Valid { get; set; }

        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}
