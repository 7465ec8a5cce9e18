namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;

    /// <summary>
    /// Delegate for RetrieverArgs.
    /// </summary>
    public delegate void RetrieverArgsHandler(Object sender, RetrieverArgs rda);

    /// <summary>
    /// This is the base class for Retriever event arguments.
    /// </summary>
    public abstract class RetrieverArgs : EventArgs
    {
        #region === PROTECTED fields ===
        protected Retriever retriever;
        protected string message;
        #endregion

        #region === PRIVATE ===
        /// <summary>
        /// Blocks parameterless construction, so every derived args class must chain to the
        /// constructor that takes a retriever.
        /// </summary>
        private RetrieverArgs() { }
        #endregion

        #region === PUBLIC RetrieverArgs ===
        public RetrieverArgs(Retriever retriever)
        {
            this.retriever = retriever;
            // Message starts empty rather than null, so handlers can read it without a null check.
            this.message = string.Empty;
        }
        #endregion

        #region === PUBLIC properties ===
        public Retriever Retriever
        {
            get { return retriever; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        #endregion
    }

    /// <summary>
    /// Delegate for RetrieverUserArgs.
    /// </summary>
    public delegate void RetrieverUserArgsHandler(Object sender, RetrieverUserArgs rda);

    /// <summary>
    /// This is the based class for Retriever eventargs that are generated for
    /// clients (see RetrieverProgressArgs and RetrieverDoneArgs).
    /// </summary>
    public class RetrieverUserArgs : RetrieverArgs
    {
        #region === PROTECTED fields ===
        // Best is that original wcon server provide content type and length.
        protected internal string contentType;
        /// <summary>
        /// These are protected internal, so code in this assembly and derived classes can fill in
        /// content type and length while clients only read them.
        /// </summary>
        protected internal long contentLength;
        #endregion

        #region === PUBLIC RetrieverUserArgs ===
        public RetrieverUserArgs(Retriever retriever)
        : base(retriever)
        {
            // These defaults hold until they are set: a length of zero and an empty content type.
            this.contentLength = 0;
            this.contentType = string.Empty;
        }
        #endregion

        #region === PUBLIC properties ===
        public string ContentType
        {
            get { return contentType; }
        }

        public long ContentLength
        {
            get { return contentLength; }
        }
        #endregion
    }

    /// <summary>
    /// Delegate for RetrieverProgressArgs.
    /// </summary>
    public delegate void RetrieverProgressArgsHandler(Object sender, RetrieverProgressArgs rda);

    /// <summary>
    /// RetrieverProgressArgs are generated when content is received. They may
    /// be routed to clients that don't have a user interface.
    /// </summary>
    public class RetrieverProgressArgs : RetrieverUserArgs
    {
        #region === PRIVATE fields ===
        double progressFraction;
        #endregion

        #region === PUBLIC RetrieverProgressArgs ===
        public RetrieverProgressArgs(Retriever retriever)
            : base(retriever)
        {
            this.progressFraction = 0.0;
        }
        #endregion

        #region === PUBLIC properties ===
        public double ProgressFraction
        {
            get { return progressFraction; }
        }
        #endregion
    }

    /// <summary>
    /// Delegate for RetrieverDoneArgs.
    /// </summary>
    public delegate void RetrieverDoneHandler(Object sender, RetrieverDoneArgs rda);

    /// <summary>
    /// RetrieverDoneArgs are generated when content is fully received,
    /// when an error occurs, when timedout, etc..
    /// They are routing to client that use updates by way of the Progress event (not End).
    /// </summary>
    public class RetrieverDoneArgs : RetrieverUserArgs
    {
        #region === internal properties
        /// <summary>
        /// Reason, file and object are internal, so only this assembly sets them, and clients see
        /// read-only properties.
        /// </summary>
        internal CompletionReason reason;
        internal string destinationFile;
        /// <summary>
        /// For a CapabilitiesRetriever this holds the Server built from DestinationFile.
        /// destinationFile has no default and stays null until set.
        /// </summary>
        internal Object destinationObject;
        #endregion

        #region === PUBLIC enums ===
        /// <summary>
        /// Completed is 0, the enum's default value.
        /// </summary>
        public enum CompletionReason
        {
            Completed = 0,
            TimedOut,
            Error,
            AuthenticationRequired,
            IncorrectVersion,
            // Files of other versions name some values by other names: those stand for the same value.
            DownloadOk = Completed
        }
        #endregion

        #region === PUBLIC RetrieverDoneArgs ===
        public RetrieverDoneArgs(Retriever retriever)
            : base(retriever)
        {
            // Completed is the starting value, so an args whose reason is never changed reports
            // success.
            this.reason = CompletionReason.Completed;
        }
        #endregion

        #region === PUBLIC properties ===
        public CompletionReason Reason
        {
            get { return reason; }
        }
        public string DestinationFile
        {
            get { return destinationFile; }
        }

        public object DestinationObject
        {
            get { return destinationObject; }
        }

        #endregion
    }
}
