using System;
using System.Resources;
using System.Reflection;
using System.Text.RegularExpressions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	/// <summary>
	/// A helper class</summary>
	public class TaskNameHelper
	{
		/// <summary>
		/// Function that creates a unique name in a folder
		/// </summary>
		/// <param name="currentName">the current Name</param>
		/// <param name="parentFolder">the task folder where the shape task should reside</param>
		/// <returns>the suggested name of the task shape</returns>
		public static String CreateUniqueName(String currentName, ITaskFolder parentFolder)
		{
			if (null == currentName)
			{
				throw new System.ArgumentNullException("currentName");
			}
			if (null == parentFolder)
			{
				return currentName;
			}
			string sSuggestedName = currentName;
			if (parentFolder.ContainsSubTaskType(sSuggestedName))
			{
				// Form the base name without brackets.
				string fixedName = Regex.Replace(currentName, " *\\(\\d*?\\)", "");

				// find out if some numbering has been applied in name. 
				Match match = Regex.Match(currentName, @"(?<=\()\d+(?=\)\Z)");
				int newNumber;
				if (!int.TryParse(match.Value, out newNumber))
				{
					newNumber = 2;
				}

				// The first candidate reuses the parsed number itself, so "Road (3)" tries "Road
				// (3)" again before "Road (4)".
				do
				{
					int currentNumber = newNumber++;
					sSuggestedName = String.Format("{0} ({1})", fixedName, currentNumber);
				}
				while (parentFolder.ContainsSubTaskType(sSuggestedName));
			}
			return sSuggestedName;
		}

		public static String CreateUniqueName(QuadriTaskType taskDef)
		{
			return CreateUniqueName(taskDef.Name, taskDef.ParentFolder);
		}

		/// <summary>
		/// Function that creates a "copy of" name from the current name in the current task folder
		/// </summary>
		/// <param name="originalName">current name of the task</param>
		/// <param name="parentFolder">the task folder which the task resides</param>
		/// <returns>the suggested name of the shape task</returns>
		public static String CreateCopyOfName(String originalName, ITaskFolder parentFolder)
		{
			// Unlike CreateUniqueName, null input returns null instead of throwing.
			if (null == originalName || null == parentFolder)
			{
				return null;
			}
			System.Resources.ResourceManager resManager;
			Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			resManager = new ResourceManager("Cyvovo.Beldalio.Core.Resources.Strings", assembly);

			// For example "Profile" becomes "Profile - " followed by the localized CopyOfFilename
			// text, then gets numbered if taken.
			return CreateUniqueName(String.Format("{0} - {1}", originalName, resManager.GetString("CopyOfFilename")), parentFolder);
		}

		public static String CreateCopyOfName(QuadriTaskType taskDef)
		{
			return CreateCopyOfName(taskDef.Name, taskDef.ParentFolder);
		}

		public static bool HasUniqueName(QuadriTaskType taskDef)
		{
			if (null == taskDef)
			{
				throw new ArgumentNullException("taskType");
			}
			if (null == taskDef.ParentFolder)
			{
				return true;
			}
			return IsUniqueName(taskDef.Name, taskDef);
		}

		public static bool IsUniqueName(String newName, QuadriTaskType taskDef)
		{
			if (null == newName)
			{
				throw new ArgumentNullException("newName");
			}
			if (null == taskDef)
			{
				throw new ArgumentNullException("taskType");
			}
			if (null == taskDef.ParentFolder)
			{
				return true;
			}

			bool isUnique = true;
			// The task itself is skipped by TaskTypeID so renaming to its current name stays
			// unique.
			foreach (QuadriTaskType astParentSubType in taskDef.ParentFolder.SubTaskTypes)
			{
				if (taskDef.TaskTypeID == astParentSubType.TaskTypeID)
				{
					continue;
				}

				// When both are exactly QuadriTaskDefinition, names only clash within the same
				// type tag; other types compare names across all siblings.
				if(taskDef.GetType() == typeof(QuadriTaskDefinition) &&
					astParentSubType.GetType() == typeof(QuadriTaskDefinition))
				{
					if(((QuadriTaskDefinition)taskDef).TaskTypeTag != ((QuadriTaskDefinition)astParentSubType).TaskTypeTag)
					{
						continue;
					}
				}

				// Name comparison is ordinal and case-sensitive.
				if (newName.Equals(astParentSubType.Name))
				{
					isUnique = false;
					break;
				}
			}

			return isUnique;
		}
	}
}
