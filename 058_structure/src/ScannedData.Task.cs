using System;
using System.Collections;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    /// <summary>
    /// The rest of ScannedData: its chainages and its task in the model.
    /// </summary>
    public partial class ScannedData
    {
        public unsafe double FromChainage
        {
            get { return NativeMethods.CScannedData_GetFromChainage(m_native); }
            set { NativeMethods.CScannedData_SetFromChainage(m_native, value); }
        }

        public unsafe double ToChainage
        {
            get { return NativeMethods.CScannedData_GetToChainage(m_native); }
            set { NativeMethods.CScannedData_SetToChainage(m_native, value); }
        }

        /// <summary>
        /// The task of the model the scanner data is the feature of ("" before it is).
        /// </summary>
        public unsafe string TaskGuid
        {
            get { return NativeMethods.CScannedData_GetTaskGuid(m_native); }
            set { NativeMethods.CScannedData_SetTaskGuid(m_native, value); }
        }

        /// <summary>
        /// The line the scanner data was read from (GetAllScannedData); null before.
        /// </summary>
        internal RefLine m_refLine;

        /// <summary>
        /// Whether the scanned points still lie on the line they were read from: the scanner's name
        /// with 1 when the chainages of its points lie within the line's chainage range (or it has
        /// no points or no line), 0 when they reach past it, -1 when none lies on it.
        /// </summary>
        public Tuple<string, int> CheckRefLineIntegrity()
        {
            double from = FindFromChainageOfPoints(), to = FindToChainageOfPoints();
            int state = 1;
            if (m_refLine != null && to > from)
            {
                double lineFrom = m_refLine.GetFromChainage(), lineTo = m_refLine.GetToChainage();
                if (to < lineFrom || from > lineTo)
                    state = -1;
                else if (from < lineFrom || to > lineTo)
                    state = 0;
            }
            return Tuple.Create(ScannerName, state);
        }

        /// <summary>
        /// Adds to the list the input file pairs whose point file has the given state.
        /// </summary>
        public void GetFileScriptPairsWithStatus(FileScriptPair.FileVerified status, ArrayList pairs)
        {
            foreach (FileScriptPair pair in GetAllInputFiles())
                if (pair.VerificationStatus == status)
                    pairs.Add(pair);
        }

        /// <summary>
        /// Makes the scanner data the feature of the task; false when there is no such task.
        /// </summary>
        public unsafe bool MakeTaskFeature(string taskGuid)
        {
            return NativeMethods.CScannedData_MakeTaskFeature(m_native, taskGuid);
        }

        /// <summary>
        /// The number of the reference line the scanner data is on.
        /// </summary>
        public unsafe int RefLineNo
        {
            get { return NativeRecord.Get<int>(m_native, "RefLineNo"); }
            set { NativeRecord.Set(m_native, "RefLineNo", value); }
        }

        /// <summary>
        /// The description of the element in the tunnel tree ("" when none was given).
        /// </summary>
        public unsafe string ElementDescription
        {
            get { return NativeRecord.Get<string>(m_native, "ElementDescription") ?? ""; }
            set { NativeRecord.Set(m_native, "ElementDescription", value ?? ""); }
        }

        /// <summary>
        /// A copy of the scanner data (with its input files, points and surface), owned by the new wrapper.
        /// </summary>
        public unsafe ScannedData CloneElement()
        {
            ScannedData clone = new ScannedData(NativeMethods.CScannedData_Clone(m_native));
            clone.FreeUnmanagedResources();
            return clone;
        }

        /// <summary>
        /// Writes the input point files with the format script each is read by, one tab-separated
        /// pair a line.
        /// </summary>
        public void SaveInputData(string fileName)
        {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileName))
                foreach (FileScriptPair pair in GetAllInputFiles())
                    writer.WriteLine(pair.FileName + "\t" + pair.ScriptName);
        }
    }
}
