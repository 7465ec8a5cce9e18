/*
 * Reads and writes the Template XML element, layering template-specific data over the shared item
 * handling in the base class: the default name, the default-template flag, a Containers list of
 * data containers and an optional Wizard with page class IDs. Writing emits each container's
 * ClassID as type name plus assembly name and lets the container's own section handler serialize
 * its data. Reading resolves that ClassID back to a type by reflection, creates the container and
 * hands its first child node to Read. Containers and wizard pages are parsed only on deep reads,
 * and each created container is also registered with ContainerManager when one is set.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Templates
{
    public class TemplateSectionHandler : TemplateItemSectionHandlerBase
    {
        //==========================================================
        // Private members
        //==========================================================

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        
        private const string TAG_TEMPLATE = "Template";
        private const string TAG_CONTAINERS = "Containers";
        private const string TAG_CONTAINER = "Container";
        private const string TAG_WIZARD = "Wizard";
        private const string TAG_PAGE = "Page";
        private const string ATTRIBUTE_DEFAULT_NAME = "DefaultName";
        private const string ATTRIBUTE_CAN_BE_DEFAULT_TEMPLATE = "CanBeDefaultTemplate";
        /// <summary>
        /// Older attribute name for the default name, consulted on read only when DefaultName is
        /// missing or empty; writing always uses DefaultName.
        /// </summary>
        private const string ATTRIBUTE_DEFAULT_NAME_OLD = "DefaultModelName";
  

        private const string ATTRIBUTE_CLASSID = "ClassID";

        protected override TemplateItemBase CreateTemplateItem(string name, string description)
        {
            // Starts with an empty default name; ParseTemplateItem fills it in from the attributes
            // afterwards.
            return new Template(name, description, string.Empty);
        }
        protected override void WriteTemplateItemAttributes(XmlWriter writer, TemplateItemBase templateItem)
        {
            Template template = templateItem as Template;

            if (template == null)
               throw new ArgumentException("Not of type Template", nameof(templateItem));

            base.WriteTemplateItemAttributes(writer,templateItem);
            writer.WriteAttributeString(ATTRIBUTE_DEFAULT_NAME, template.DefaultName);
            // The flag is written only when false. On read, a missing attribute leaves the
            // constructor default of true, and bool.ToString gives "False", which bool.TryParse
            // accepts, so the value round-trips.
            if (template.CanBeDefaultTemplate == false)
            {
                writer.WriteAttributeString(ATTRIBUTE_CAN_BE_DEFAULT_TEMPLATE, template.CanBeDefaultTemplate.ToString());
            }
        }

        protected override void WriteTemplateItemChildElements(XmlWriter writer, TemplateItemBase templateItem)
        {
            Template template = templateItem as Template;

            if (template == null)
                throw new ArgumentException("Not of type Template", nameof(templateItem));
  
            base.WriteTemplateItemChildElements(writer, templateItem);

            // A Containers element is written even when the template has none, while the Wizard
            // element is written only when there is at least one page class ID, so a wizard name
            // without pages is not saved.
            WriteContainers(writer, template);

            if (template.HasWizard)
                WriteWizard(writer, template);

   
        }

        private void WriteContainers(XmlWriter writer, Template template)
        {
            writer.WriteStartElement(TAG_CONTAINERS);
            foreach (DataContainerBase container in template.DataContainers)
            {                               
                writer.WriteStartElement(TAG_CONTAINER);
                // ClassID takes the form "Namespace.Type, AssemblyName", which Type.GetType in
                // ParseContainer resolves back to the concrete container type.
                writer.WriteAttributeString(ATTRIBUTE_CLASSID, container.GetType().FullName + ", " + container.GetType().Assembly.GetName().Name);
                // The container's own section handler writes its data as the element's content;
                // ParseContainer passes only the first child node back to Read.
                container.SectionHandler.Write(container.Data, writer);
                writer.WriteEndElement(); 
            }
            writer.WriteEndElement();
        }

        private void WriteWizard(XmlWriter writer, Template template)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            if (template == null)
                throw new ArgumentNullException(nameof(template));
     
            writer.WriteStartElement(TAG_WIZARD);
            writer.WriteAttributeString(ATTRIBUTE_NAME, template.WizardName);
            foreach (string classID in template.WizardPageClassIDs)
            {
                writer.WriteStartElement(TAG_PAGE);
                writer.WriteAttributeString(ATTRIBUTE_CLASSID, classID);
                 writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        protected override void RegisterSupportedTags()
        {
            // Bind this handler to the tag "Template"
            m_SupportedTags.Add(TAG_TEMPLATE);
        }

        protected override void RegisterSupportedObjectTypes()
        {
            m_SupportedObjectTypes.Add(typeof(Template));
        }

        /// <summary>
        /// Optional registry; when set, every container created by ParseContainer is added to it as
        /// well as to its template.
        /// </summary>
        public DataContainerManager ContainerManager { get; set; }

        protected override void ParseTemplateItem(XmlElement xmlElement, TemplateItemBase templateItem, SectionReadArgs args, ResourceAssemblyMap resourceMap)
        {
            if (templateItem == null)
                throw new ArgumentNullException(nameof(templateItem));
            if (resourceMap == null)
                throw new ArgumentNullException(nameof(resourceMap));
            if (xmlElement == null)
                throw new ArgumentNullException(nameof(xmlElement));

            Template template = templateItem as Template;

            if (template == null)
                throw new ArgumentException("Is not of type Template", nameof(templateItem));

            // The base class handles the shared attributes before the template-specific ones below
            // are applied.
            base.ParseTemplateItem(xmlElement,templateItem,args,resourceMap);

            if (bool.TryParse(xmlElement.GetAttribute(ATTRIBUTE_CAN_BE_DEFAULT_TEMPLATE), out bool canBeDefaultTemplate))
                template.CanBeDefaultTemplate = canBeDefaultTemplate;

            // A blank DefaultName falls back to the old DefaultModelName attribute; if both are
            // blank, the template keeps its current default name. The text is translated through
            // the resource map and then washed by the DefaultName setter.
            string defaultName = xmlElement.GetAttribute(ATTRIBUTE_DEFAULT_NAME);

            if (string.IsNullOrEmpty(defaultName))
                defaultName = xmlElement.GetAttribute(ATTRIBUTE_DEFAULT_NAME_OLD);

            if (!string.IsNullOrEmpty(defaultName))
                template.DefaultName = resourceMap.TranslateString(defaultName);

            TemplateReadArgs templateArgs = args as TemplateReadArgs;
            // Containers and the wizard are read only on deep reads. When args is not a
            // TemplateReadArgs, templateArgs is null, so null != Deep is true and parsing stops
            // here, just as for a shallow read.
            if (templateArgs?.ReadType != TemplateReadType.Deep)
                return;

             foreach (XmlElement item in xmlElement.ChildNodes.OfType<XmlElement>())
            {
                switch (item.LocalName)
                {
                    case TAG_CONTAINERS:
                        ParseContainers(item, template, resourceMap);
                        break;
    
                    case TAG_WIZARD:
                        ParseWizard(item, template, resourceMap);
                        break;
                }
            }        
        }

        private void ParseContainers(XmlNode xNode, Template template, ResourceAssemblyMap resourceMap)
        {
            if (xNode == null || template == null)
                return;

            if (xNode.LocalName != TAG_CONTAINERS)
                return;

            // Child nodes that are not Container elements, or that fail to produce a container,
            // yield null and are skipped.
            foreach (XmlNode node in xNode.ChildNodes)
            {
                DataContainerBase container = ParseContainer(node, resourceMap);
                if (container != null)
                    template.DataContainers.Add(container);
            }
        }

        private DataContainerBase ParseContainer(XmlNode xNode, ResourceAssemblyMap resourceMap)
        {
            if (!(xNode is XmlElement xElement) || xElement.LocalName != TAG_CONTAINER)
                return null;

            string classID = xElement.GetAttribute(ATTRIBUTE_CLASSID);

            if (string.IsNullOrEmpty(classID))
                return null;

            DataContainerBase container;
            try
            {
                // With these arguments, Type.GetType throws when the type cannot be found and
                // matches names ignoring case. The throw lands in the catch, which logs it and
                // returns null, so one bad container does not stop the rest of the read.
                Type rsType = Type.GetType(classID, true, true);

                // Only concrete DataContainerBase types are created, through a constructor taking
                // no arguments; any other type gives null and the error logged below.
                if (!typeof(DataContainerBase).IsAssignableFrom(rsType) || rsType.IsAbstract)
                    container = null;
                else
                    container = rsType.InvokeMember(null, BindingFlags.CreateInstance, null, null, null) as DataContainerBase;
            }
            catch (Exception e)
            {
                m_Log.Error("Failed making a container of type '" + classID + "'", e);
                return null;
            }
            if (container != null)
            {
                ContainerManager?.DataContainers.Add(container);

                // The container is registered before its data is read. An element with no children
                // leaves Data null, which DataContainerBase.EnsureValidData can later replace with
                // default data.
                if (!xElement.HasChildNodes)
                    return container;

                // Before reading, the container's handler receives this handler's current file
                // name and, when it implements IConfigurationSectionHandler, the same resource
                // map.
                if (container.SectionHandler != null)
                {
                    if (container.SectionHandler is IConfigurationSectionHandler handler)
                    {
                        handler.ResourceAssemblyMap = resourceMap;
                    }
                    container.SectionHandler.CurrentFilename = CurrentFilename;
                }
                // Only the first child node is passed to Read, which replaces the container's Data
                // with the result from its section handler.
                container.Read(xElement.ChildNodes[0]);
            }
            else
            {
                m_Log.Error("Couldn't make a container of type: " + classID + " ");
            }
            return container;
        }
        private void ParseWizard(XmlElement xElement, Template template, ResourceAssemblyMap resourceMap)
        {
            if (xElement == null || template == null)
                return;
            // The wizard name is taken only when the element's qualified name is Wizard, but the
            // pages below are collected either way; a blank name leaves the previous WizardName.
            if (xElement.Name == TAG_WIZARD)
            {
                string wizardName = xElement.GetAttribute(ATTRIBUTE_NAME);
                if (!string.IsNullOrWhiteSpace(wizardName))
                    template.WizardName = resourceMap.TranslateString(wizardName);
            }

             foreach (XmlElement item in xElement.ChildNodes.OfType<XmlElement>())
            {
                string localName = item.LocalName;
                if (localName == TAG_PAGE)
                    ParseWizardPage(item, template);
            }
        }
        private void ParseWizardPage(XmlElement xNode, Template template)
        {
            if (xNode == null || template == null ||  xNode.Name != TAG_PAGE)
                return;
            string attribute = xNode.GetAttribute(ATTRIBUTE_CLASSID);
            // Page class IDs are appended in document order; duplicates are kept and blank IDs are
            // skipped.
            if (!string.IsNullOrWhiteSpace(attribute))
                template.WizardPageClassIDs.Add(attribute);
        }
    }
}
