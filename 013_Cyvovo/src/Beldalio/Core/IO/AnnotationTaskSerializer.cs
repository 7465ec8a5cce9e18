using System.Drawing;
using System.Resources;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// The annotation task serializer class.
    /// </summary>
    public class AnnotationTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The tag.
        /// </summary>
        public const string TAG = "Annotation";

        #region Property Definitions

        /// <summary>
        /// the proxy feature type id property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ProxyFeatureTypeIdPropDef = new TaskPropertyDefinition(
            "PROXY_FEATURETYPE_ID",
            Resources.PROXY_FEATURETYPE_ID_PROPERTY_CAPTION,
            Resources.PROXY_FEATURETYPE_ID_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer, true, true);

        /// <summary>
        /// the annotation attributetype id property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AnnotationAttributeTypeIDPropDef = new TaskPropertyDefinition(
            "ANNOTATION_ATTRIBUTETYPE_ID",
            Resources.ANNOTATION_ATTRIBUTETYPE_ID_PROPERTY_CAPTION,
            Resources.ANNOTATION_ATTRIBUTETYPE_ID_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer, true, true);
        

        /// <summary>
        /// The m_generic prop struct pid property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_GenericPropertyStructPidPropDef = new TaskPropertyDefinition(
         "GENERIC_PROPERTY_STRUCT_PID",
         Resources.GENERIC_PROPERTY_STRUCT_PID_PROPERTY_CAPTION,
         Resources.GENERIC_PROPERTY_STRUCT_PID_PROPERTY_DESCRIPTION,
         TaskPropertyType.Integer, true, true);

        /// <summary>
        /// The m_name attribute pid property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_NameAttributePidPropDef = new TaskPropertyDefinition(
            "GENERIC_PROPERTY_NAME_ATTIBUTE_PID",
            Resources.GENERIC_PROPERTY_NAME_ATTRIBUTE_PID_PROPERTY_CAPTION,
            Resources.GENERIC_PROPERTY_NAME_ATTIBUTE_PID_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer, true, true);

        /// <summary>
        /// The m_description attribute pid property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DescriptionAttributePidPropDef = new TaskPropertyDefinition(
            "GENERIC_PROPERTY_DESCRIPTION_ATTIBUTE_PID",
            Resources.GENERIC_PROPERTY_DESCRIPTION_ATTRIBUTE_PID_PROPERTY_CAPTION,
            Resources.GENERIC_PROPERTY_DESCRIPTION_ATTIBUTE_PID_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer, true, true);

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets the proxy feature type id.
        /// </summary>
        /// <value>
        /// The proxy feature type id.
        /// </value>
        public int ProxyFeatureTypeId
        {
            get
            {
                // A null means no id is stored for this task.
                int? pid = GetIntegerProperty(m_ProxyFeatureTypeIdPropDef);

                // Falls back to 0 when nothing is stored. A stored 0 and a missing value therefore
                // read back the same.
                return pid ?? 0;
            }

            set
            {
                SetIntegerProperty(m_ProxyFeatureTypeIdPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the annotation_ attributetype_ ID.
        /// </summary>
        /// <value>
        /// The annotation_ attributetype_ ID.
        /// </value>
        public int AnnotationAttributeTypeID
        {
            get
            {
                int? pid = GetIntegerProperty(m_AnnotationAttributeTypeIDPropDef);

                // Returns 0 when no attribute type id is stored.
                return pid ?? 0;
            }

            set
            {
                SetIntegerProperty(m_AnnotationAttributeTypeIDPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the generic_ property_ struct_ PID.
        /// </summary>
        /// <value>
        /// The generic_ property_ struct_ PID.
        /// </value>
        public int GenericPropertyStructPID
        {
            get
            {
                int? pid = GetIntegerProperty(m_GenericPropertyStructPidPropDef);

                // Returns 0 when no struct id is stored.
                return pid ?? 0;
            }

            set
            {
                SetIntegerProperty(m_GenericPropertyStructPidPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the name_ attribute_ PID.
        /// </summary>
        /// <value>
        /// The name_ attribute_ PID.
        /// </value>
        public int NameAttributePID
        {
            get
            {
                int? pid = GetIntegerProperty(m_NameAttributePidPropDef);

                // Returns 0 when no name attribute id is stored.
                return pid ?? 0;
            }

            set
            {
                SetIntegerProperty(m_NameAttributePidPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the description_ attribute_ PID.
        /// </summary>
        /// <value>
        /// The description_ attribute_ PID.
        /// </value>
        public int DescriptionAttributePID
        {
            get
            {
                int? pid = GetIntegerProperty(m_DescriptionAttributePidPropDef);

                // Returns 0 when no description attribute id is stored.
                return pid ?? 0;
            }

            set
            {
                SetIntegerProperty(m_DescriptionAttributePidPropDef, value);
            }
        }

        #endregion

        #region Overridden Methods
        /// <summary>
        /// Initializes the definition.
        /// </summary>
        /// <returns>The task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Renders the SVG resource to a 16 by 16 bitmap for the task type icon. The SVG itself
            // is also passed to the definition.
            Image img = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("Annotation_svg", ConfigurationResources.Annotation_svg, 16, 16);
            // The definition is built with the proxy feature type id as its initial property list.
            TaskTypeDefinition taskDef = new TaskTypeDefinition(TAG, Resources.AnnotationTaskSerializer_NAME, Resources.AnnotationTaskSerializer_DESCRIPTION,
                                                                img, ConfigurationResources.Annotation_svg, new TaskPropertyDefinition[] { m_ProxyFeatureTypeIdPropDef });

            // Registers all five id properties on the definition. Each of the id getters above
            // reads through one of these definitions.
            taskDef.AddProperty(m_ProxyFeatureTypeIdPropDef);
            taskDef.AddProperty(m_AnnotationAttributeTypeIDPropDef);
            taskDef.AddProperty(m_GenericPropertyStructPidPropDef);
            taskDef.AddProperty(m_NameAttributePidPropDef);
            taskDef.AddProperty(m_DescriptionAttributePidPropDef);

            return taskDef;
        }
        #endregion
    }
}
