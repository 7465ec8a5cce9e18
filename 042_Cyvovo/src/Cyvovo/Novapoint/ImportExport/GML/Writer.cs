using System;
using System.Reflection;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// Implements the GML format writer.
    /// </summary>
    public partial class Writer : Cyvovo.Core.IO.ImExFormatWriterBase, IDisposable
    {
        #region Dispose
        /// <summary>
        /// Releases resources held by the writer.
        /// </summary>
        /// <param name="disposing"> True if disposing resources, false when called from finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Free resources
        /// </summary>
        public  sealed override void Dispose()
        {
            // Cleanup my allocations
            Dispose(true);
            // Don't call any Finalizer if calling Dispose!
            System.GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// One logger per class, named after the declaring type through reflection. It is shared by
        /// every Writer instance.
        /// </summary>
        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
