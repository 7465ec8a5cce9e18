/*
 * Describes the task type that calculates intersection lines between two sets of surfaces, and
 * gives typed access to its stored settings. Static property definitions are built once per type
 * and passed, through SetupDefinition, into the TaskTypeDefinition handed to the base constructor.
 * Each property then reads or writes its value through the inherited getters and setters, keyed by
 * the matching definition. Several getters replace an unset value with a fallback: 0 for the
 * integers, a Design description for Phase, an empty string for MediumText and false for the
 * booleans. The general attribute file is an attachment, so it is read back as a full path and
 * written through one of two attachment calls.
 */
using System;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class CalculateSurfaceIntersectionLineTaskSerializer : AttachedProjectFileTaskSerializerBase, IPhase
    {
        #region TAG, Definition and ctor
        /// <summary>
        /// Identifier passed as the first argument of the TaskTypeDefinition; the literal is used
        /// exactly as written, so changing it changes the identifier the task type is defined
        /// under.
        /// </summary>
        public const string TAG = "CalcualteSurfaceIntersectionLines";

        /// <summary>
        /// The first argument is the property identifier, and caption and description come from
        /// resources; both surface selections are NormalInputQuery properties built with the same
        /// trailing flags.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FirstSurfaceQueryPropDef = new TaskPropertyDefinition("FirstInputSurfaceSelection", Properties.Resources.CALC_INTERSECION_FIRST_INPUTSURFACEQUERY_PROPERTY_CAPTION, Properties.Resources.CALC_INTERSECION_FIRST_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery, true, true);
        private static readonly TaskPropertyDefinition m_SecondSurfaceQueryPropDef = new TaskPropertyDefinition("SecondInputSurfaceSelection", Properties.Resources.CALC_INTERSECTION_SECOND_INPUTSURFACEQUERY_PROPERTY_CAPTION, Properties.Resources.CALC_INTERSECTION_SECOND_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery, true, true);
        /// <summary>
        /// MEDIUM and MEDIUMTEXT share one caption and description resource pair but differ in
        /// type, an integer and a string, and each is read through its own property.
        /// </summary>
        private static readonly TaskPropertyDefinition m_Medium = new TaskPropertyDefinition("MEDIUM", Properties.Resources.MEDIUM_PROPERTY_CAPTION, Properties.Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, false);
        private static readonly TaskPropertyDefinition m_MediumText = new TaskPropertyDefinition("MEDIUMTEXT", Properties.Resources.MEDIUM_PROPERTY_CAPTION, Properties.Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String, false);
        /// <summary>
        /// Stored as a string; the Phase getter supplies a default when nothing is stored.
        /// </summary>
        private static readonly TaskPropertyDefinition m_Phase = new TaskPropertyDefinition("PHASE", Properties.Resources.PHASE_PROPERTY_CAPTION, Properties.Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String, false);

        private static readonly TaskPropertyDefinition m_IntersectionFeatureTypePropDef = new TaskPropertyDefinition("INTERSECTIONFEATURETYPE", Properties.Resources.VOLUMECREATOR_INTERSECTION_FEATURETYPE_CAPTION, Properties.Resources.VOLUMECREATOR_INTERSECTION_FEATURETYPE_DESCRIPTION, TaskPropertyType.Integer, true);
        /// <summary>
        /// Protected rather than private, so derived types can reach the attachment definition.
        /// </summary>
        protected static TaskPropertyDefinition m_IntersectionGeneralAttributeFilePropDef = new TaskPropertyDefinition("INTERSECTIONGENERALATTRIBUTEFILE", Properties.Resources.VOLUMECREATOR_INTERSECTION_GENERALATTRIBUTE_FILE_PROPERTY_CAPTION, Properties.Resources.VOLUMECREATOR_INTERSECTION_GENERALATTRIBUTE_FILE_PROPERTY_DESCRIPTION,
          TaskPropertyType.Attachment, false, true);

        /// <summary>
        /// The first input uses the COMPARISON prefix in its identifiers and the second input uses
        /// BASE; the Boolean pair below follows the same pattern.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FirstInputUserDefinedOrderForOverlappingSurfaces = new TaskPropertyDefinition("COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES", Properties.Resources.CALC_INTERSECTION_FIRSTINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION, Properties.Resources.CALC_INTERSECTION_FIRSTINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION, TaskPropertyType.String);
        private static readonly TaskPropertyDefinition m_SecondInputUserDefinedOrderForOverlappingSurfaces = new TaskPropertyDefinition("BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES", Properties.Resources.CALC_INTERSECTION_SECONDINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION, Properties.Resources.CALC_INTERSECTION_SECONDINPUTUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION, TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_FirstInputReprioritizeFeatureListPropertyDefinition = new TaskPropertyDefinition("COMPARISONPRIORITIZE", Properties.Resources.CALC_INTERSECTION_FIRSTINPUTPRIORITIZE_CAPTION, Properties.Resources.CALC_INTERSECTION_FIRSTINPUTPRIORITIZE_DESCRIPTION, TaskPropertyType.Boolean);
        private static readonly TaskPropertyDefinition m_SecondInputReprioritizeFeatureListPropertyDefinition = new TaskPropertyDefinition("BASEPRIORITIZE", Properties.Resources.CALC_INTERSECTION_SECONDINPUTPRIORITIZE_CAPTION, Properties.Resources.CALC_INTERSECTION_SECONDINPUTPRIORITIZE_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// SetupDefinition runs inside the base-constructor call, after all static fields have been
        /// initialized, so the array it builds holds the definitions rather than nulls.
        /// </summary>
        public CalculateSurfaceIntersectionLineTaskSerializer()
          : base(SetupDefinition())
        {
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // The order here is the order in which the definitions are handed to the
            // TaskTypeDefinition.
            TaskPropertyDefinition[] taskPropertyDefinitions = new TaskPropertyDefinition[]
            {
      m_FirstSurfaceQueryPropDef,
      m_SecondSurfaceQueryPropDef,
      m_Medium,
      m_MediumText,
      m_Phase,
      m_IntersectionFeatureTypePropDef,
      m_IntersectionGeneralAttributeFilePropDef,
      m_FirstInputUserDefinedOrderForOverlappingSurfaces,
      m_SecondInputUserDefinedOrderForOverlappingSurfaces,
      m_FirstInputReprioritizeFeatureListPropertyDefinition,
      m_SecondInputReprioritizeFeatureListPropertyDefinition
            };

            // Version 0.1, passed as the last TaskTypeDefinition argument.
            Version nUsed = new Version(0, 1);
            // Renders the SVG resource to a 16 by 16 bitmap for the icon; the raw SVG resource is
            // also passed on separately in the next call.
            var svgImage = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingVolumes_svg", ConfigurationResources.ModelingVolumes_svg, 16, 16);
            return new TaskTypeDefinition(CalculateSurfaceIntersectionLineTaskSerializer.TAG, Cyvovo.Novapoint.Core.IO.Properties.Resources.CalculateSurfaceIntersectionLinesTaskSerializer_NAME, Cyvovo.Novapoint.Core.IO.Properties.Resources.CalculateSurfaceIntersectionLinesTaskSerializer_DESCRIPTION, svgImage, ConfigurationResources.ModelingVolumes_svg, taskPropertyDefinitions, null, false, nUsed);
        }
        #endregion

        ////////////////////////////////////////////////////////////////////////
        #region Methods
        public QuadriSelection FirstSurfaceSelection
        {
            get { return GetSelection(m_FirstSurfaceQueryPropDef); }
            set { SetSelection(m_FirstSurfaceQueryPropDef, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public QuadriSelection SecondSurfaceSelection
        {
            get { return GetSelection(m_SecondSurfaceQueryPropDef); }
            set { SetSelection(m_SecondSurfaceQueryPropDef, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public int Medium
        {
            // When MEDIUM was never set, the getter yields null and this returns 0, the same value
            // as an explicitly stored 0.
            get { return GetIntegerProperty(m_Medium) ?? default(int); }
            set { SetIntegerProperty(m_Medium, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public string Phase
        {
            // When PHASE is unset, this returns the description text of the Design enum value, so
            // a value is returned even when PHASE was never stored.
            get { return GetStringProperty(m_Phase) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Design); }
            set { SetStringProperty(m_Phase, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public string MediumText
        {
            // Unset maps to an empty string, never null.
            get { return GetStringProperty(m_MediumText) ?? ""; }
            set { SetStringProperty(m_MediumText, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public int IntersectionFeatureType
        {
            // Unset maps to 0, like Medium.
            get { return GetIntegerProperty(m_IntersectionFeatureTypePropDef) ?? 0; }
            set { SetIntegerProperty(m_IntersectionFeatureTypePropDef, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public string IntersectionGeneralAttributeFile
        {
            // Read-only; the value is written only through the two methods below.
            get { return GetFullPathOfAttachment(m_IntersectionGeneralAttributeFilePropDef); }
        }

        ////////////////////////////////////////////////////////////////////////

        public void ApplyIntersectionGeneralAttributeFile(string fullFileName)
        {
            // Goes through ApplyAttachment, which is a different base call from the
            // SetAttachmentProperty used by SetAbsoluteIntersectionGeneralAttributeFile, and takes
            // its arguments in the reverse order.
            ApplyAttachment(fullFileName, m_IntersectionGeneralAttributeFilePropDef);
        }


        ////////////////////////////////////////////////////////////////////////
        public void SetAbsoluteIntersectionGeneralAttributeFile(string fullFileName)
        {
            SetAttachmentProperty(m_IntersectionGeneralAttributeFilePropDef, fullFileName);
        }

        ////////////////////////////////////////////////////////////////////////

        public string FirstInputUserDefinedOrderForOverlappingSurfaces
        {
            // No fallback is applied here, unlike Phase and MediumText, so whatever the string
            // getter returns, null included, reaches the caller.
            get { return GetStringProperty(m_FirstInputUserDefinedOrderForOverlappingSurfaces); }
            set { SetStringProperty(m_FirstInputUserDefinedOrderForOverlappingSurfaces, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public string SecondInputUserDefinedOrderForOverlappingSurfaces
        {
            get { return GetStringProperty(m_SecondInputUserDefinedOrderForOverlappingSurfaces); }
            set { SetStringProperty(m_SecondInputUserDefinedOrderForOverlappingSurfaces, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public bool FirstInputRepriotizeFeatureList
        {
            // The comparison with true turns both an unset value and false into false.
            get { return GetBooleanProperty(m_FirstInputReprioritizeFeatureListPropertyDefinition) == true; }
            set { SetBooleanProperty(m_FirstInputReprioritizeFeatureListPropertyDefinition, value); }
        }

        ////////////////////////////////////////////////////////////////////////

        public bool SecondInputRepriotizeFeatureList
        {
            get { return GetBooleanProperty(m_SecondInputReprioritizeFeatureListPropertyDefinition) == true; }
            set { SetBooleanProperty(m_SecondInputReprioritizeFeatureListPropertyDefinition, value); }
        }
        #endregion
    }
}
