using System;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Event data raised when a view asks the main window to move to a chainage.
    /// </summary>
    public class RequestMoveToChainageEventArgs : EventArgs
    {
        public RequestMoveToChainageEventArgs(double chainage)
        {
            Chainage = chainage;
        }

        /// <summary>
        /// The chainage to move to.
        /// </summary>
        public double Chainage { get; private set; }
    }
}
