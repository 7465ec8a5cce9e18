/*
 * Defines the road-design task type by extending the shared road base serializer with five
 * road-specific properties: design standard, road classification, superelevation, widening and
 * tool tutorial. The constructor first builds a TaskTypeDefinition from this class's five property
 * definitions, its icon and version 2.1. It then hands that definition to RoadTaskSerializerBase,
 * which adds its own sixteen properties before the definition reaches
 * AlignmentBasedTaskSerializerBase. Each public property reads and writes a value through the
 * inherited typed Get/Set helpers, keyed by one of the static definitions declared here. An unset
 * or null stored value is turned into a fixed default in the getter.
 */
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
    /// Road Task Serializer.
    /// </summary>
    public class RoadTaskSerializer : RoadTaskSerializerBase
    {
        /// <summary>
        /// Tag for actual task serializer
        /// </summary>
        [LocalizedDescription("RoadTaskSerializer_NAME", rm: typeof(Cyvovo.Novapoint.Core.IO.Properties.Resources))]
        public const string TAG = "RoadDesign";

        /// <summary>
        /// Constructs a new serializer.
        /// </summary>
        public RoadTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>
        /// The name of the design standard in effect during the construction of the road model.
        /// </summary>
        public string DesignStandard
        {
            get
            {
                // A null from the property store becomes string.Empty, so callers never see null
                // for this value even when it was never written.
                return GetStringProperty(m_DesignStandardPropDef) ?? string.Empty;
            }
            set
            {
                // The same static definition object is used for reading and writing, so the value
                // round-trips under the "DesignStandard" key.
                SetStringProperty(m_DesignStandardPropDef, value);
            }
        }


        /// <summary>
        /// The road classification in effect during the construction of the road model.
        /// </summary>
        public string RoadClassification
        {
            get
            {
                // Falls back to string.Empty on a null stored value, as DesignStandard does.
                return GetStringProperty(m_RoadClassificationPropDef) ?? string.Empty;
            }
            set
            {
                SetStringProperty(m_RoadClassificationPropDef, value);
            }
        }


        /// <summary>
        /// Determines if superelevation should be applied to the road model.
        /// </summary>
        public bool ApplySuperelevation
        {
            get
            {
                // The stored value is a nullable bool; a null result (nothing stored) reads as
                // false, so an unset flag and an explicit false look the same to callers.
                return GetBooleanProperty(m_ApplySuperelevationPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_ApplySuperelevationPropDef, value);
            }
        }


        /// <summary>
        /// Determines if widening should be applied to the road model.
        /// </summary>
        public bool ApplyWidening
        {
            get
            {
                // Null maps to false, as ApplySuperelevation does.
                return GetBooleanProperty(m_ApplyWideningPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_ApplyWideningPropDef, value);
            }
        }


        /// <summary>
        /// The tool tutorial that guided the user through the road design process (if any).
        /// </summary>
        public string ToolTutorial
        {
            get
            {
                // Null maps to string.Empty, matching the other string properties of this class.
                return GetStringProperty(m_ToolTutorialPropDef) ?? string.Empty;
            }
            set
            {
                SetStringProperty(m_ToolTutorialPropDef, value);
            }
        }


        /// <summary>
        /// Static and readonly, so every instance and the static SetupDefinition share this one
        /// definition object, and the getters and setters refer to the same entry that was
        /// registered on the type definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DesignStandardPropDef =
            new TaskPropertyDefinition("DesignStandard",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_DesignStandard_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_DesignStandard_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.String,
                                              true
                                              );

        /// <summary>
        /// The key "RoadClassification" is the name used for this value; the caption and
        /// description come from the resource class.
        /// </summary>
        private static readonly TaskPropertyDefinition m_RoadClassificationPropDef =
            new TaskPropertyDefinition("RoadClassification",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_RoadClassification_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_RoadClassification_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.String,
                                              true
                                              );

        /// <summary>
        /// A Boolean-typed definition, read back through GetBooleanProperty and SetBooleanProperty.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ApplySuperelevationPropDef =
            new TaskPropertyDefinition("ApplySuperelevation",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_ApplySuperelevation_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_ApplySuperelevation_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean,
                                              true
                                              );

        /// <summary>
        /// The key "ApplyWidening" matches the public property name.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ApplyWideningPropDef =
            new TaskPropertyDefinition("ApplyWidening",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_ApplyWidening_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_ApplyWidening_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean,
                                              true
                                              );

        /// <summary>
        /// Unlike the other four definitions, the caption and description here are literal text
        /// instead of values read from Properties.Resources.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ToolTutorialPropDef =
            new TaskPropertyDefinition("ToolTutorial",
                                              "Tool Tutorial",
                                              "Tool Tutorial Description",
                                              TaskPropertyType.String,
                                              true
                                              );

        /// <summary>
        /// Static because it runs as the argument to the base constructor, before any instance
        /// state exists. The definition it returns is later extended by RoadTaskSerializerBase, so
        /// these five properties end up ahead of the base ones.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // These are the properties passed at construction; the base class adds its own with
            // AddProperty afterwards.
            TaskPropertyDefinition[] propDefs =
            {
                m_DesignStandardPropDef,
                m_RoadClassificationPropDef,
                m_ApplySuperelevationPropDef,
                m_ApplyWideningPropDef,
                m_ToolTutorialPropDef
            };
            // The SVG resource is rendered to a 16 by 16 bitmap for the icon, and the raw SVG is
            // also passed separately as svgIcon.
            Image roadTaskImage = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointRoad_svg", ConfigurationResources.NovapointRoad_svg, 16, 16);
            // The tag is the TAG constant "RoadDesign", and the definition carries version 2.1.
            return new TaskTypeDefinition(
                tag: TAG,
                name: Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadTaskSerializer_NAME,
                description: Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadTaskSerializer_DESCRIPTION,
                icon: roadTaskImage,
                svgIcon: ConfigurationResources.NovapointRoad_svg,
                properties: propDefs,
                version: new Version(2, 1)
                );
        }
    }
}
