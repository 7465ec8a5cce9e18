using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// The rest of Structure: making a structure, its application modes and freeing it.
	/// </summary>
	public partial class Structure
	{
		/// <summary>
		/// What the program is started to do (the native DCM_TaskCategories): work on a task of one
		/// of the model's task types (the mode is the type number: 24 design, 35 scanner data, 36
		/// geology, 37 shift log), or import a file (the import keywords, as the start options).
		/// </summary>
		public enum ApplicationModes
		{
			AUTO = 0,
			FILE_IMPORT = 4,
			BLASTS_IMPORT = 5,
			SCANNEDDATA_IMPORT = 6,
			VERSION_UPGRADE = 7,
			DESIGN_TUNNEL = 24,
			AUTOTYPESCANNERDATA = 35,
			GEOLOGIC_REGISTRATION = 36,
			SHIFTLOG_REGISTRATION = 37
		}

		/// <summary>
		/// Results of the structure's operations: 0 for success, below 1 a reason the operation
		/// stopped short (the road model could not be opened, the task needs a version upgrade).
		/// </summary>
		public enum ErrorConstants
		{
			OK = 0,
			CANNOT_OPEN_TAV = -1,
			VERSIONUPGRADE_NEEDED = -2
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

		/// <summary>
		/// Writes the task version (with a two-digit minor number) on every reference line and as the
		/// task's version in the model; true when a line was written for another version before (the
		/// structure then needs writing).
		/// </summary>
		public unsafe bool ConvertTaskVersion_DoubleDigit(string taskGuid, int major, int minor)
		{
			bool converted = false;
			foreach (IntPtr line in Module1.RefLines(m_native).Values)
				converted |= NativeMethods.CBaseRefLine_SetTaskVersion((CBaseRefLine*)line, major, minor);
			Module1.SetTaskVersion(taskGuid, major, minor);
			return converted;
		}

		public unsafe void SetName(string name)
		{
			NativeMethods.CStructure_SetName(m_native, name);
		}

		public unsafe string GetName()
		{
			return NativeMethods.CStructure_GetName(m_native);
		}

		/// <summary>
		/// Makes the input point file names of the scanner data on the structure's lines relative to
		/// the working folder where they lie in it (the debug button of the scanner data dialog).
		/// </summary>
		public unsafe void Test_RelativeFilenames()
		{
			foreach (IntPtr line in Module1.RefLines(m_native).Values)
				foreach (ScannedData data in new RefLine((CBaseRefLine*)line, false).GetAllScannedData(true))
					foreach (FileScriptPair pair in data.GetAllInputFiles())
						pair.MakeRelativeFileName();
		}

		/// <summary>
		/// Lets go of the reference lines the structure was lent (AddRefLine) without freeing them.
		/// </summary>
		public unsafe void EmptyRefLineList()
		{
			NativeMethods.CStructure_EmptyRefLineList(m_native);
		}

		/// <summary>
		/// Writes the structure to a tunnel geometry file; with no file name, to the one it was
		/// read from.
		/// </summary>
		public unsafe bool WriteXML(string fileName)
		{
			return NativeMethods.CStructure_WriteXML(m_native, fileName);
		}

		/// <summary>
		/// Writes a structure read from a task back to its task in the model (the task's files); a
		/// structure read from a file is written with WriteXML by its owner. The stand-in shows no
		/// progress.
		/// </summary>
		public bool SaveBinderAndModel(bool showProgress)
		{
			return GetTunnelTaskGUID() == "" || WriteXML(null);
		}

		/// <summary>
		/// Reads the structure from its tunnel geometry file, laid out on the given road model.
		/// Elements outside their reference line's chainage range are reported in chainageReport
		/// (as "name: from - to").
		/// </summary>
		public unsafe bool LoadStructure(string geometryFile, string roadModelFile, System.Collections.ArrayList chainageReport)
		{
			if (!NativeMethods.CStructure_ReadXML(m_native, geometryFile, roadModelFile))
				return false;
			RefLine line = GetRefLinePtr(1);
			if (line != null && line.GetToChainage() > line.GetFromChainage())
				foreach (BaseSupportWrapper element in line.GetAllRockSupport(false))
					if (element.GetFromChainage() < line.GetFromChainage() || element.GetToChainage() > line.GetToChainage())
						chainageReport.Add(element.GetType().Name + ": " + element.GetFromChainage() + " - " + element.GetToChainage());
			return true;
		}

		/// <summary>
		/// Lays reference line 1 on the road model when the structure has none; true when the
		/// structure then has line 1, false when no road model is named or its file (or its
		/// generated .GEN file) is missing. The line takes the road model's sections and chainages
		/// (RefLine.ReadRoadModel), or the placeholder road profile (RefLine.AddDummyRoadProfile)
		/// when the file holds none.
		/// </summary>
		public bool CreateRefLinesFromRoadModel(string roadModel)
		{
			if (GetRefLinePtr(1) != null)
				return true;
			if (string.IsNullOrEmpty(roadModel) || !(System.IO.File.Exists(roadModel) || System.IO.File.Exists(roadModel + ".GEN")))
				return false;
			RefLine line = new RefLine(1);
			line.SetPathToRoadGeom(roadModel);
			if (!line.ReadRoadModel(roadModel))
				line.AddDummyRoadProfile();
			AddRefLine(line, 1);
			return true;
		}

		/// <summary>
		/// The chainages, on every reference line, of the road model's sections whose road surface
		/// points (by number) differ from those of the section before.
		/// </summary>
		public unsafe List<double> GetRefLineChangedChainages()
		{
			List<double> changed = new List<double>();
			foreach (IntPtr line in Module1.RefLines(m_native).Values)
			{
				SortedDictionary<double, string> sections = new SortedDictionary<double, string>();
				foreach (IntPtr profile in NativeMethods.CBaseRefLine_GetElements((CBaseRefLine*)line, "CBaseRoadProfile"))
				{
					List<string> numbers = new List<string>();
					foreach (IntPtr point in NativeRecord.Get<List<IntPtr>>((void*)profile, "RoadSurface") ?? new List<IntPtr>())
						numbers.Add(Module1.krt((CBaseSectPoint*)point).ToString(System.Globalization.CultureInfo.InvariantCulture));
					sections[NativeRecord.Get<double>((void*)profile, "Chainage")] = string.Join(" ", numbers);
				}
				string before = null;
				foreach (KeyValuePair<double, string> section in sections)
				{
					if (before != null && section.Value != before)
						changed.Add(section.Key);
					before = section.Value;
				}
			}
			return changed;
		}

		/// <summary>
		/// Writes the structure as a tunnel geometry file of its own (the legacy project format),
		/// with the folders its documents and background images go in made beside it; the
		/// structure goes on being written where it was. False when it cannot be written.
		/// </summary>
		public unsafe bool ExportToLegacyProjectFormat(string geometryFile, string documentFolder, string backgroundFolder)
		{
			string own = NativeRecord.Get<string>(m_native, "GeometryFile");
			System.IO.Directory.CreateDirectory(documentFolder);
			System.IO.Directory.CreateDirectory(backgroundFolder);
			bool written = WriteXML(geometryFile);
			NativeRecord.Set(m_native, "GeometryFile", own ?? "");
			return written;
		}

		#region Tasks of the active model

		/// <summary>
		/// 0 when the task is in the active model, -6 when no model is active, another negative
		/// value when the task is not in it.
		/// </summary>
		public static int IsTaskInActiveModel(string taskGuid)
		{
			return Module1.IsTaskInActiveModel(taskGuid);
		}

		/// <summary>
		/// Locks the task (and what it depends on) for this program. Returns the locks taken; a
		/// list starting with "¤" when locking failed, then one "code¤task name" a failure.
		/// </summary>
		public static System.Collections.ArrayList LockAppropriateTasks(string taskGuid)
		{
			return Module1.LockTask(taskGuid);
		}

		/// <summary>
		/// Releases locks taken by LockAppropriateTasks; returns those that could not be released.
		/// </summary>
		public static System.Collections.ArrayList UnLockAppropriateTasks(System.Collections.ArrayList locks)
		{
			return Module1.UnlockTasks(locks);
		}

		/// <summary>
		/// The name of the task when it needs a newer version of the program than the given one;
		/// "" when it does not.
		/// </summary>
		public static string IsVersionUpgradeRequired(string taskGuid, int major, int minor)
		{
			return Module1.VersionUpgradeRequiredFor(taskGuid, major, minor);
		}

		public static string GetTaskName(string taskGuid)
		{
			return Module1.GetTaskName(taskGuid);
		}

		/// <summary>
		/// The task's kind, as the ApplicationModes number it is worked on in.
		/// </summary>
		public static int GetTaskCategory(string taskGuid)
		{
			return Module1.GetTaskCategory(taskGuid);
		}

		/// <summary>
		/// The most recently used tunnel project file with the files of its most recently used
		/// structure: tunnel geometry, road model, terrain model and shift log. False, with every
		/// name "", when there is no such project or it names no structure.
		/// </summary>
		public static bool GetMostRecentlyUsedFileNames(out string projectFile, out string tunnelGeometryFile, out string roadModelFile, out string terrainModelFile, out string shiftLogFile)
		{
			projectFile = tunnelGeometryFile = roadModelFile = terrainModelFile = shiftLogFile = "";
			using (ProjectFile project = ProjectFile.LoadMostRecentlyUsed())
			{
				StructurePaths paths = project == null ? null : project.GetMostRecentlyUsedStructurePaths();
				if (paths == null)
					return false;
				using (paths)
				{
					projectFile = project.GetFileName();
					tunnelGeometryFile = paths.GetTunnelGeometryPath();
					roadModelFile = paths.GetRoadModelPath();
					terrainModelFile = paths.GetTerrainModelPath();
					shiftLogFile = paths.GetShiftLogPath();
				}
			}
			return true;
		}

		/// <summary>
		/// Takes the task's features (its tunnel structure, shift log and scanner data) out of the
		/// active model, as a new import into the task starts from none; the task itself stays.
		/// </summary>
		public static void PurgeAllFeaturesOfTask(string taskGuid)
		{
			Module1.PurgeAllFeaturesOfTask(taskGuid);
		}

		/// <summary>
		/// The active model's folder, ending in a separator ("" when no model is active).
		/// </summary>
		public static string GetCurrentModelPath()
		{
			return Module1.GetCurrentModelPath();
		}

		/// <summary>
		/// Empties the temporary folder of task imports. 0 when it could not, with the folder in
		/// errorFiles.
		/// </summary>
		public static int PurgeTempDirectoryForTunnelDCM(out string errorFiles)
		{
			return Module1.PurgeTempDirectory(out errorFiles);
		}

		/// <summary>
		/// The task the structure was read from ("" for one read from a file).
		/// </summary>
		public unsafe string GetTunnelTaskGUID()
		{
			return NativeMethods.CStructure_GetTaskGUID(m_native);
		}

		/// <summary>
		/// The tasks whose shift logs log the structure (their GUIDs): the structure's own task when
		/// the model keeps a shift log beside its structure; none for a structure read from a file.
		/// </summary>
		public List<string> GetDCMDiaryGUIDs()
		{
			List<string> guids = new List<string>();
			string taskGuid = GetTunnelTaskGUID();
			if (taskGuid != "" && System.IO.File.Exists(Module1.GetTaskDiaryFile(taskGuid)))
				guids.Add(taskGuid);
			return guids;
		}

		/// <summary>
		/// The name of the (first) shift log task of the structure; "" without one.
		/// </summary>
		public string GetDCMDiaryName()
		{
			List<string> guids = GetDCMDiaryGUIDs();
			return guids.Count == 0 ? "" : GetTaskName(guids[0]);
		}

		/// <summary>
		/// The folder the files of the structure's task are kept in.
		/// </summary>
		public string GetDCMFileRepository()
		{
			return Module1.GetTaskFileFolder(GetTunnelTaskGUID());
		}

		/// <summary>
		/// The folder files are imported into tasks from.
		/// </summary>
		public static string GetImportRepository()
		{
			return Module1.GetImportFolder();
		}

		#endregion

		/// <summary>
		/// Adds a message to the structure library's process log (read with GetErrorMessages).
		/// </summary>
		public static void ProcessInfo(ProcessInfoType type, string message)
		{
			Module1.AddLogMessage((int)type, message);
		}

		/// <summary>
		/// The process log: each message with its kind (a ProcessInfoType).
		/// </summary>
		public void GetErrorMessages(System.Collections.ArrayList messages, System.Collections.ArrayList severities)
		{
			foreach (System.Collections.Generic.KeyValuePair<int, string> entry in Module1.GetLog())
			{
				messages.Add(entry.Value);
				severities.Add((ProcessInfoType)entry.Key);
			}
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
