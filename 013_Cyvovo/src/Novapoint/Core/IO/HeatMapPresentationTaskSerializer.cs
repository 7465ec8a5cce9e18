/*
 * Declares the heat map presentation task type. The constructor builds its TaskTypeDefinition
 * through the static SetupDefinition and hands it to the base class. The definition lists the
 * drawing rule properties, the source selection and the data-source task, and is stamped with
 * version 1.1.
 */
using System;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    public class HeatMapPresentationTaskSerializer : VRPresentationTaskSerializerBase
    {
        public const string TAG = "HEATMAP_PRESENTATION";

        /// <summary>
        /// SetupDefinition has to be static because a constructor initializer cannot use instance
        /// members. The static version fields it reads are initialized before any instance is
        /// created.
        /// </summary>
        public HeatMapPresentationTaskSerializer()
            : base(SetupDefinition())
        {
        }

        private static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 0);
        private static readonly Version m_CurrentVersion = new Version(1, 1);
        protected override Version GetLastPreDrawingRuleAsAttachmentVersion()
        {
            return m_LastPreDrawingRuleAsAttachmentVersion;
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            var propDefs = new[]
                {
                    m_DrawingRulePathPropDef,
                    m_DrawingRuleTypePropDef,
                    m_SaveDrawingRuleAtTask,
                    m_DrawingRule,
                    m_DrawingRuleAttachment,
                    PresentationTaskSerializerBase.m_SourceSelectionPropDef,
                    PresentationTaskSerializerBase.m_EDSTaskPropDef,
                };

            // Caption and description are fixed English strings here rather than resource lookups.
            return new TaskTypeDefinition(TAG,
                                          "Heat Map Presentation",
                                          "Create and view a presentation of data inside a heat map window.",
                                          ConfigurationResources.TaskType_HeatMap_16,
                                          propDefs, null, false, m_CurrentVersion);
        }
    }
}
