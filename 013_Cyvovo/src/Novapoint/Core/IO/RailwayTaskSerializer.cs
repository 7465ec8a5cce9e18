/*
 * Defines the railway design task type on top of RoadTaskSerializerBase. SetupDefinition gathers
 * nine static property definitions into a TaskTypeDefinition with version 2.0 and a 16x16 icon
 * rendered from the embedded SVG. The typed properties read and write those definitions through
 * the base getters and setters, mapping an unset value to string.Empty, 0, false or Guid.Empty.
 * Tracks and Side each pair a string with an integer index property. The double-track alignment is
 * held both as a task relation ID and as a GUID string, and each member of every pair is stored
 * independently of the other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Cyvovo.Core.UnitTransformationWrapper;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Task serializer for the Railway Task
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public class RailwayTaskSerializer : RoadTaskSerializerBase
    {
        /// <summary>Typetag for serialization</summary>
        public const string TAG = "RailwayDesign";

        /// <summary>
        /// Default constructor for RailwayTaskSerializer
        /// </summary>
        public RailwayTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <inhertidoc />
        public string Tracks
        {
            // A null from the store becomes string.Empty, so callers never see null here.
            get => GetStringProperty(m_TracksPropDef) ?? string.Empty;
            // The value, null included, is passed unchanged to SetStringProperty.
            set => SetStringProperty(m_TracksPropDef, value);
        }

        /// <inhertidoc />
        public int TracksValue
        {
            // Stored apart from Tracks; writing one leaves the other as it was.
            get => GetIntegerProperty(m_TracksValuePropDef) ?? 0;
            // Stores the index without checking it against Tracks.
            set => SetIntegerProperty(m_TracksValuePropDef, value);
        }

        /// <inhertidoc />
        public int DoubleTrackAlignmentTaskId
        {
            // Task relation to the double-track alignment task, kept separately from the GUID
            // property below; neither setter updates the other.
            get => GetSingleTaskRelationProperty(m_DoubleTrackAlignmentTaskIdPropDef);
            // Sets only the relation ID; DoubleTrackAlignmentTaskGuid keeps its previous value.
            set => SetSingleTaskRelationProperty(m_DoubleTrackAlignmentTaskIdPropDef, value);
        }

        /// <inhertidoc />
        public Guid DoubleTrackAlignmentTaskGuid
        {
            get
            {
                // The GUID is persisted as a string property, not as a task relation.
                var guidStr = GetStringProperty(m_DoubleTrackAlignmentTaskGuidPropDef);
                // Null or empty text maps to Guid.Empty; any other text is parsed by the
                // Guid(string) constructor, which throws FormatException if the text is not a
                // recognised GUID format.
                return !string.IsNullOrEmpty(guidStr) ? new Guid(guidStr) : Guid.Empty;
            }
            set
            {
                // Guid.ToString() uses the default D format, 32 hex digits in hyphenated
                // 8-4-4-4-12 groups, which the getter parses back to the same value.
                var invariantGuid = value.ToString();
                SetStringProperty(m_DoubleTrackAlignmentTaskGuidPropDef, invariantGuid);
            }
        }

        /// <inhertidoc />
        public bool UseVertical
        {
            get => GetBooleanProperty(m_UseVerticalPropDef) ?? false;
            set => SetBooleanProperty(m_UseVerticalPropDef, value);
        }

        /// <inhertidoc />
        public string Side
        {
            // Same string-plus-index pattern as Tracks: SideValue is stored apart from this
            // property.
            get => GetStringProperty(m_SidePropDef) ?? string.Empty;
            set => SetStringProperty(m_SidePropDef, value);
        }

        /// <inhertidoc />
        public int SideValue
        {
            // Returns 0 when unset, which cannot be told apart from a stored 0.
            get => (GetIntegerProperty(m_SideValuePropDef) ?? 0);
            set => SetIntegerProperty(m_SideValuePropDef, value);
        }

        /// <inhertidoc />
        public double Offset
        {
            // Defined as an SI measurement; the getter returns whatever GetDoubleProperty yields,
            // or 0 when the property is unset.
            get => GetDoubleProperty(m_OffsetPropDef) ?? 0;
            // No range check is made, so any double, negative ones included, is passed on to
            // SetDoubleProperty.
            set => SetDoubleProperty(m_OffsetPropDef, value);
        }

        /// <inhertidoc />
        public bool IsKm
        {
            // OBS check with XML file. It is possible that this property could not be defined.
            get => GetBooleanProperty(m_IsKmPropDef) ?? false;
            // Writing false stores an explicit value, which reads back the same as an unset
            // property.
            set => SetBooleanProperty(m_IsKmPropDef, value);
        }

        #region Private static 

        /// <summary>The task property definition for the available tracks</summary>
        private static readonly TaskPropertyDefinition m_TracksPropDef = new TaskPropertyDefinition(
                "Tracks", Properties.Resources.RailwayTool_Tracks_PROPERTY_CAPTION, Properties.Resources.RailwayTool_Tracks_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);

        /// <summary>The task property definition for the value index of available tracks</summary>
        private static readonly TaskPropertyDefinition m_TracksValuePropDef = new TaskPropertyDefinition(
                "Tracks_value", Properties.Resources.RailwayTool_Tracks_Value_PROPERTY_CAPTION, Properties.Resources.RailwayTool_Tracks_Value_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true);

        /// <summary>The task property definition for the DoubleTrackAlignmentTask</summary>
        private static readonly TaskPropertyDefinition m_DoubleTrackAlignmentTaskIdPropDef = new TaskPropertyDefinition(
                "DoubleTrackAlignmentTask", Properties.Resources.RoadDesignTool_DoubleTrackAlignmentId_PROPERTY_CAPTION, Properties.Resources.RoadDesignTool_DoubleTrackAlignmentId_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);

        /// <summary>The task property definition for the guid of the DoubleTrackAlignmentTask</summary>
        private static readonly TaskPropertyDefinition m_DoubleTrackAlignmentTaskGuidPropDef = new TaskPropertyDefinition(
                "DoubleTrackAlignmentTaskGuid", Properties.Resources.RoadDesignTool_DoubleTrackAlignmentGuid_PROPERTY_CAPTION, Properties.Resources.RoadDesignTool_DoubleTrackAlignmentGuid_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);

        /// <summary>The task property definition for UseVertical property</summary>
        private static readonly TaskPropertyDefinition m_UseVerticalPropDef = new TaskPropertyDefinition(
                "UseVertical", Properties.Resources.RoadDesignTool_UseVertical_PROPERTY_CAPTION, Properties.Resources.RoadDesignTool_UseVertical_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>The task property definition for available sides</summary>
        private static readonly TaskPropertyDefinition m_SidePropDef = new TaskPropertyDefinition(
                "Side", Properties.Resources.RailwayTool_Side_PROPERTY_CAPTION, Properties.Resources.RailwayTool_Side_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);

        /// <summary>The task property definition for the value index of available sides</summary>
        private static readonly TaskPropertyDefinition m_SideValuePropDef = new TaskPropertyDefinition(
                "Side_value", Properties.Resources.RailwayTool_Side_Value_PROPERTY_CAPTION, Properties.Resources.RailwayTool_Side_Value_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true);

        /// <summary>The property definition of the Offset property</summary>
        private static readonly TaskPropertyDefinition m_OffsetPropDef = new TaskPropertyDefinition("Offset",
                Properties.Resources.RoadDesignTool_Offset_PROPERTY_CAPTION, Properties.Resources.RoadDesignTool_Offset_PROPERTY_DESCRIPTION, MeasurementType.SI_Measurement, true, true);

        /// <summary>The task property for IsKm</summary>
        private static readonly TaskPropertyDefinition m_IsKmPropDef = new TaskPropertyDefinition(
                "IsKm", Properties.Resources.RoadDesignTool_IsKm_PROPERTY_CAPTION, Properties.Resources.RoadDesignTool_IsKm_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, true);

        #endregion Private static

        /// <summary>
        /// Called from the constructor initializer before any base constructor runs, so every
        /// RailwayTaskSerializer instance builds its own new TaskTypeDefinition. This differs from
        /// NoiseTaskSerializer, which shares one static definition across all instances.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // This is the order in which the definitions are handed to TaskTypeDefinition. The two
            // index properties come after Offset rather than beside their string counterparts.
            TaskPropertyDefinition[] railWayToolPropertiesArr = {
                m_TracksPropDef,
                m_DoubleTrackAlignmentTaskIdPropDef,
                m_DoubleTrackAlignmentTaskGuidPropDef,
                m_UseVerticalPropDef,
                m_SidePropDef,
                m_OffsetPropDef,
                m_TracksValuePropDef,
                m_SideValuePropDef,
                m_IsKmPropDef
            };

            // Load image
            var image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("NovapointRailway_svg", ConfigurationResources.NovapointRailway_svg, 16, 16);

            // Return the task definition that we want to be registered
            return new TaskTypeDefinition(
                TAG, Properties.Resources.RailwayTaskSerializer_NAME, Properties.Resources.RailwayTaskSerializer_DESCRIPTION,
                image, ConfigurationResources.NovapointRailway_svg, railWayToolPropertiesArr, null, false, new Version(2, 0));
        }
    }
}
