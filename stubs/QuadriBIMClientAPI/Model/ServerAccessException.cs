// Stand-in for the model server client library (QuadriBIMClientAPI): a request the server refused or
// could not be reached for.
using System;
using System.Runtime.Serialization;

namespace QuadriBIMClientAPI.Model
{
    /// <summary>Serializable: the "Quadri API 2.0" program hands it to the viewer through a file.</summary>
    [Serializable]
    public class ServerAccessException : Exception
    {
        public ServerAccessException(NvdbExceptionType type, string message, Exception innerException = null)
            : base(message, innerException)
        {
            nvdbExceptionType = type;
        }

        protected ServerAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            nvdbExceptionType = (NvdbExceptionType)info.GetInt32("nvdbExceptionType");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("nvdbExceptionType", (int)nvdbExceptionType);
        }

        public NvdbExceptionType nvdbExceptionType { get; private set; }

        /// <summary>The log the server wrote of a refused share's invalid values; null when it wrote none.</summary>
        public string logfileName { get; set; }

        /// <summary>How the program is to treat the error: expected refusals need no message.</summary>
        public ExceptionHandling exceptionHandling
        {
            get { return nvdbExceptionType == NvdbExceptionType.Expected ? ExceptionHandling.Expected : ExceptionHandling.Error; }
        }
    }
}
