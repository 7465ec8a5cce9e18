using System;

namespace PriveLia.Controls
{
    /// <summary>
    /// Whether the reference line presenter's contents may be applied to the line.
    /// </summary>
    public class ValidationStatusEventArgs : EventArgs
    {
        public ValidationStatusEventArgs(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; private set; }
    }
}
