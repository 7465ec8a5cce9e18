/*
 * Defines the group task type, which holds a selection and a documentation attachment.
 * InitializeDefinition renders a 16 by 16 icon from an SVG resource, creates both definitions, and
 * returns a definition tagged "Group" with the selection listed first. The documentation file can
 * only be set through ApplyDocumentationFile and only read as a resolved full path.
 */
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GroupTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "Group";
        
        private const string DOCUMENTATION_PROPERTY = "DOCUMENTATION";
        
        private readonly string NAME = Resources.GroupTaskSerializer_NAME;
        
        private readonly string DESCRIPTION = Resources.GroupTaskSerializer_DESCRIPTION;

        private TaskPropertyDefinition m_DocumentationPropertyDefinition;

        private TaskPropertyDefinition m_SelectionPropertyDefinition;

        private const string SELECTION_PROPERTY = "SELECTION";

        /// <summary>
        /// Attaches the file at the given full path to the documentation property through
        /// ApplyAttachment. It relies on InitializeDefinition having assigned the documentation
        /// definition, which is null before then.
        /// </summary>
        public void ApplyDocumentationFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_DocumentationPropertyDefinition);
        }

        protected override TaskTypeDefinition InitializeDefinition()
        {
            Image icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ExplorerUncategorizedObjects_svg", ConfigurationResources.ExplorerUncategorizedObjects_svg, 16, 16);
            
            m_SelectionPropertyDefinition = new TaskPropertyDefinition(SELECTION_PROPERTY, Resources.SELECTION_PROPERTY_CAPTION, Resources.SELECTION_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            
            // The property is typed as an Attachment, so its value is handled through the
            // attachment helpers rather than a plain string setter.
            m_DocumentationPropertyDefinition = new TaskPropertyDefinition(DOCUMENTATION_PROPERTY,
                Resources.DOCUMENTATION_PROPERTY_CAPTION, Resources.DOCUMENTATION_PROPERTY_DESCRIPTION,
                TaskPropertyType.Attachment);

            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, icon, ConfigurationResources.ExplorerUncategorizedObjects_svg,new[] { m_SelectionPropertyDefinition, m_DocumentationPropertyDefinition});
        }

        /// <summary>
        /// Read-only: GetFullPathOfAttachment resolves the full path of the stored attachment. A
        /// new documentation file is set only through ApplyDocumentationFile.
        /// </summary>
        public string DocumentationFile
        {
            get { return GetFullPathOfAttachment(m_DocumentationPropertyDefinition); }
        }

        /// <summary>
        /// Reads and writes the group's selection as a QuadriSelection under the "SELECTION" key.
        /// </summary>
        public QuadriSelection Selection
        {
            get
            {
                return GetSelection(m_SelectionPropertyDefinition);
            }
            set
            {
                SetSelection(m_SelectionPropertyDefinition, value);
            }
        }
    }
}
