/*
 * Extends the conversion-file template upgrade with the reference-line feature condition of
 * alignment-based tasks. The base class drives the sequence: it calls BackupExistingValues before
 * applying a template, ReadFromTemplate while the template is applied, and RollbackExistingValues
 * when applying fails. Each override here runs the base step first and then handles the
 * reference-line condition.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tasks;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Beldalio.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Misc
{
    public class AlignmentBasedUpgradeFromTemplateUtility : ConversionFileUpgradeUtility
    {

        /// <summary>
        /// Reference-line condition saved by BackupExistingValues and put back by
        /// RollbackExistingValues.
        /// </summary>
        private ICondition m_ExistingReferenceLineFeatureCondition;

        public AlignmentBasedUpgradeFromTemplateUtility(ToolOptions toolOptions, TaskSerializerBase templateTaskSerializer, QuadriModel model) 
        : base(toolOptions, templateTaskSerializer, model)
        {
            // Both arguments are type-checked here, so the casting ToolOptions and
            // TemplateTaskSerializer properties below cannot hit an invalid cast later.
            if (!(toolOptions is AlignmentBasedToolOptions))
                throw new ArgumentException("ToolOptions is not of type AlignmentBasedToolOptions", nameof(toolOptions));

            if (!(templateTaskSerializer is AlignmentBasedTaskSerializerBase))
                throw new ArgumentException("Template Task Serializer is not of type AlignmentBasedTaskSerializerBase", nameof(templateTaskSerializer));
        }

        /// <summary>
        /// Hides the base property with a typed view of the same object; the cast succeeds because
        /// the constructor rejected any other type.
        /// </summary>
        public new AlignmentBasedToolOptions ToolOptions => (AlignmentBasedToolOptions)base.ToolOptions;

        public new AlignmentBasedTaskSerializerBase TemplateTaskSerializer => (AlignmentBasedTaskSerializerBase)base.TemplateTaskSerializer;


        protected override void BackupExistingValues()
        {
            base.BackupExistingValues();
            m_ExistingReferenceLineFeatureCondition = ToolOptions.ReferenceLineFeatureCondition;
        }

        protected override void RollbackExistingValues()
        {
            AlignmentBasedToolOptions options = ToolOptions;
            // The base rollback and the condition restore share one BeginUpdate/EndUpdate pair,
            // and the finally block ends the update even if the rollback throws.
            options.BeginUpdate();
            try
            {
                base.RollbackExistingValues();
                options.ReferenceLineFeatureCondition = m_ExistingReferenceLineFeatureCondition;
            }
            finally
            {
                options.EndUpdate();
            }
        }

        protected override void ReadFromTemplate()
        {
            AlignmentBasedToolOptions options = ToolOptions;
            options.BeginUpdate();
            try
            {
                base.ReadFromTemplate();
                // The condition is taken from the template serializer after the base has read its
                // own values.
                options.ReferenceLineFeatureCondition = TemplateTaskSerializer.ReferenceLineCondition;
            }
            finally
            {
                options.EndUpdate();
            }
        }
    }
}
