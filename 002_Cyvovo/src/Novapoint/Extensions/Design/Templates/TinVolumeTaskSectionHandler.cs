/*
 * Registers TinVolumeTaskInfo as the object type for the TIN volume template section and registers
 * no tags. Read requires a node but takes nothing from it. It returns a fresh TinVolumeTaskInfo
 * whose properties all keep their default values.
 */
using System;
using System.Xml;

using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{

    /// <summary>
    /// The TinVolumeTaskSectionHandler class is an implementation of the ISectionHandler interface for the TIN volume task in the design task Template XML.
    /// </summary>
    public class TinVolumeTaskSectionHandler : SectionHandlerBase
    {
        #region SectionHandlerBase implementation

        protected override void RegisterSupportedTags()
        {
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(TinVolumeTaskInfo));
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            // A null node throws, even though a non-null node's content does not affect the
            // result.
            if (xNode == null)
                throw new ArgumentNullException("xNode");

            TinVolumeTaskInfo info = new TinVolumeTaskInfo();
            
            return info;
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
