using System;
using System.Runtime.ExceptionServices;
using Cyvovo.Novapoint.Core;


namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>
    /// Definition of the IfcExportWrapping class
    /// </summary>
    public partial class IfcExporterWrapper : IDisposable
    {
        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(QuadriTaskTree));

        // Unmanagled pointer to the C++ object
        unsafe protected IfcExporter* m_exporter;

        ///<summary>
        ///If we are not disposed correctly then make sure we do call Dispose where we are able delete our unmanaged class
        ///</summary>
        ~IfcExporterWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Deletes the unmanaged exporter object, if any
        /// </summary>
        private unsafe void ReleaseExporter()
        {
            if (m_exporter != null)
            {
                NativeModule.DeleteExporter(m_exporter, 1u);
                // Clearing the pointer keeps a repeated Dispose or a later finalizer from deleting
                // the native exporter twice.
                m_exporter = null; 
            }
        }

        private void DeleteInstance()
        {
            ReleaseExporter();
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DeleteInstance();
            }
            else
            {
                // The finalizer reaches this branch; freeing the native exporter needs no other
                // managed object, so it can run there.
                ReleaseExporter();
            }
        }

        /// <summary>
        /// The real dispose method
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Dispose has already freed the native exporter, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
