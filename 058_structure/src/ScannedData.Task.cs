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
    }
}
