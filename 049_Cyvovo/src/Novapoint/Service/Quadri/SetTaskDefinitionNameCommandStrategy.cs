/*
 * Sets up a log4net logger named after this server command strategy and implements the dispose
 * pattern, where the public Dispose runs Dispose(true) and then suppresses finalization.
 */
using log4net;
using System;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class SetTaskDefinitionNameCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        /// <summary>
        /// Created once in the constructor and named after this type; derived classes can log
        /// through it.
        /// </summary>
        protected ILog m_log;

        public SetTaskDefinitionNameCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(SetTaskDefinitionNameCommandStrategy));
        }

        #region Dispose

        private void AnotherMethod()
        {
            ThisMethodHasNoCS();
        }

        private void ThisMethodHasNoCS()
        {
            
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
        {
            // Both branches end in ThisMethodHasNoCS, either directly or through AnotherMethod,
            // and that method's body is empty, so the flag does not change the outcome.
            if (A_0)
                AnotherMethod();
            else
            {
                ThisMethodHasNoCS();
            }
        }
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Dispose
    }
}
