using System;

namespace PriveLia.Controls
{
    /// <summary>
    /// A message of the reference line presenter about what it has just done.
    /// </summary>
    public class ProcessEventArgs : EventArgs
    {
        public ProcessEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
