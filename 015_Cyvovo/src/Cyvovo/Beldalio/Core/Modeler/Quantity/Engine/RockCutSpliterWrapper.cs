/*
 * Owns a pointer to a native RockCutSpliter and frees it through Module1.DeleteRockCutSpliter on
 * disposal. Both disposal paths run the same release steps and then null the pointer, so a
 * repeated Dispose finds null and deletes nothing twice.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
    public class RockCutSpliterWrapper : IDisposable
    {        
        private int m_id;
        private unsafe RockCutSpliter* m_spliter;

        private unsafe void DestroySpliter()
        {
            if (this.m_spliter != null)
            {
                RockCutSpliter* spliter = this.m_spliter;
                if (spliter != null)
                {
                    global::Module1.DeleteRockCutSpliter(spliter, 1u);
                }
            }
            // Clearing the field keeps NativeSpliter from handing out a pointer to freed memory.
            this.m_spliter = null;
        }

        private unsafe void FinalizeSpliter()
        {
            if (this.m_spliter != null)
            {
                RockCutSpliter* spliter = this.m_spliter;
                if (spliter != null)
                {
                    global::Module1.DeleteRockCutSpliter(spliter, 1u);
                }
            }
            this.m_spliter = null;
        }
     
        /// <summary>
        /// Returns the raw pointer unchecked; after Dispose it is null.
        /// </summary>
        internal unsafe RockCutSpliter* NativeSpliter
	    {
	        get
	        {
	            RockCutSpliter* result;
	            result = this.m_spliter;
	            return result;
	        }
	    }

        
        internal unsafe int ID
        {
            get
            {
                int result;
                result = this.m_id;
                return result;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The public Dispose passes true; both branches free the pointer the same way.
            if (A_0)
            {
                DestroySpliter();
            }
            else
            {
                FinalizeSpliter();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to finalize this object, since the native memory is
            // already freed.
            GC.SuppressFinalize(this);
        }
    }
}
