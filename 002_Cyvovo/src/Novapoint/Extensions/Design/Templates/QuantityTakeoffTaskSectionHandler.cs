/*
 * Reads and writes the InputTaskType section of a template XML as a QuantityTakeoffTaskDefinitions
 * object. Read accepts only an element named InputTaskType; for anything else it logs an error and
 * returns null. Otherwise it copies the text of an optional TaskType child. Write produces the
 * same element shape and emits TaskType only when it is set, so a written object reads back with
 * the same TaskType.
 */
using System;
using System.Xml;

using log4net;

using Cyvovo.Core.Configuration;

using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    /// <summary>
    /// The QuantityTakeoffTaskSectionHandler class is an implementation of the ISectionHandler interface for handling the QuantityTakeoffTaskType section in the design task Template XML.
    /// </summary>
    public class QuantityTakeoffTaskSectionHandler : SectionHandlerBase
    {
        #region Private member

        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuantityTakeoffTaskSectionHandler));

        #endregion

        #region Constants

        /// <summary>
        /// Defines the input task type section tag for quantity takeoff task templates.
        /// </summary>
        public const string TAG_INPUT_TASK_TYPE = "InputTaskType";
        /// <summary>
        /// Child element holding the task type text; it is read and written inside InputTaskType
        /// but is not registered as a supported tag.
        /// </summary>
        public const string TAG_TASK_TYPE = "TaskType";
        #endregion

        #region SectionHandlerBase implementation

        protected override void RegisterSupportedTags()
        {
            // Only the outer InputTaskType tag is registered; TaskType is handled within it.
            m_SupportedTags.Add(TAG_INPUT_TASK_TYPE);
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(QuantityTakeoffTaskDefinitions));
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
            // LocalName is compared, so a namespace prefix on the element still matches.
            if (element == null || element.LocalName != TAG_INPUT_TASK_TYPE)
            {
                m_Log.ErrorFormat("XML node is not a {0} element. Template file: {1}", TAG_INPUT_TASK_TYPE, CurrentFilename);
                return null;
            }

            var info = new QuantityTakeoffTaskDefinitions();
            ParseQuantityTakeoffTaskType(element, info);
            
            return info;
        }
        
        protected void ParseQuantityTakeoffTaskType(XmlElement element, QuantityTakeoffTaskDefinitions info)
        {
            // A bare name makes SelectSingleNode find only a direct child named TaskType; if there
            // is none, TaskType is left as the new object had it.
            var taskTypeNode = element.SelectSingleNode(TAG_TASK_TYPE);
            if(taskTypeNode != null)
            {
                info.TaskType = taskTypeNode.InnerText;
            }
        }
        
        public override void Write(object obj, XmlWriter writer)
        {
            Write(obj, writer, null);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (writer == null)
                throw new ArgumentNullException("writer");

            QuantityTakeoffTaskDefinitions inputTaskDefinition = obj as QuantityTakeoffTaskDefinitions;

            // A non-null object of any other type is rejected here instead of being written.
            if (inputTaskDefinition == null)
                throw new ArgumentException("Is not a QuantityTakeoffTaskDefinitions object", "obj");

            writer.WriteStartElement(TAG_INPUT_TASK_TYPE);

            // A null TaskType yields an empty InputTaskType element, which Read turns back into an
            // object with TaskType unset.
            if (inputTaskDefinition.TaskType != null)
            {
                writer.WriteStartElement(TAG_TASK_TYPE);
                writer.WriteValue(inputTaskDefinition.TaskType);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion
    }
}
