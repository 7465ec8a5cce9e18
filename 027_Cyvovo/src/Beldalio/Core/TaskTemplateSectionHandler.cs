/*
 * Converts between a Task XML element and a TaskTemplateInfo that holds a template file and a
 * default parent folder name. Read looks for optional File and Parent child elements and builds
 * the info from them, and Write emits an element of the same shape. The handler registers the Task
 * tag and the TaskTemplateInfo type so the base section handling can route both to it.
 */
using System;
using System.IO;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	/// <summary>
	/// Handles the xml information for task info
	/// </summary>
	public class TaskTemplateSectionHandler : SectionHandlerBase
	{
		private const String TAG_TASK    = "Task";
		private const String TAG_FILE    = "File";
		private const String TAG_PARENT  = "Parent";

		public TaskTemplateSectionHandler()
		{}


		public override Object Read(XmlNode xNode, SectionReadArgs args)
		{
			return Read(xNode);
		}

		/// <summary>
		/// Creates a TaskTemplateInfo from xml
		/// </summary>
		/// <param name="xNode">XmlNode</param>
		/// <returns>the object</returns>
		public override Object Read(XmlNode xNode)
		{
			if (null == xNode)
			{
				throw new ArgumentNullException("xNode");
			}
			// Any other node, such as a comment or a differently named element, falls through to
			// the ArgumentException at the end.
			if (XmlNodeType.Element == xNode.NodeType && String.Equals(xNode.LocalName, TAG_TASK))
			{
				//getting the shape file part
				String strFileName = null;
				XmlNode xFileNode = xNode.SelectSingleNode("./" + TAG_FILE);
				if (null != xFileNode)
				{
					strFileName = xFileNode.InnerText;
				}
				FileInfo info = null;
				// An absent or empty File element leaves FileInfo null. A relative name is joined
				// to CurrentFilenameFolder when that is set, e.g. folder C:\cfg and name a.task
				// give C:\cfg\a.task; with no folder, FileInfo resolves the name against the
				// current directory.
				if (!String.IsNullOrEmpty(strFileName))
				{
					String filePath;
					if (null != CurrentFilenameFolder)
					{
						filePath = CurrentFilenameFolder;
					}
					else
					{
						filePath = String.Empty;
					}
					info = new FileInfo(Path.Combine(filePath, strFileName));
				}

				//getting the parent folder element
				String strParent = null;
				XmlNode xParentNode = xNode.SelectSingleNode("./" + TAG_PARENT);
				if (null != xParentNode)
				{
					strParent = xParentNode.InnerText;
				}
				return new TaskTemplateInfo(info, strParent);
			}
			throw (new ArgumentException("Not a Task element", "xNode"));
		}
		
		public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
		{
			Write(obj, writer);
		}


		public override void Write(Object obj, XmlWriter writer)
		{
			if (null == writer)
			{
				throw new ArgumentNullException("writer");
			}
			TaskTemplateInfo info = obj as TaskTemplateInfo;
			if (null == info)
			{
				throw new ArgumentException("Is not a valid TaskTemplateInfo object", "obj");
			}
			writer.WriteStartElement(TAG_TASK);
			//writing the shape file path
			if (null != info.FileInfo)
			{
				// Only the file name is written, not its directory, so reading it back depends on
				// CurrentFilenameFolder pointing at that directory.
				writer.WriteElementString(TAG_FILE, info.FileInfo.Name);
			}
			//writing the parent folder
			if (null != info.DefaultParentFolder)
			{
				writer.WriteElementString(TAG_PARENT, info.DefaultParentFolder);
			}
			writer.WriteEndElement();
		}


		protected override void  RegisterSupportedTags()
		{
			m_SupportedTags.Add(TAG_TASK);
		}

		protected override void RegisterSupportedObjectTypes()
		{
			m_SupportedObjectTypes.Add(typeof(TaskTemplateInfo));
		}
	}
}
