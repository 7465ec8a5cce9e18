using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// The rest of Structure: making a structure, its application modes and freeing it.
	/// </summary>
	public partial class Structure
	{
		/// <summary>
		/// The kinds of task the program is started on (the native DCM_TaskCategories).
		/// </summary>
		public enum ApplicationModes
		{
			AUTO,
			DESIGN_TUNNEL,
			GEOLOGIC_REGISTRATION,
			AUTOTYPESCANNERDATA,
			SHIFTLOG_REGISTRATION,
			FILE_IMPORT,
			BLASTS_IMPORT,
			SCANNEDDATA_IMPORT,
			VERSION_UPGRADE
		}

		/// <summary>
		/// A new, empty structure that this wrapper owns.
		/// </summary>
		public unsafe Structure()
		{
			m_native = NativeMethods.CStructure_New();
			m_DataManager = new DataManager(NativeMethods.CStructure_GetDataManager(m_native));
		}

		/// <summary>
		/// A new, empty structure for the given application mode, which it also sets.
		/// </summary>
		public Structure(int iAppMode) : this()
		{
			SetApplicationMode(iAppMode);
		}

		/// <summary>
		/// The structure's reference line with the given number (owned by the structure), or null.
		/// </summary>
		public unsafe RefLine GetRefLinePtr(int refLineNo)
		{
			CBaseRefLine* line = (CBaseRefLine*)Module1.lvf(m_native, refLineNo);
			return line == null ? null : new RefLine(line, false);
		}

		private unsafe void WDispose(bool disposing)
		{
			if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
				NativeMethods.CStructure_Delete(m_native);
			m_native = null;
			m_disposed = true;
		}
	}
}
