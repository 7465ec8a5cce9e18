namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;

    /// <summary>
    /// Exception thrown when the Retriever is used the wrong way.
    /// (Such as being restarted while still active.)
    /// </summary>
    public class RetrieverStateException : Exception
    {
        #region === PUBLIC RetrieverStateException ===
        /// <summary>
        /// Carries only a message and no inner exception, so the message must describe the misuse.
        /// </summary>
        public RetrieverStateException(string msg)
            : base(msg)
        { }
        #endregion
    }
}
