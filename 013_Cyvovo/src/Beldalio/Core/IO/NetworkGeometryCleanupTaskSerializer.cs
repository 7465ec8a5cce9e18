/*
 * Defines a network geometry cleanup task type with three settings: a method list held as text, an
 * attached methods template file, and a selection of network elements. InitializeDefinition
 * creates the three definitions, stores them in fields, and registers them with the definition
 * along with a ready-made icon resource. The accessors go through the base class helpers using
 * those fields, so they depend on InitializeDefinition having run first.
 */
using Cyvovo.Novapoint.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
namespace Cyvovo.Beldalio.Core.IO
{
    public class NetworkGeometryCleanupTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "NetworkGeometryCleanup";
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.NetworkGeometryCleanupTaskSerializer_NAME;
        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.NetworkGeometryCleanupTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Key strings for the stored properties. The template file's definition uses
        /// METHOD_LIST_TEMPLATE, while the text list uses METHOD_LIST_PROPERTY.
        /// </summary>
        private const string NETELEMENT_PROPERTY = "NETELEMENT";

        private TaskPropertyDefinition m_methodListDefinition;
        private const string METHOD_LIST_TEMPLATE_PROPERTY = "METHOD_LIST_TEMPLATE";
        private TaskPropertyDefinition m_methodsTemplateFilePropertyDefinition;
        private const string METHOD_LIST_PROPERTY = "METHOD_LIST_PROPERTY";
        private TaskPropertyDefinition m_NetElementSelectionPropDef;

        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_methodListDefinition = new TaskPropertyDefinition(METHOD_LIST_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.CLEANUP_METHOD_LIST_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.CLEANUP_METHOD_LIST_DESCRIPTION, TaskPropertyType.String);
            // Declared as TaskPropertyType.Attachment, so its value is a file attached to the task
            // rather than text. It reuses the general documentation caption and description
            // resources.
            m_methodsTemplateFilePropertyDefinition = new TaskPropertyDefinition(METHOD_LIST_TEMPLATE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.DOCUMENTATION_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.DOCUMENTATION_PROPERTY_DESCRIPTION, TaskPropertyType.Attachment);
            m_NetElementSelectionPropDef = new TaskPropertyDefinition(NETELEMENT_PROPERTY, 
                Cyvovo.Novapoint.Core.IO.Properties.Resources.REPORTEXPORT_NETELEMENTSELECTION_PROPERTY_CAPTION, 
                Cyvovo.Novapoint.Core.IO.Properties.Resources.REPORTEXPORT_NETELEMENTSELECTION_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION,
                ConfigurationResources.NetworkCleanup_16,
                new TaskPropertyDefinition[] { m_methodListDefinition, m_methodsTemplateFilePropertyDefinition, m_NetElementSelectionPropDef }
                );
        }

        public string MethodList
        {
            get
            {
                return GetStringProperty(m_methodListDefinition);
            }
            set
            {
                SetStringProperty(m_methodListDefinition, value);
            }
        }

        public QuadriSelection NetElementSelection
        {
            get 
            { 
                return GetSelection(m_NetElementSelectionPropDef);
            }
            set 
            { 
                SetSelection(m_NetElementSelectionPropDef, value);
            }
        }

        /// <summary>
        /// Read-only. The getter resolves the stored attachment to a full path with
        /// GetFullPathOfAttachment, and writing goes through ApplyMethodsTemplateFile instead of a
        /// setter.
        /// </summary>
        public string MethodsTemplateFile
        {
            get
            {
                return GetFullPathOfAttachment(m_methodsTemplateFilePropertyDefinition);
            }
        }

        /// <summary>
        /// Hands the file to ApplyAttachment under the template definition, which is the same
        /// definition MethodsTemplateFile reads back through.
        /// </summary>
        public void ApplyMethodsTemplateFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_methodsTemplateFilePropertyDefinition);
        }
    }
}
