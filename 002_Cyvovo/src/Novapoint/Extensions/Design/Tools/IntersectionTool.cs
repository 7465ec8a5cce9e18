/*
 * Design tool for intersection tasks that adds a phase setting and an alignment selection query.
 * These sit on top of the project files, conversion files and process-based calculation basis from
 * the base classes. The query is held in a FeatureQueryTool registered as a subtool, and Enter
 * points it at the current model. InitializeOptions fills the query and the phase from the
 * IntersectionTaskSerializer, and StoreOptions writes both back after the base classes store their
 * own values. The Settings action lets the user change the phase in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public sealed class IntersectionTool : AttachedProjectAndConversionFileToolBase
    {
        private readonly IntersectionOpener m_Opener;
        /// <summary>
        /// Lives as long as the tool; its Options hold the alignment selection between loading and
        /// storing.
        /// </summary>
        private readonly FeatureQueryTool m_AlignmentSelectionQueryTool = new FeatureQueryTool("AlignmentSelection",false, TaskPropertyType.QueryAlignment);

        public IntersectionTool()
            : base(new IntersectionToolOptions(), true)
        {
            m_Opener = new IntersectionOpener();
            Novapoint.TaskPerformerRegistry.Register(m_Opener);
        }

        public new IntersectionToolOptions Options
        {
            get { return ((IntersectionToolOptions)(base.Options)); }
        }

        protected override void Enter()
        {
            base.Enter();
            var model = Helper.EnsureCurrentModel();
            m_AlignmentSelectionQueryTool.Options.CurrentModel = model;
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new IntersectionTaskSerializer();
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            if (taskSerializer == null) throw new ArgumentNullException("taskSerializer");
            // A single update bracket covers base loading, the phase and the query, and EndUpdate
            // runs even if a step throws.
            Options.BeginUpdate();
            try
            {
                // The cast sits inside try, so a serializer of the wrong type still reaches
                // EndUpdate.
                var intersectionTaskSerializer = (IntersectionTaskSerializer) taskSerializer; 
                base.InitializeOptions(taskSerializer);
                Options.Phase = intersectionTaskSerializer.Phase;
                // The stored alignment selection is applied to the query tool's options using the
                // current model and the current task definition.
                SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
                    intersectionTaskSerializer.AlignmentSelection,
                    m_AlignmentSelectionQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
            }
            finally
            {
                Options.EndUpdate();
            }
        }
        
        public bool CanSelectSettings() { return true; }

        [ActionMethod("Settings", AllowedToRunMethodName = "CanSelectSettings")]
        public void SelectSettings()
        {
            SettingsMainForm settingsForm = new SettingsMainForm(0, Options.Phase, null, null, Helper.EnsureCurrentModel(), SettingType.OnlyPhase);
            // The phase changes only when the dialog returns OK; any other result keeps the
            // previous value.
            if (settingsForm.ShowDialog() == DialogResult.OK)
            {
                Options.Phase = settingsForm.GetPhase();
            }
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // The project-file base returns early when options are not dirty, but the alignment
            // query and phase below are written on every call.
            base.StoreOptions(serializer);
            var intersectionTaskSerializer = (IntersectionTaskSerializer) serializer;
            // Projektfil och massgrupper hanteras i AttachedProjectandConversionfileTool 
            intersectionTaskSerializer.AlignmentSelection = m_AlignmentSelectionQueryTool.Options.SelectionQuery;
            intersectionTaskSerializer.Phase = Options.Phase;
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // The base call creates the calculation-basis handler first; the query tool is
            // appended after those subtools.
            base.SetupSubTools(subTools);
            subTools.Add(m_AlignmentSelectionQueryTool);
        }

        protected override bool IsCalculationBasisProcessBased() { return true; }
    }
}
