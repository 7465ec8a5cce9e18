using System.Drawing;
using System.IO;

using Cyvovo.Core;
using QI = Cyvovo.Core.IO;
using System;
using Cyvovo.Core.SystemComponent;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Slope Surface Task Serializer.
    /// </summary>
    public class SlopeSurfaceTaskSerializer : CalculationBasisTaskSerializerBase,
           IConversionFileSerializer,
           IMedium,
           IPhase,
           IGenericAttribute
       {
        /// <summary>
        /// Tag for actual task serializer
        /// </summary>
        [LocalizedDescription("SlopeSurfaceTaskSerializer_NAME", rm: typeof(Cyvovo.Novapoint.Core.IO.Properties.Resources))]
        public const string TAG = "SlopeSurfaceDesign";

        private static readonly TaskPropertyDefinition m_ParameterPropertyDefinition =
               new TaskPropertyDefinition("PARAMETER",
                                                 Cyvovo.Novapoint.Core.IO.Properties.Resources.PARAMETER_PROPERTY_CAPTION,
                                                 Cyvovo.Novapoint.Core.IO.Properties.Resources.PARAMETER_PROPERTY_DESCRIPTION,
                                                 TaskPropertyType.String
                                                 );

        private static readonly TaskPropertyDefinition m_GenericProperties =
                      new TaskPropertyDefinition("GenericProperties",
                                                        Cyvovo.Novapoint.Core.IO.Properties.Resources.GENERIC_PROPERTY_CAPTION,
                                                        Cyvovo.Novapoint.Core.IO.Properties.Resources.GENERIC_PROPERTY_DESCRIPTION,
                                                        TaskPropertyType.String
                                                        );

        private static readonly TaskPropertyDefinition m_Medium =
                   new TaskPropertyDefinition("MEDIUM",
                                                     Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_CAPTION,
                                                     Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_DESCRIPTION,
                                                     TaskPropertyType.Integer,
                                                     true
                                                     );

        private static readonly TaskPropertyDefinition m_MediumText =
                 new TaskPropertyDefinition("MEDIUMTEXT",
                                                   Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_CAPTION,
                                                   Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_DESCRIPTION,
                                                   TaskPropertyType.String,
                                                   true
                                                   );

        private static readonly TaskPropertyDefinition m_Phase =
                                  new TaskPropertyDefinition("PHASE",
                                                                    Cyvovo.Novapoint.Core.IO.Properties.Resources.PHASE_PROPERTY_CAPTION,
                                                                    Cyvovo.Novapoint.Core.IO.Properties.Resources.PHASE_PROPERTY_DESCRIPTION,
                                                                    TaskPropertyType.String,
                                                                    true
                                                                    );

        private readonly ConversionFileProperties m_ConversionFileProperties;

        /// <summary>
        /// Constructs a new serializer.
        /// </summary>
        public SlopeSurfaceTaskSerializer() : base(SetupDefinition(), true)
        {
            // The conversion-file helper needs this instance, so it is created after the base
            // constructor has set up the definition.
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }


        /// <summary>
        /// Property popular Slope Name Based on Parameter Surface Modification.
        /// </summary>
        public string Parameter
        {
            get
            {
                // Unlike most getters in these files, this one has no fallback and can return
                // null.
                return GetStringProperty(m_ParameterPropertyDefinition);
            }
            set
            {
                SetStringProperty(m_ParameterPropertyDefinition, value);
            }
        }



        /// <summary>
        /// Resource.Generic definition.
        /// </summary>
        public string GenericProperties
        {
            // No fallback here either; an unset value is returned as null.
            get { return GetStringProperty(m_GenericProperties); }
            set { SetStringProperty(m_GenericProperties, value); }
        }

        /// <summary>
        /// Conversion-file to apply to the generated make-result.
        /// </summary>
        public string ConversionFileToMakeResult
        {
            get
            {
                return m_ConversionFileProperties.ConversionFileToMakeResult;
            }
        }

        /// <summary>
        /// Applies the selected XSLT-file to make-result when it is generated.
        /// </summary>
        /// <param name="fullFileName">The full name of the XSLT-file to apply on result, or <c>NULL</c> if no file should be applied</param>
        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);
        }

        /// <summary>
        /// Conversion-file to apply to the input of the road (when instantiated)
        /// </summary>
        public string ConversionFileToGetInput
        {
            get
            {
                return m_ConversionFileProperties.ConversionFileToGetInput;
            }
        }

        /// <summary>
        /// Gets or sets the Medium property.
        /// </summary>
        /// <value>The Medium value (Falls within QuadriMediumAttributeEnumType).</value>
        public int Medium
        {
            get
            {
                // An unset medium reads as 0, which cannot be told apart from a stored 0.
                return GetIntegerProperty(m_Medium) ?? 0;
            }
            set
            {
                SetIntegerProperty(m_Medium, value);
            }
        }
        /// <summary>
        /// Gets or sets the Phase property.
        /// </summary>
        /// <value>The Phase value (Falls within QuadriPhaseAttributeEnumType).</value>
        public string Phase
        {
            get
            {
                // An unset phase falls back to the description text of the Undefined phase, so the
                // value is a description string, not the enum name.
                return GetStringProperty(m_Phase) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Undefined);
            }
            set
            {
                SetStringProperty(m_Phase, value);
            }
        }

        /// <summary>
        /// Gets or sets the Medium property.
        /// </summary>
        /// <value>The Medium Text value (Falls within QuadriMediumAttributeEnumType).</value>
        public string MediumText
        {
            get
            {
                return GetStringProperty(m_MediumText) ?? "";
            }
            set
            {
                SetStringProperty(m_MediumText, value);
            }
        }


        /// <summary>
        /// Applies the selected XSLT-file to the input of the road when instantiated.
        /// </summary>
        /// <param name="fullFileName">The full name of the XSLT-file to apply on input data, or <c>NULL</c> if no file should be applied</param>
        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);
        }

        /// <summary>
        /// Builds the slope surface type definition; no tag version is given here, unlike the road
        /// and terrain definitions.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            Image slopeSurfaceImage = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointSlopeSurface_svg", ConfigurationResources.NovapointSlopeSurface_svg, 16, 16);
            TaskTypeDefinition result = new TaskTypeDefinition(
                tag: TAG,
                name: Cyvovo.Novapoint.Core.IO.Properties.Resources.SlopeSurfaceTaskSerializer_NAME,
                description: Cyvovo.Novapoint.Core.IO.Properties.Resources.SlopeSurfaceTaskSerializer_DESCRIPTION,
                icon: slopeSurfaceImage,
                svgIcon: ConfigurationResources.NovapointSlopeSurface_svg,
                properties: new TaskPropertyDefinition[]
                {
                    m_ParameterPropertyDefinition,
                    m_Medium,
                    m_MediumText,
                    m_Phase,
                    m_GenericProperties
                }
                );
            // The conversion-file properties are added after the list above, so they come last in
            // the definition.
            ConversionFileProperties.SetupDefinitions(result);
            return result;
        }
       }
}
