using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using Cyvovo.Beldalio.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	/// <summary>
	/// Implementation of the SlopeSurface tool.
	/// </summary>
	public class SlopeSurfaceTool : CalculationBasisToolBase
	{

        /// <summary>
        /// Built once in the constructor around the same options object, so every later load and
        /// store goes through this one handler.
        /// </summary>
        readonly ConversionFileHandler m_ConversionFileHandler;

        /// <summary>
        ///   Creates a new slope surface tool.
        /// </summary>
        public SlopeSurfaceTool()
            : base(new SlopeSurfaceToolOptions())
        {
             // Options is read here after the base constructor has stored the new options
             // instance, so the handler shares that instance rather than a copy.
             m_ConversionFileHandler = new ConversionFileHandler(Options);
        }

        /// <summary>
        /// Get options
        /// </summary>
        public SlopeSurfaceToolOptions Options
        {
            get
            {
                // The cast holds because the constructor always hands the base a
                // SlopeSurfaceToolOptions.
                return (SlopeSurfaceToolOptions)base.Options;
            }
        }

        /// <summary>
        /// Creates the task serializer used by this tool.
        /// </summary>
        /// <returns>The task serializer.</returns>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new SlopeSurfaceTaskSerializer();
        }

        /// <summary>
        /// Check if this tool is process or basis based.
        /// </summary>
        /// <returns>True if process based, otherwise false.</returns>
        protected override bool IsCalculationBasisProcessBased()
        {
            return true;
        }

        /// <summary>
        /// Setups the sub tools for this tool.
        /// </summary>
        /// <param name="subTools">The sub tools.</param>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            base.SetupSubTools(subTools);
            //Add listener in order to prioritation can follow the requirements 
            SetEventUponCalcBasis(subTools);
        }

        private void SetEventUponCalcBasis(IList<ToolBase> subTools)
        {
            // For updating prioritation dialogue, one listener belongs to CalcbasisTool, which will look up changing while model has been selected and user picking 
            foreach (ToolBase subTool in subTools)
            {
                // The CalcbasisTool identify it self with the followuing id
                if (subTool.ToolID == "CalcBasis")
                {
                    // Only the first sub tool with this id is hooked; the loop stops there, so a
                    // second match would get no listener.
                    subTool.Options.Changed += OnCalcBasicChanged;
                    break;
                }
            }
        }

        private void OnCalcBasicChanged(object sender, EventArgs e)
        {
            FeatureQueryToolOptions options = sender as FeatureQueryToolOptions;
            // If defined, that means prioritation belongs to task based
            if (options == null)
            {
                // Changes raised by any other options type are ignored, and the priority input is
                // left as it was.
                return;
            }

             PriorityControlHelper priorityControlHelper = new PriorityControlHelper();
             // Each selection change rebuilds the priority input from the current selection query
             // against the current model, limited to features.
             priorityControlHelper.SetPrioritationInput(options.SelectionQuery, Options.PriorityControlOptions, Helper.EnsureCurrentModel(), PriorityFilter.Feature);
        }

        /// <summary>
        /// Initializes the options for this tool.
        /// </summary>
        /// <param name="taskSerializer">The task serializer to retrieve the options from.</param>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            var ts = (SlopeSurfaceTaskSerializer)taskSerializer;
            PriorityControlHelper priorityControlHelper = new PriorityControlHelper();
            // Updates are batched so that listeners see one change at EndUpdate instead of one for
            // each field set below.
            Options.BeginUpdate();
            // That means that this tools uses new apiary component, which the internal options needs to initialize first for the availability of berhavior which storing options
            Options.PriorityControlOptions.RepriotizeFeatureListTask =
                ts.RepriotizeFeatureListTaskBasis;

            base.InitializeOptions(taskSerializer);
            m_ConversionFileHandler.InitializeOptions(ts);
            
            Options.Parameter = ts.Parameter;

            // Runs after the base initialization so that the calculation basis query tool already
            // holds the restored selection query.
            priorityControlHelper.InitializePrioritation(
                 m_CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery,
                 ts.RepriotizeFeatureListTaskBasis,
                 ts.UserDefinedOrderForOverlappingTaskBasis,
                 string.Empty,
                 Options.PriorityControlOptions,
                 Helper.EnsureCurrentModel(),
                 PriorityFilter.Feature);

            Options.Phase = ts.Phase;
            Options.MediumText = ts.MediumText;
            Options.GenericAttributeOptions.Deserialize(ts.GenericProperties);
            Options.EndUpdate();
        }

        /// <summary>
        /// Determines whether the tool can select settings.
        /// </summary>
        /// <returns><c>true</c> if the tool can select settings; otherwise, <c>false</c>.</returns>
        public bool CanSelectSettings()
        {
            return true;
        }

        /// <summary>
        /// Select settings
        /// </summary>
        [ActionMethod("Settings", AllowedToRunMethodName = "CanSelectSettings")]
        public void SelectSettings()
        {
            // The dialog edits the priority and generic attribute options objects directly; only
            // phase and text are copied back below.
            var settingsMainForm = new SettingsMainForm(0, Options.Phase, Options.PriorityControlOptions, Options.GenericAttributeOptions,
                                                        Helper.EnsureCurrentModel(), SettingType.PhaseGeneralAndPriority, true);
            
            if (settingsMainForm.ShowDialog() == DialogResult.OK)
            {
                Options.Phase = settingsMainForm.GetPhase();
                // On cancel, phase and text stay as they were, but any direct edits to the shared
                // option objects still remain.
                Options.MediumText = settingsMainForm.GetMediumText();             
            }
        }

        /// <summary>
        /// Store option parameters
        /// </summary>
        /// <param name="serializer"></param>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            base.StoreOptions(serializer);
            // The serializer is taken from the helper rather than the parameter, and it must be a
            // SlopeSurfaceTaskSerializer or the cast throws.
            var ts = (SlopeSurfaceTaskSerializer)Helper.TaskSerializer;
            m_ConversionFileHandler.StoreOptions(ts);
            ts.Parameter = Options.Parameter;
            ts.Medium = Options.Medium;
            ts.MediumText = Options.MediumText;

            ts.Phase = Options.Phase;
            ts.RepriotizeFeatureListTaskBasis = Options.PriorityControlOptions.RepriotizeFeatureListTask;
            PriorityControlHelper priorityControlHelper = new PriorityControlHelper();
            ts.UserDefinedOrderForOverlappingTaskBasis =
                priorityControlHelper.GetTaskOrder(Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);
            ts.GenericProperties = Options.GenericAttributeOptions.Serialize();

            // Storing the options also stamps phase and generic attributes on the current result
            // features, so each save writes to the model as well.
            ConnectPhaseAndGenericAttributeToResultFeature(Options.Phase, Options.GenericAttributeOptions, Options.Medium);
        }

        private void ConnectPhaseAndGenericAttributeToResultFeature(string phase, GenericAttributeOptions genericAttributeOptions, int medium)
        {
            // The model update is always closed in finally, including on the early returns when
            // there is no result query or no features.
            Helper.EnsureCurrentModel().BeginUpdate();
            try
            {
                if (Helper.CurrentTaskResultQuery == null) return;
                
                // The stamping covers every feature the result query returns, not only points
                // despite the variable name.
                var setOfResultPoints = Helper.EnsureCurrentModel().Project.GetFeatures(Helper.CurrentTaskResultQuery, true);
                if (setOfResultPoints == null) return;

                SetPhaseToFeaturesWrapper.SetPhase(setOfResultPoints, phase);
                GenericPropertiesCreator.CreateGenericProperties(setOfResultPoints, genericAttributeOptions);
            }
            finally
            {
                Helper.EnsureCurrentModel().EndUpdate();
            }
        }
    }
}
