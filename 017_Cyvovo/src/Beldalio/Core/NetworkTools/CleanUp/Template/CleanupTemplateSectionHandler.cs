/*
 * Reads and writes the template section that lists cleanup methods by type name. Read turns each
 * CleanupMethod child of a CleanupMethods element into a new MethodExecuter instance and wraps
 * them in a CleanupTemplateMethodsInfo; Write does the reverse. Only the method types are stored,
 * not their option values.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Template
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Cyvovo.Core.Configuration;

    public class CleanupTemplateSectionHandler : SectionHandlerBase
    {
        private const string TAG_CLEANUPMETHODS = "CleanupMethods";
        private const string TAG_CLEANUPMETHOD = "CleanupMethod";
        private const string TAG_CLASSID = "ClassID";

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_CLEANUPMETHODS);
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(CleanupTemplateMethodsInfo));
        }

        public override object Read(XmlNode xNode)
        {
            if (xNode == null)
            {
                throw new ArgumentNullException("xNode");
            }
            // The element name check is ordinal and case-sensitive, so a node named cleanupMethods
            // is rejected with an ArgumentException.
            if (xNode.NodeType != XmlNodeType.Element || !string.Equals(xNode.LocalName, TAG_CLEANUPMETHODS))
            {
                throw new ArgumentException("Not a CleanUpMethods element", "xNode");
            }

            List<MethodExecuter> cleanupMethods = new List<MethodExecuter>();

            // Only direct CleanupMethod children are read, in document order.
            XmlNodeList xMethodList = xNode.SelectNodes("./" + TAG_CLEANUPMETHOD);
            
            if (xMethodList == null)
            {
                return new CleanupTemplateMethodsInfo(cleanupMethods);
            }

            foreach (object methodNodeObject in xMethodList)
            {
                XmlElement methodNode = methodNodeObject as XmlElement;
                if (methodNode != null)
                {
                    // An entry whose ClassID does not resolve to a concrete MethodExecuter type is
                    // skipped without error, so a mistyped name just drops that method.
                    Type methodType = Type.GetType(methodNode.GetAttribute(TAG_CLASSID));
                    if (methodType != null && !methodType.IsAbstract && typeof(MethodExecuter).IsAssignableFrom(methodType))
                    {
                        // The instance comes from the type's parameterless constructor; a type
                        // without one makes InvokeMember throw.
                        MethodExecuter method = methodType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as MethodExecuter;
                        if (method != null)
                        {
                            cleanupMethods.Add(method);
                        }
                    }
                }
            }

            return new CleanupTemplateMethodsInfo(cleanupMethods);
        }

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            return this.Read(xNode);
        }

        public override void Write(object obj, XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            CleanupTemplateMethodsInfo methodsInfo = obj as CleanupTemplateMethodsInfo;
            if (methodsInfo == null)
            {
                throw new ArgumentException("Is not a valid CleanupTemplateMethodsInfo object", "obj");
            }

            writer.WriteStartElement(TAG_CLEANUPMETHODS);

            foreach (MethodExecuter method in methodsInfo.Methods)
            {
                writer.WriteStartElement(TAG_CLEANUPMETHOD);
                // Type.ToString gives the namespace-qualified name without the assembly, for
                // example Ns.Foo, which is the form Read passes to Type.GetType; Type.GetType
                // resolves such a name only in the calling assembly or the core library.
                writer.WriteAttributeString(TAG_CLASSID, method.GetType().ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            this.Write(obj, writer);
        }
    }
}
