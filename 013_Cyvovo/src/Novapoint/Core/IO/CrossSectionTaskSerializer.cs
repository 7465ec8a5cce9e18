using System;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;


namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// The <c>SectionTaskSerializerBase</c> sublass handeling the <c>CROSS_SECTION_PRESENTATION</c> task.
	/// </summary>
	public class CrossSectionTaskSerializer : SectionTaskSerializerBase
	{
		/// <summary>
		/// The Task TypeTag (<c>CROSS_SECTION_PRESENTATION</c>).
		/// </summary>
		public const string TAG = "CROSS_SECTION_PRESENTATION";
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public CrossSectionTaskSerializer()
		{

		}

		/// <summary>
		/// Gets and sets the distance between the cross sections.
		/// </summary>
		public double Distance
		{
			get
			{
				// An unset distance reads as 50 length units; the stored value stays empty until a
				// setter writes one.
				double? distance = GetDoubleProperty(m_DistancePropDef);
				return (distance.HasValue ? distance.Value : 50);
			}
			set
			{
				SetDoubleProperty(m_DistancePropDef, value);
			}
		}

		/// <summary>
		/// Gets and sets the width to the left of the baseline.
		/// </summary>
		public double Left
		{
			get
			{
				// An unset left width reads as 100, the same default as Right, so an untouched
				// task gives a symmetric section.
				double? left = GetDoubleProperty(m_LeftPropDef);
				return (left.HasValue ? left.Value : 100);
			}
			set
			{
				SetDoubleProperty(m_LeftPropDef, value);
			}
		}

		/// <summary>
		/// Gets and sets the width to the right of the baseline.
		/// </summary>
		public double Right
		{
			get
			{
				double? right = GetDoubleProperty(m_RightPropDef);
				return (right.HasValue ? right.Value : 100);
			}
			set
			{
				SetDoubleProperty(m_RightPropDef, value);
			}
		}
		
		/// <summary>
		/// The definition of the property Distance. Represents the distance between the cross sections.
		/// </summary>
		private readonly TaskPropertyDefinition m_DistancePropDef = new TaskPropertyDefinition("Distance", Properties.Resources.SectionDistance_PropertyCaption,
            Properties.Resources.SectionDistance_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);
		
		/// <summary>
		/// The definition of the property <c>Left</c>. Represents the width to the left of the baseline.
		/// </summary>
		private readonly TaskPropertyDefinition m_LeftPropDef = new TaskPropertyDefinition("Left", Properties.Resources.LeftWidth_PropertyCaption,
            Properties.Resources.LeftWidth_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);
		
		/// <summary>
		/// The definition of the property <c>Right</c>. Represents the width to the right of the baseline.
		/// </summary>
		private readonly TaskPropertyDefinition m_RightPropDef = new TaskPropertyDefinition("Right", Properties.Resources.RightWidth_PropertyCaption,
            Properties.Resources.RightWidth_PropertyDescription, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

		/// <summary>
		/// Initializes the Task Type settings.
		/// </summary>
		/// <returns>The Task Type Settings.</returns>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// This array order is the order the task definition receives its properties; the
			// section-specific Distance, Left and Right sit between the baseline range and
			// Forward/Backward.
			var propDefs = new TaskPropertyDefinition[]
			{
				m_DrawingRulePathPropDef,
				m_DrawingRuleTypePropDef,
				m_SaveDrawingRuleAtTask, 
				m_DrawingRule,
				m_DrawingRuleAttachment,
				m_SourceSelectionPropDef,
				m_BaselinePropDef,
				m_BaselineSketchedPropDef,
				m_SketchedBaseLine,
				m_BaselineStartPropDef,
				m_BaselineEndPropDef,
				m_DistancePropDef,
				m_LeftPropDef,
				m_RightPropDef,
				m_ForwardPropDef,
				m_BackwardPropDef,
				m_StartEndInMeter,
			};
            // The null-conditional leaves the bitmap null when no image helper is available; the
            // definition still carries the raw SVG resource.
            var bitmap =
                Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create()?.ConvertSvgToBitmap_FromResource("PresentCrossSection_svg", ConfigurationResources.PresentCrossSection_svg, 16, 16);
            var definition = new TaskTypeDefinition(TAG, Properties.Resources.CrossSectionPresentation_TaskTypeCaption,
                Properties.Resources.CrossSectionPresentation_TaskTypeDescription, bitmap,
                ConfigurationResources.PresentCrossSection_svg, propDefs, version: m_CurrentVersion);

			return definition;
		}

        /// <summary>
        /// Tasks at version 1.20 or lower keep the drawing rule inline; the DrawingRule setter in
        /// the base class compares against this value.
        /// </summary>
        protected static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 20);
        /// <summary>
        /// Must stay above m_LastPreDrawingRuleAsAttachmentVersion, otherwise the DrawingRule
        /// setter would never write an attachment.
        /// </summary>
        protected static readonly Version m_CurrentVersion = new Version(1, 21);


        protected override Version GetLastPreDrawingRuleAsAttachmentVersion()
        {
            return m_LastPreDrawingRuleAsAttachmentVersion;
        }

        public override DrawingRuleType DrawingRuleType
        {
            get { return DrawingRuleType.Sections; }
        }
    }
}
