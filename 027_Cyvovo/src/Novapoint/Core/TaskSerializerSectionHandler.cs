/*
 * Reads a configuration section that names task serializer classes and registers each one's task
 * type definition with the model's task performer registry. Nothing happens unless QuadriModel is
 * configured. Each TaskSerializer element found under the section node is handled on its own: its
 * ClassID is resolved to a type, that type is instantiated, and the result is registered. A bad
 * element is logged and skipped, so the remaining entries are still processed.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Selection;
using System.Xml;
using System.Reflection;
using log4net;

namespace	Cyvovo.Novapoint.Core
{
	public class TaskSerializerSectionHandler : ConfigurationSectionHandlerBase
	{
		private const	string	TAG_TASKSERIALIZERS	= "TaskSerializers";
		const	string	TAG_TASKSERIALIZER	= "TaskSerializer";
		const	string	TAG_ATTRIBUTE_CLASSID	= "ClassID";

		public override void Read(XmlNode taskSerializersNode, string configurationContext)
		{
			if (QuadriModel.IsConfigured)
			{
				if (null != (taskSerializersNode as XmlElement))
				{
					// GetElementsByTagName searches all descendants, not only direct children, so
					// nested TaskSerializer elements are picked up too.
					foreach (XmlElement	taskSerializerElement	in (taskSerializersNode as XmlElement).GetElementsByTagName(TAG_TASKSERIALIZER))
					{
						ParseTaskSerializer(taskSerializerElement, configurationContext);
					}
				}
			}
		}

		void ParseTaskSerializer(	XmlElement	taskSerializerElement,
									string		configurationContext)
		{
			// GetAttribute returns an empty string when the attribute is absent, which the check
			// below catches.
			string	sclassID	= taskSerializerElement.GetAttribute(TAG_ATTRIBUTE_CLASSID);
			if (string.IsNullOrEmpty(sclassID))
			{
				m_Log.ErrorFormat(	"Invalid TaskSerializer element. {0} attribute missing [ConfigurationContext: {1}]\nXML:\n{2}",
									TAG_ATTRIBUTE_CLASSID,
									configurationContext,
									taskSerializerElement.OuterXml);
				return;
			}

			TaskSerializerBase	taskSerializer	= CreateTaskSerializer(sclassID);
			if (null == taskSerializer)
			{
				m_Log.ErrorFormat(	"Couldn't create task serializer [classID: {0}, ConfigurationContext: {1}]", sclassID, configurationContext);
				return;
			}

			if (RegisterTaskSerializer(taskSerializer))
			{
				m_Log.InfoFormat(	"Task Type Definition '{0}' registered ok [ConfigurationContext: {1}]",
									taskSerializer.Definition.Name,
									configurationContext
								);
			}
			else
			{
				m_Log.ErrorFormat(	"Unable to register Task Type Definition '{0}' [ConfigurationContext: {1}]",
									taskSerializer.Definition.Name,
									configurationContext
								);
			}
		}

		private TaskSerializerBase CreateTaskSerializer(string	classID)
		{
			// This does not throw on an unknown name and ignores case. A name without an assembly
			// qualifier is only looked up in the calling assembly and the core library.
			Type	type	= Type.GetType(classID, false, true);
			if (null == type)
			{
				return null;
			}
			else
			{
				// This calls the public parameterless constructor. A type that is not a
				// TaskSerializerBase gives null here, which the caller logs, while an exception
				// from the constructor propagates.
				return type.InvokeMember(null, global::System.Reflection.BindingFlags.CreateInstance, null, null, null) as TaskSerializerBase;
			}
		}

		bool RegisterTaskSerializer(TaskSerializerBase	taskSerializer)
		{
			// The model could be unconfigured here even though Read checked it, so this is tested
			// again before the registry is touched.
			if (!QuadriModel.IsConfigured)
			{
				return false;
			}
			ITaskPerformerRegistry	taskTypeRegistry	= QuadriModel.ConfigurationParams.TaskPerformerRegistry;
			if (null == taskTypeRegistry)
			{
				return false;
			}

			// Once a registry exists, registration is reported as success whatever Register does
			// with the definition.
			taskTypeRegistry.Register(taskSerializer.Definition);
			return true;
		}

		private static log4net.ILog m_Log = LogManager.GetLogger(typeof(TaskSerializerSectionHandler));
	}
}
