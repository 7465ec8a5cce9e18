using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace structure
{
	/// <summary>
	/// The rest of Structure: reading a tunnel file into a task of the active model, or a task's own
	/// structure, and the task model's bookkeeping of imports.
	/// </summary>
	public partial class Structure
	{
		/// <summary>
		/// Reads a tunnel file into the structure and ties it to the task (writing it without a file
		/// name then writes the task). A file written from another task leaves a number first in
		/// objarr: the registration may belong to another tunnel task. status is 1 when read. The
		/// stand-in reads the whole file whatever the mode and shows no progress.
		/// </summary>
		public unsafe bool LoadStructure(string taskGuid, string dataFile, ArrayList objarr, bool showProgress, out int status, int mode)
		{
			status = 0;
			if (!NativeMethods.CStructure_ReadXML(m_native, dataFile, ""))
				return false;
			string fileTask = NativeMethods.CStructure_GetTaskGUID(m_native);
			if (fileTask != "" && fileTask != taskGuid)
				objarr.Insert(0, 1);
			NativeMethods.CStructure_BindToTask(m_native, taskGuid);
			status = 1;
			return true;
		}

		/// <summary>
		/// Reads the task's own structure from the active model (its lines' geometry file being the
		/// task's structure file; a scanner data task's, its tunnel task's). status is 1 when read,
		/// VERSIONUPGRADE_NEEDED when the task was written by an older version.
		/// </summary>
		public unsafe bool LoadStructure(string taskGuid, ArrayList objarr, ref string message, out int status, DCMLoadProgressCallbackDelegate progress, int mode)
		{
			status = 0;
			// A scanner data task is read as its tunnel task's structure with the task's scanner
			// data on the first line.
			CyvoVo.Novapoint.DomainSupport.Structure.CScannedData* scanner = NativeMethods.CScannedData_ReadTaskFeature(taskGuid);
			string file = Module1.GetTaskStructureFile(scanner == null ? taskGuid : Module1.GetTaskParent(taskGuid));
			if (file == "" || !File.Exists(file) || !NativeMethods.CStructure_ReadXML(m_native, file, ""))
				return false;
			NativeMethods.CStructure_BindToTask(m_native, taskGuid);
			foreach (System.IntPtr line in Module1.RefLines(m_native).Values)
				new RefLine(line).SetPathToGeometryFileName(file);
			if (scanner != null && GetRefLinePtr(1) != null)
				NativeMethods.CBaseRefLine_AttachElement(GetRefLinePtr(1).GetNative(), "CScannedData", scanner);
			if (progress != null)
				progress(1, 1);
			status = Module1.TaskWrittenByOlderVersion(taskGuid) ? (int)ErrorConstants.VERSIONUPGRADE_NEEDED : 1;
			return true;
		}

		/// <summary>
		/// Reads the task's structure back from the model as stored and adds to problems, one a
		/// feature, the geology registrations with a point lacking its chainage or angle and the rock
		/// support elements lacking a chainage (as "kind: chainage"); one problem when it cannot be
		/// read back. A run on files (no task) has stored nothing in the model: nothing to read back.
		/// </summary>
		public void VerifyLoadStructure(string taskGuid, List<string> problems)
		{
			if (string.IsNullOrEmpty(taskGuid))
				return;
			using (Structure stored = new Structure())
			{
				string message = "";
				int status;
				if (!stored.LoadStructure(taskGuid, new ArrayList(), ref message, out status, null, 0))
				{
					problems.Add("The stored structure could not be read: " + Module1.GetTaskStructureFile(taskGuid));
					return;
				}
				for (int no = 1; stored.GetRefLinePtr(no) != null; no++)
				{
					RefLine line = stored.GetRefLinePtr(no);
					foreach (GeologyRegistration registration in line.GetAllGeology(false))
					{
						ArrayList points = new ArrayList();
						registration.GetGeoPoints(points);
						foreach (GeoPoint point in points)
							if (Missing(point.GetChainage()) || Missing(point.GetAngle()))
							{
								problems.Add(registration.GetType() + ": " + point.GetChainage());
								break;
							}
					}
					foreach (BaseSupportWrapper element in line.GetAllRockSupport(false))
						if (Missing(element.GetFromChainage()) || Missing(element.GetToChainage()))
							problems.Add(element.GetType().Name + ": " + element.GetFromChainage());
				}
			}
		}

		private static bool Missing(double value)
		{
			return double.IsNaN(value) || value == BaseSupportWrapper.UndefinedDoubleValue;
		}

		/// <summary>
		/// The version of the library that wrote the tunnel file read ("" when the file does not say).
		/// </summary>
		public unsafe string GetGeometryFileVersion()
		{
			return NativeMethods.CStructure_GetFileVersion(m_native);
		}

		/// <summary>
		/// Adds the errors found reading the tunnel file (ErrorCode objects) to the list.
		/// </summary>
		public unsafe void GetErrorCodes(ArrayList codes)
		{
			foreach (string[] code in NativeMethods.CStructure_GetErrorCodes(m_native))
			{
				string[] arguments = new string[code.Length - 1];
				System.Array.Copy(code, 1, arguments, 0, arguments.Length);
				codes.Add(new ErrorCode(NativeMethods.CErrorCode_New(int.Parse(code[0]), arguments), true));
			}
		}

		/// <summary>
		/// The rounds of reference line 1 reaching outside its chainages, each as "from - to".
		/// </summary>
		public unsafe List<string> ValidateOutOfRangeRounds()
		{
			RefLine line = GetRefLinePtr(1);
			return line == null ? new List<string>() : NativeMethods.CBaseRefLine_GetOutOfRangeRounds(line.GetNative());
		}

		/// <summary>
		/// The folder later imports read the files a tunnel file names from.
		/// </summary>
		public static void SetImportRepository(string folder)
		{
			Module1.SetImportFolder(folder);
		}

		/// <summary>
		/// Keeps with the task the file it was imported from.
		/// </summary>
		public static void SetImportPath(string taskGuid, string file)
		{
			Module1.SetTaskImportPath(taskGuid, file);
		}

		/// <summary>
		/// The file the task was last imported from ("" when none).
		/// </summary>
		public static string GetImportPath(string taskGuid)
		{
			return Module1.GetTaskImportPath(taskGuid);
		}

		/// <summary>
		/// Reserves the task for this user, or gives it up; false when someone else holds it.
		/// </summary>
		public static bool SetReservationStatus(string taskGuid, bool reserve)
		{
			return Module1.SetReservationStatus(taskGuid, reserve);
		}

		/// <summary>
		/// A new task of the given type under the parent task; returns its id.
		/// </summary>
		public static string CreateTask(string name, int taskType, string parentGuid)
		{
			return Module1.CreateTask(name, taskType, parentGuid);
		}

		public static long GetTaskTypeId(string taskGuid)
		{
			return Module1.GetTaskTypeId(taskGuid);
		}

		/// <summary>
		/// Gives the task's definition the named values, in place of those it had.
		/// </summary>
		public static void SetTaskDefinitionProperties(string taskGuid, List<KeyValuePair<string, string>> properties)
		{
			Module1.SetTaskDefinitionProperties(taskGuid, properties);
		}

		/// <summary>
		/// Adds the task definition's named values to the list.
		/// </summary>
		public static void GetTaskDefinitionProperties(string taskGuid, List<KeyValuePair<string, string>> properties)
		{
			Module1.GetTaskDefinitionProperties(taskGuid, properties);
		}

		/// <summary>
		/// Gives the task a file under a name (the scanner data's triangulated surface as its output file).
		/// </summary>
		public static void SetTaskAttachment(string taskGuid, string name, string file)
		{
			Module1.SetTaskAttachment(taskGuid, name, file);
		}
	}
}
