using System.ComponentModel;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Event data raised when the LandXML overlay asks for the cross-section at the current chainage
    /// to be added to a LandXML file. The handler sets the chainage used and cancels on failure.
    /// </summary>
    public class RequestAddProfileAtCurrentChainageEventArgs : CancelEventArgs
    {
        public RequestAddProfileAtCurrentChainageEventArgs(string fileName, string identifyingFileName)
        {
            FileName = fileName;
            IdentifyingFileName = identifyingFileName;
        }

        /// <summary>
        /// The LandXML file the profile is added to.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The name the profile is known by in the file.
        /// </summary>
        public string IdentifyingFileName { get; private set; }

        /// <summary>
        /// The chainage the profile was added at.
        /// </summary>
        public double AnchorChainage { get; set; }
    }
}
