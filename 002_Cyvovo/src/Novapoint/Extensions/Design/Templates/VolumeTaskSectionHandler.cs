/*
 * Reads the InputTaskType section of a volume task template into a VolumeTaskInfo. Read accepts
 * only an element whose local name is InputTaskType and returns null for anything else, without
 * logging. ParseValumeTaskType then copies the text of a direct TaskType child, and falls back to
 * 'Road' when that child is absent.
 */
using System;
using System.Xml;

using Cyvovo.Core.Configuration;

using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    /// <summary>
    /// The VolumeTaskSectionHandler class is an implementation of the ISectionHandler interface for handling the VolumeTaskType section in the design task Template XML.
    /// </summary>
    public class VolumeTaskSectionHandler : SectionHandlerBase
    {
        #region Constants

        /// <summary>
        /// Defines the input task type section tag for volume task templates.
        /// </summary>
        public const string TAG_INPUT_TASK_TYPE = "InputTaskType";
        /// <summary>
        /// Child element read inside InputTaskType; it is not registered as a supported tag.
        /// </summary>
        public const string TAG_TASK_TYPE = "TaskType";
        #endregion

        #region SectionHandlerBase implementation

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_INPUT_TASK_TYPE);
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(VolumeTaskInfo));
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            if (xNode == null)
                throw new ArgumentNullException("xNode");

            var element = xNode as XmlElement;
            // Any other node, such as a text or comment node or a differently named element,
            // yields null rather than an exception; only a null node throws.
            if (element == null || element.LocalName != TAG_INPUT_TASK_TYPE)
                return null;

            var info = new VolumeTaskInfo();
            ParseValumeTaskType(element, info);
            
            return info;
        }
        
        protected void ParseValumeTaskType(XmlElement element, VolumeTaskInfo info)
        {
            // An empty TaskType element gives an empty string, not 'Road', because only a missing
            // element triggers the fallback.
            var taskTypeNode = element.SelectSingleNode(TAG_TASK_TYPE);
            if(taskTypeNode != null)
                info.TaskType = taskTypeNode.InnerText;
            else
                info.TaskType = "Road";
        }

        public override void Write(object obj, XmlWriter writer)
        {
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
        }
        #endregion
    }
}
