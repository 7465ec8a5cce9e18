/*
 * Configures a watershed task with a single CalcBasis feature query sub-tool. SetupSubTools
 * creates the sub-tool, Enter binds it to the current model, InitializeOptions loads the stored
 * selection into it, and Confirm copies its query into the task serializer after making sure a
 * task execution exists.
 */
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class WatershedTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Null until SetupSubTools runs, so Enter, InitializeOptions and Confirm depend on that
        /// call coming first.
        /// </summary>
        FeatureQueryTool m_CalcBasisQueryTool = null;

        public WatershedTool()
        { }

        /// <summary>
        /// Activation requires only a current model.
        /// </summary>
        public override bool CanActivate(ToolActivationArgs args)
        {
            QuadriModel currentModel = Helper.GetCurrentModel();
            return (currentModel != null);
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new WatershedTaskSerializer();
        }

        protected override void Enter()
        {
            base.Enter();
            m_CalcBasisQueryTool.Options.CurrentModel = Helper.EnsureCurrentModel();
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_CalcBasisQueryTool = new FeatureQueryTool("CalcBasis", false, TaskPropertyType.Watershed);
            subTools.Add(m_CalcBasisQueryTool);
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            WatershedTaskSerializer serializer = (WatershedTaskSerializer)taskSerializer;
            
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.CalcBasisSelection,
                m_CalcBasisQueryTool.Options, Helper.EnsureCurrentModel(), Helper.CurrentTaskDefinition);
        }
        protected override void Confirm()
        {
            QuadriTaskExecution execution = Helper.EnsureTaskExecution(true);
            WatershedTaskSerializer serializer = (WatershedTaskSerializer)Helper.TaskSerializer;

            // The query is passed to Assign on the serializer's existing selection object rather
            // than set as a new reference.
            serializer.CalcBasisSelection.Assign(m_CalcBasisQueryTool.Options.SelectionQuery);
        }

        public override TaskPerformerVerb Verb
        {
            get { return Cyvovo.Novapoint.Core.TaskPerformerVerb.Watershed; }
        }
    }
}
