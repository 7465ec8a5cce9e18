using System.ComponentModel;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Event data raised when the LandXML overlay asks for the profile at a chainage to be taken out
    /// of a LandXML file. The handler cancels on failure.
    /// </summary>
    public class RequestDeleteProfileAtSpecifiedChainageEventArgs : CancelEventArgs
    {
        public RequestDeleteProfileAtSpecifiedChainageEventArgs(string fileName, double chainage)
        {
            FileName = fileName;
            Chainage = chainage;
        }

        /// <summary>
        /// The LandXML file the profile is taken out of.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The chainage of the profile.
        /// </summary>
        public double Chainage { get; private set; }
    }
}
