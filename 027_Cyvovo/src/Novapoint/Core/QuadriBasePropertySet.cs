using Cyvovo.Core;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>   Base class for derived PropertySet classes. </summary>
    public abstract partial class QuadriBasePropertySet : QuadriPooledObject
    {
        private unsafe nvdb.GenericPropertySet* m_WrappedSet;

        /// <summary>   Releases the native object.</summary>
        protected override unsafe void ReleasingNative()
        {
            // Only the pointer is cleared; it is not freed here.
            m_WrappedSet = null;
        }

        /// <summary>   Gets the log. </summary>
        /// <value> The log. </value>
        protected static ILog Log
        {
            get
            {
                return m_Log;
            }
        }

        /// <summary>   Gets the native set. </summary>
        /// <value> The native set. </value>
        private protected unsafe nvdb.GenericPropertySet* NativeSet
        {
            get
            {
                // Null after the native object has been released.
                return m_WrappedSet;
            }
        }

        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuadriBasePropertySet));
    }
}
