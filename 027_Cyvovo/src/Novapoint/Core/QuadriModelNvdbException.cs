#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A failure of the Quadri model that the engine reported with a message code of its own (see NvdbMessageCodes).
    /// </summary>
    [Serializable]
    public class QuadriModelNvdbException : QuadriModelException
    {
        public QuadriModelNvdbException(uint exceptionId, uint nvdbExceptionId, int nvdbMessageCode, string message)
            : base(exceptionId, message)
        {
            NvdbExceptionID = nvdbExceptionId;
            NvdbMessageCode = nvdbMessageCode;
        }

        /// <summary>
        /// The id of the engine's failure.
        /// </summary>
        public uint NvdbExceptionID { get; }

        /// <summary>
        /// The engine's message code.
        /// </summary>
        public int NvdbMessageCode { get; }
    }
}
