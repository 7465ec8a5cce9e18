/*
 * Describes the long-section presentation task type and reports the LongSection drawing rule type.
 * It reuses the section base's baseline, range and depth definitions along with the shared drawing
 * rule and selection definitions. The definition is built in an instance override because those
 * baseline definitions are instance fields of the section base. The task type is stamped with
 * version 1.21.
 */
using System;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// The <c>SectionTaskSerializerBase</c> sublass handeling the <c>LONG_SECTION_PRESENTATION</c> task.
	/// </summary>
	public class LongSectionTaskSerializer : SectionTaskSerializerBase
	{
		/// <summary>
		/// The Task TypeTag (<c>LONG_SECTION_PRESENTATION</c>).
		/// </summary>
		public const string TAG = "LONG_SECTION_PRESENTATION";

		/// <summary>
		/// Initializes the Task Type settings.
		/// </summary>
		/// <returns>The Task Type Settings.</returns>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// No distance or lateral width definitions are listed here; the section range comes
			// only from the baseline start and end plus the forward and backward depths.
			var propDefs = new[]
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
					               m_ForwardPropDef,
					               m_BackwardPropDef,
					               m_StartEndInMeter,
				               };
            var bitmap =
                BaseSvgImageHelper.Create()
                    .ConvertSvgToBitmap_FromResource("PresentLongSection_svg", ConfigurationResources.PresentLongSection_svg,
                        16, 16);
            var definition = new TaskTypeDefinition(TAG, Properties.Resources.LongSectionPresentation_TaskTypeCaption,
                Properties.Resources.LongSectionPresentation_TaskTypeDescription, bitmap,
                ConfigurationResources.PresentLongSection_svg, propDefs, version: m_CurrentVersion);
			
			return definition;
		}

        public override DrawingRuleType DrawingRuleType
        {
            get { return DrawingRuleType.LongSection; }
        }

        protected override Version GetLastPreDrawingRuleAsAttachmentVersion()
        {
            return m_LastPreDrawingRuleAsAttachmentVersion;
        }

        /// <summary>
        /// With 1.20 as the cut-off and 1.21 as current, a task at Version 1.20 keeps its drawing
        /// rule in the inline task property. A task at 1.21 gets it written as a file attachment by
        /// the inherited DrawingRule setter.
        /// </summary>
        protected static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 20);
        protected static readonly Version m_CurrentVersion = new Version(1, 21);
    }
}
