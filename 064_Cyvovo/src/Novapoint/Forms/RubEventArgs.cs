using System;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// The binder a start page entry (rub) was clicked for.
    /// </summary>
    public class RubEventArgs : EventArgs
    {
        public RubEventArgs(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The binder file.
        /// </summary>
        public string Path { get; }
    }
}
