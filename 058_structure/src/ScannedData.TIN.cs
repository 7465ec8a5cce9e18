using System.Collections.Generic;
using System.Collections.ObjectModel;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class ScannedData
    {
        /// <summary>
        /// New scanner data of its own, with no input files, points or surface.
        /// </summary>
        public unsafe ScannedData() : this(NativeMethods.CScannedData_New())
        {
            m_bdeleteUnmanaged = true;
        }

        /// <summary>
        /// Frees the native scanner data once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeMethods.CScannedData_Delete(m_native);
            m_native = null;
            m_disposed = true;
        }

        /// <summary>
        /// The input file pair at the index, kept by the scanner data; null outside the list.
        /// </summary>
        private unsafe FileScriptPair GetInputFile(int index)
        {
            CBaseFileScriptPair* pair = NativeMethods.BFL_GetInputFile(NativeMethods.CBaseScannedData_GetFileList((CBaseScannedData*)m_native), index);
            return pair == null ? null : new FileScriptPair(pair);
        }

        /// <summary>
        /// The file the triangulated surface is saved to and read from.
        /// </summary>
        public unsafe string ResultFileName
        {
            get { return NativeMethods.CScannedData_GetResultFileName(m_native); }
            set { NativeMethods.CScannedData_SetResultFileName(m_native, value); }
        }

        public unsafe string ScannerName
        {
            get { return NativeMethods.CScannedData_GetScannerName(m_native); }
            set { NativeMethods.CScannedData_SetScannerName(m_native, value); }
        }

        /// <summary>
        /// Gives the scanner data its points: 0 when taken, -10 when too few to make a surface of.
        /// </summary>
        public unsafe int SetScannedPoints(List<CVector3d> points)
        {
            double[] xyz = new double[points.Count * 3];
            for (int i = 0; i < points.Count; i++)
            {
                xyz[3 * i] = points[i].X;
                xyz[3 * i + 1] = points[i].Y;
                xyz[3 * i + 2] = points[i].Z;
            }
            return NativeMethods.CScannedData_SetScannedPoints(m_native, xyz);
        }

        /// <summary>
        /// Writes the points and the surface to the file; false when it cannot be written.
        /// </summary>
        public unsafe bool SaveTIN(string fileName)
        {
            return NativeMethods.CScannedData_SaveTIN(m_native, fileName);
        }

        /// <summary>
        /// Reads the points and the surface from a file SaveTIN wrote; false when it cannot.
        /// </summary>
        public unsafe bool LoadTIN(string fileName)
        {
            return NativeMethods.CScannedData_LoadTIN(m_native, fileName);
        }
    }
}
