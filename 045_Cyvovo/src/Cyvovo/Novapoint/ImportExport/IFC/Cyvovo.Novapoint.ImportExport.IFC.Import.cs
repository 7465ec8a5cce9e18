/*
 * Wraps native IFC import options and file-info structures in disposable managed classes, and
 * declares the abstract importer that subclasses implement. The options wrapper pairs a native
 * options pointer with shape-option and global-coordinate wrappers and with managed settings: the
 * file name, the task folder, the alignment template and an alignment list. The file-info wrapper
 * builds its native structure in a 128-byte block and reads the schema version string from it.
 * Both wrappers expose their raw pointers as IntPtr for native calls and free the native memory
 * when disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using log4net;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    public class IfcImportOptionsWrapper : IDisposable
    {
        /// <summary>
        /// Native options owned by this wrapper; ReleaseNative passes it to DeleteIfcImportOptions,
        /// and a null pointer is skipped.
        /// </summary>
        unsafe protected IfcImportOptions* m_options;
        protected IfcGlobalCoordinateWrapper m_globalCoor;
        protected IfcInputShapeOptionsWrapper m_shapeOpts;
        protected List<AlignmentInfo> m_AlignmentInfoList;
        protected string m_FileName = "";
        protected string m_BaseTaskFolderName = "";
        protected string m_SelectedAlignmentTaskTemplate = "";

        private unsafe void ReleaseNative()
        {
            var v = m_options;
            if (v != null)
            {
                Module1.DeleteIfcImportOptions(v, 1u);
            }
        }

        private void ReleaseManaged() => ReleaseNative();


        /// <summary>
        /// The IntPtr only views the pointer, which this wrapper still owns, so it must not be used
        /// after Dispose.
        /// </summary>
        public unsafe IntPtr OptionsPtr => new IntPtr(m_options);

        public IfcInputShapeOptionsWrapper InputShapeOptions => m_shapeOpts;

        public IfcGlobalCoordinateWrapper GlobalCoor => m_globalCoor;

        public List<AlignmentInfo> AlignmentInfoList
        {
            get { return m_AlignmentInfoList; }
            set { m_AlignmentInfoList = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string BaseTaskFolderName
        {
            get { return m_BaseTaskFolderName; }
            set { m_BaseTaskFolderName = value; }
        }

        public string SelectedAlignmentTaskTemplate
        {
            get { return m_SelectedAlignmentTaskTemplate; }
            set { m_SelectedAlignmentTaskTemplate = value; }
        }

        /// <summary>
        /// Splits a packed integer: the year is date / 10000, the month is the hundreds of the
        /// remainder and the day is its last two digits. A month or day out of range makes the
        /// DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        protected DateTime ToDateTime(int date)
        {
            var num1 = date / 10000;
            var num2 = date - num1 * 10000;
            var result = new DateTime(num1, num2 / 100, num2 - num2 / 100 * 100);
            return result;
        }

        /// <summary>
        /// Inverse of ToDateTime: packs Year * 10000 + Month * 100 + Day into one integer.
        /// </summary>
        protected int ToNvdbDate(System.DateTime date) => (date.Day + (date.Month + date.Year * 100) * 100);

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
                ReleaseManaged();
            else
                ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class IfcFileInforWrapper : IDisposable
    {
        unsafe protected IfcFileInfor* m_info;

        public unsafe IfcFileInforWrapper()
        {
            // The flag records whether construction finished, so the catch frees the raw block
            // only when CreateIfcFileInfo threw, and then rethrows.
            var v = (IfcFileInfor*) Module1.AllocateMemory(128ul);
            var flag = false;
            IfcFileInfor* v2;
            try
            {
                if (v != null)
                {
                    v2 = Module1.CreateIfcFileInfo(v);
                    flag = true;
                }
                else
                {
                    // A failed allocation leaves m_info null, and ReleaseNative then skips the
                    // delete.
                    v2 = null;
                    flag = true;
                }
            }
            catch
            {
                if (!flag)
                {
                    Module1.delete(v, 128ul);
                }

                throw;
            }

            m_info = v2;
        }

        private unsafe void ReleaseNative()
        {
            var v = m_info;
            if (v != null)
            {
                Module1.DeleteIfcFileInfo(v, 1u);
            }
        }

        private void ReleaseManaged() => ReleaseNative();


        /// <summary>
        /// Reads the start of the native file info as a BaValue and converts it to a managed
        /// string, so it is valid only before Dispose.
        /// </summary>
        public unsafe string SchemaVer => Module1.ToStringBa((BaValue*) m_info);

        public unsafe IntPtr FileInforPtr => new IntPtr(m_info);

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
                ReleaseManaged();
            else
                ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds no native state itself, so its release steps are empty; subclasses can override
    /// Dispose(bool) to free their own resources.
    /// </summary>
    public abstract class Importer : IDisposable
    {
        /// <summary>
        /// The return value is marshalled as a one-byte boolean for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool OpenFile(string fileName, IfcImportOptionsWrapper options, IProgressItem progress);

        public abstract void Close();
        public abstract void Import(QuadriFeatureSet featureSet, ILog log, IProgressItem progress);

        private void ReleaseNative()
        {
        }

        private void ReleaseManaged() => ReleaseNative();

        public Importer()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
                ReleaseManaged();
            else
                ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
