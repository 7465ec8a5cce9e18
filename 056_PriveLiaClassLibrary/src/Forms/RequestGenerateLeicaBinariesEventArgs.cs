using System.ComponentModel;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Event data raised when the LandXML overlay asks for the road runner binaries to be written.
    /// The handler passes back the error code and cancels when it is not OK.
    /// </summary>
    public class RequestGenerateLeicaBinariesEventArgs : CancelEventArgs
    {
        public RequestGenerateLeicaBinariesEventArgs(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// The file the binaries are written to.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The error code of the writing.
        /// </summary>
        public int ErrorCode { get; set; }
    }
}
