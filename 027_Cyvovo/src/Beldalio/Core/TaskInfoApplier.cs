using System;
using System.IO;
using log4net;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{

	/// <summary>
	/// Manages applying a task template file to a task instance.
	/// </summary>
	public class TaskInfoApplier : DataApplier
	{
		private static readonly ILog m_Log = LogManager.GetLogger(typeof(TaskInfoApplier));
		/// <summary>
		/// Holds the tree of the last file read, so Apply must call GetTaskFromFile before reading
		/// it; IsValid also overwrites it.
		/// </summary>
		private QuadriTaskTree m_tree = null;
		
		public TaskInfoApplier()
			: base()
		{ }
		
		/// <summary>
		/// Applies the task info data to the task creator
		/// </summary>
		/// <param name="data">TaskTemplate Info</param>
		/// <param name="receiver">task which is to receive the applied shape information</param>
		public override void Apply(object data, object receiver)
		{
			TaskTemplateInfo info = data as TaskTemplateInfo;
			if (null == info)
			{
				throw (new ArgumentException("Is not a valid TaskTemplateInfo object", "data"));
			}
			ITaskCreator creator = receiver as ITaskCreator;
			if (null == creator)
			{
				throw new ArgumentException("Is not a valid ITaskCreator", "receiver");
			}
			
			// A suggested parent folder is applied even when there is no template file.
			if (null != info.DefaultParentFolder)
			{
				creator.SuggestParentTaskFolder(info.DefaultParentFolder);
			}
			if(null != info.FileInfo)
			{
				creator.TemplateTaskDefinition = GetTaskFromFile(info.FileInfo);
				// Assigned after GetTaskFromFile so the tree matches the definition just read; if
				// the file is missing the previous tree remains.
				creator.TemplateTaskTree = m_tree;
			}		
		}


		/// <summary>
		/// Checks if the data is valid
		/// </summary>
		/// <param name="data">TaskTemplate info</param>
		/// <returns>true/false depending on result</returns>
		public override bool IsValid(object data)
		{
			TaskTemplateInfo info = data as TaskTemplateInfo;
			if (null == info)
			{
				throw new ArgumentException("Is not a valid TaskTemplateInfo object", "data");
			}
			if (null == info.FileInfo)
			{
				return false;
			}
			QuadriTaskDefinition def = GetTaskFromFile(info.FileInfo);
			if( def == null)
			{
				m_Log.DebugFormat("No task returned from file {0} [{1}]", info.FileInfo.FullName, info.FileInfo.Exists);
				return false;
			}

			// A template is valid only if a serializer exists for it and its major version equals
			// the current one; minor differences are accepted.
			GenericTaskSerializer gts = GenericTaskSerializer.TryCreateAndInitialize(def);
			if(gts != null)
			{
				if(gts.Version.Major == gts.Definition.CurrentVersion.Major)
				{
					return true;
				}

				m_Log.DebugFormat("Major template version for '{0}' changed! Template version:{1}, current:{2}", gts.Definition.Name, gts.Version, gts.Definition.CurrentVersion);
			}

			return false;
		}

		/// <summary>
		/// Gets the Shape Definition from the file
		/// </summary>
		/// <param name="info">FileInfo OBJECT</param>
		/// <returns>the first found shape task (Only one in the file allowed)</returns>
		private QuadriTaskDefinition GetTaskFromFile(FileInfo info)
		{
			if (info.Exists)
			{
				m_Log.DebugFormat("Create new task tree from file. {0}", info.FullName);
				// Every call reads the file anew and opens it read-write.
				QuadriTaskTree tree = QuadriTaskTree.CreateFromFile(info.FullName, FileAccess.ReadWrite);
				m_tree = tree;

				// Returns the first QuadriTaskDefinition directly under the root; later ones are
				// ignored.
				foreach (ITaskType taskType in tree.Root.SubTaskTypes)
				{
					QuadriTaskDefinition def = taskType as QuadriTaskDefinition;
					if (null != def)
					{
						return def;
					}
				}
			}
			return null;
		}
	}
}
