using System;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// Tells which window or view was activated or deactivated.
    /// </summary>
    public class FormChangedEventArgs : EventArgs
    {
        public FormChangedEventArgs(UiFormBase form, FormChangeType changeType)
        {
            Form = form;
            ChangeType = changeType;
        }

        public UiFormBase Form { get; }

        public FormChangeType ChangeType { get; }
    }
}
