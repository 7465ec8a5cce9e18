// Stand-in for the model server client library (QuadriBIMClientAPI): where the session reports the progress,
// the current step and the refused changes of a server operation.
namespace QuadriBIMClientAPI.Model
{
    public delegate void SetProgressDelegate(double progress);

    public delegate void SetMessageDelegate(string message);

    public delegate void SetValidationErrorDelegate(ValidationError validationError);

    public class ServerCallback
    {
        private static readonly ServerCallback m_Instance = new ServerCallback();

        public static ServerCallback Instance()
        {
            return m_Instance;
        }

        /// <summary>Progress of the running operation, in percent.</summary>
        public event SetProgressDelegate SetProgressEvent;

        /// <summary>The step the running operation is at.</summary>
        public event SetMessageDelegate SetMessageEvent;

        /// <summary>A change the server refused.</summary>
        public event SetValidationErrorDelegate SetValidationErrorEvent;

        internal void SetProgress(double progress)
        {
            SetProgressEvent?.Invoke(progress);
        }

        internal void SetMessage(string message)
        {
            SetMessageEvent?.Invoke(message);
        }
    }
}
