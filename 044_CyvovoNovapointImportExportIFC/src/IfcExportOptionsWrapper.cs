using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using Cyvovo.Novapoint.ImportExport.IFC;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>
    /// Managed wrapper around the unmanaged IfcExportOptions class
    /// </summary>
    public partial class IfcExportOptionsWrapper : IDisposable
    {
        // Pointer to the unmanaged C++ class
        unsafe protected IfcExportOptions* m_options;

        ///<summary>
        ///If we are not disposed correctly then make sure we do call Dispose where we are able delete our unmanaged class
        ///</summary>
        ~IfcExportOptionsWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Deletes the unmanaged options object, if any
        /// </summary>
        private unsafe void ReleaseOptions()
        {
            if (m_options != null)
            {
                // Clearing the pointer right after the native delete means release runs at most
                // once per object, so a second Dispose or a later finalizer call does nothing.
                NativeModule.DeleteOptions(m_options, 1u);
                m_options = null;
            }
        }

        private void DeleteInstance()
        {
            ReleaseOptions();
        }

        /** <summary> 
        * Get a pointer the from Dotnet class to the unmanaged IfcExportOptions class
        * </summary>
        */
        unsafe public IntPtr OptionsPtr
        {
            get
            {
                // Yields IntPtr.Zero once the options have been released.
                IntPtr p = new System.IntPtr(m_options);
                return p;
            }
        }

        /** <summary> 
        * Get a string representing the project name from the IFC model
        * </summary>
        */
        unsafe public string ProjectName
        {
            get
            {
                return NativeModule.GetProjectName(m_options);
            }
            set
            {
                NativeModule.SetText(m_options, "ProjectName", value);
            }
        }

        /// <summary>
        /// List of placement types of the reference plans
        /// </summary>
        public enum InsertPositionType : int
        {
            /// <summary>
            /// Members count up from 0, so UseRefLocation is 6; inserting or reordering members
            /// shifts the numbers.
            /// </summary>
            Offset = 0,
            LowLeft,
            LowRight,
            UpRight,
            UpLeft,
            Center,
            UseRefLocation,
            /// <summary>
            /// The insertion point the user gives (InsX, InsY, InsZ): the writer's reset sets it with a zero point.
            /// </summary>
            ipt_userdefine
        }

        /// <summary>
        /// Standard dispose method
        /// </summary>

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
                ReleaseOptions();
            }
        }

        /// <summary>
        /// The real dispose method
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // After the native object is freed the finalizer has nothing left to do, so it is
            // skipped.
            GC.SuppressFinalize(this);
        }

        #endregion
    }


}
