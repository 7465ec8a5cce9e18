/*
 * Downloads the answer to a WMS request into a file on a background thread and reports progress
 * and the end to its clients through events. Start checks the state and launches Retrieve on a new
 * thread. Retrieve streams the response to Destination, raising Progress at most once per
 * ProgressInterval, then sorts failures into completion reasons. doDone lets a subclass read the
 * file first, then raises Done. Notify posts each event to the owner control's thread while the
 * control can take it, or else raises it on the worker thread.
 */
namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
    using log4net;

    /// <summary>
    /// Downloads the answer to a WMS request into a file on a worker thread, and tells its
    /// clients of the progress (Progress) and the end (Done) on the owner's thread.
    /// </summary>
    public class Retriever
    {
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region === PRIVATE fields ===
        /// <summary>
        /// Nulled by the owner's Disposed handler, so from then on events are raised on the worker
        /// thread.
        /// </summary>
        Control owner;
        Thread worker;
        /// <summary>
        /// Written by Cancel on the caller's thread and read by the worker thread, so it is
        /// volatile.
        /// </summary>
        volatile bool cancelled;
        #endregion

        #region === PUBLIC events ===
        public event RetrieverDoneEventHandler Done;
        public event RetrieverProgressEventHandler Progress;
        #endregion

        #region === PUBLIC Retriever ===
        /// <summary>
        /// The owner is null when the control (owner) is disposed: the clients are then told on
        /// the worker thread.
        /// </summary>
        public Retriever(Control owner)
        {
            this.owner = owner;
            if (owner != null)
            {
                owner.Disposed += (s, e) => this.owner = null;
            }
        }
        #endregion

        #region === PUBLIC properties ===
        public RequestBuilder Request { get; set; }

        /// <summary>
        /// The file the answer is written to.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// The least time between two Progress events.
        /// </summary>
        public TimeSpan ProgressInterval { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// The longest wait for the server's answer.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// False before the first Start and again once Retrieve has returned, so Start may be
        /// called again after that.
        /// </summary>
        public bool IsActive => worker != null && worker.IsAlive;
        #endregion

        #region === PUBLIC methods ===
        /// <summary>
        /// Starts the download of Request into Destination.
        /// </summary>
        public void Start()
        {
            // Only one download may run at a time, because the fields are shared with the worker
            // thread.
            if (IsActive)
            {
                throw new RetrieverStateException("The retriever is already active.");
            }
            if (Request == null || string.IsNullOrEmpty(Destination))
            {
                throw new RetrieverStateException("The retriever has no request or destination.");
            }
            // Reset here so that a Cancel of an earlier download does not stop this one.
            cancelled = false;
            // A background thread does not keep the process alive when the program exits.
            worker = new Thread(Retrieve) { IsBackground = true, Name = "WMS retriever" };
            worker.Start();
        }

        /// <summary>
        /// Stops a running download: its clients are not told of its end.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;
        }
        #endregion

        #region === protected methods ===
        /// <summary>
        /// Called when the retrieve is done - before notification is sent to the clients
        /// (from doDone). Use to instantiate derived classes.
        /// </summary>
        protected virtual void BeforeClientNotification(RetrieverDoneArgs rda)
        { }
        #endregion

        #region === PRIVATE methods ===
        void Retrieve()
        {
            // Reason is set below only on a version mismatch or a failure; otherwise it stays as
            // the args were created.
            var done = new RetrieverDoneArgs(this) { destinationFile = Destination };
            var uri = Request.Uri;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                // With the default 30 seconds this gives 30000 milliseconds.
                request.Timeout = (int)Timeout.TotalMilliseconds;
                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    // Credentials given in the address ("user:password@host") go as basic authorization.
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Uri.UnescapeDataString(uri.UserInfo)));
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = File.Create(Destination))
                {
                    done.contentType = response.ContentType ?? string.Empty;
                    done.contentLength = response.ContentLength;
                    var buffer = new byte[8192];
                    var lastProgress = DateTime.Now;
                    int read;
                    // Read returns 0 at the end of the stream, which ends the loop.
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Checked before each write, so a cancelled download returns without
                        // calling doDone and raises no Done.
                        if (cancelled)
                        {
                            return;
                        }
                        output.Write(buffer, 0, read);
                        // With a 1 s interval and reads every 0.3 s, Progress fires on the reads
                        // at about 1.2 s and 2.4 s, because the clock restarts at each event.
                        if (DateTime.Now - lastProgress >= ProgressInterval)
                        {
                            lastProgress = DateTime.Now;
                            var progress = new RetrieverProgressArgs(this) { contentType = done.contentType, contentLength = done.contentLength };
                            Notify(() => Progress?.Invoke(this, progress));
                        }
                    }
                }
                // Checked only after the using block has closed the file, so the XML reader can
                // open it.
                if (IsOtherVersion(Destination))
                {
                    done.reason = RetrieverDoneArgs.CompletionReason.IncorrectVersion;
                }
            }
            catch (WebException ex)
            {
                var status = (ex.Response as HttpWebResponse)?.StatusCode;
                // A timeout wins over the HTTP status; a 401 response asks for credentials; every
                // other web failure is a plain Error.
                done.reason = ex.Status == WebExceptionStatus.Timeout ? RetrieverDoneArgs.CompletionReason.TimedOut
                    : status == HttpStatusCode.Unauthorized ? RetrieverDoneArgs.CompletionReason.AuthenticationRequired
                    : RetrieverDoneArgs.CompletionReason.Error;
                done.Message = ex.Message;
            }
            catch (Exception ex)
            {
                // Only failures outside WebException are logged.
                m_Log.Error("Unable to retrieve " + uri, ex);
                done.reason = RetrieverDoneArgs.CompletionReason.Error;
                done.Message = ex.Message;
            }
            doDone(done);
        }

        void doDone(RetrieverDoneArgs done)
        {
            // Checked again because Cancel may arrive after the read loop has finished.
            if (cancelled)
            {
                return;
            }
            if (done.Reason == RetrieverDoneArgs.CompletionReason.Completed)
            {
                try
                {
                    // Only a completed download is handed to the subclass, and any exception it
                    // throws turns the result into an Error.
                    BeforeClientNotification(done);
                }
                catch (Exception ex)
                {
                    m_Log.Error("Unable to read " + done.DestinationFile, ex);
                    done.reason = RetrieverDoneArgs.CompletionReason.Error;
                    done.Message = ex.Message;
                }
            }
            Notify(() => Done?.Invoke(this, done));
        }

        /// <summary>
        /// An XML answer whose root names another version than the one requested.
        /// </summary>
        bool IsOtherVersion(string file)
        {
            // Takes the first VERSION parameter of the request; RequestBuilder sets 1.1.1 unless
            // SetParam replaces it.
            string requested = Request.Uri.Query.TrimStart('?').Split('&')
                .Select(p => p.Split('=')).Where(p => p.Length == 2 && p[0].Equals("VERSION", StringComparison.OrdinalIgnoreCase))
                .Select(p => Uri.UnescapeDataString(p[1])).FirstOrDefault();
            if (requested == null)
            {
                return false;
            }
            try
            {
                // No DTD is processed or fetched while the root is read.
                using (var reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    reader.MoveToContent();
                    string version = reader.GetAttribute("version");
                    // If the request asks for 1.1.1 and the root says version="1.3.0", this
                    // returns true; a root with no version attribute returns false.
                    return version != null && version != requested;
                }
            }
            catch (XmlException)
            {
                // An answer that is not XML, such as an image, is never reported as another
                // version.
                return false;
            }
        }

        void Notify(Action action)
        {
            // Copied to a local because the Disposed handler may null the field between these
            // checks.
            var control = owner;
            if (control != null && control.IsHandleCreated && !control.IsDisposed)
            {
                // BeginInvoke queues the action on the control's thread and returns without
                // waiting.
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
        #endregion
    }
}
