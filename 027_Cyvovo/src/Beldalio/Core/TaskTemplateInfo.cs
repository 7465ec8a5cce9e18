using System;
using System.IO;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	/// <summary>
	/// Represents the datafiles and other information on how to add task information data to an ITaskCreator
	/// </summary>
	public class TaskTemplateInfo:TemplateFileInfoBase
	{
		private String m_strDefaultParentFolder;


		//constructor
		public TaskTemplateInfo(FileInfo taskFileInfo, string defaultParentFolder)
			: base(taskFileInfo)
		{
			DefaultParentFolder = defaultParentFolder;
		}
		
		//default constructor
		public TaskTemplateInfo():
			base(null)
		{
			// Both values stay null, so an applier given this info changes nothing.
			DefaultParentFolder = null;
		}

		public string DefaultParentFolder
		{
			get 
			{
				return m_strDefaultParentFolder; 
			}
			set 
			{
				m_strDefaultParentFolder = value; 
			}
		}		
	}
}
