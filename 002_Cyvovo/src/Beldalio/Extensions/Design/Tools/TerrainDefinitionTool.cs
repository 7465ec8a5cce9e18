using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Beldalio.Extensions.Design.Tools.UI;
using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	/// <summary>
	/// Terrain definition is process based and keeps surface priorities together with the highest,
	/// lowest and best quality surface settings.
	/// </summary>
	public class TerrainDefinitionTool : CalculationBasisToolBase
	{
		#region Protected methods

		protected override void Confirm(ref bool doConfirm)
		{
			base.Confirm(ref doConfirm);

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="TerrainDefinitionTool"/> class.
		/// </summary>
		public TerrainDefinitionTool() : base(new TerrainDefinitionOptions())
		{
		}

		/// <summary>
		/// Return the Terrain Definition options.
		/// </summary>
		/// <value>Terrain Definition options.</value>
		public TerrainDefinitionOptions Options
		{
			get { return (TerrainDefinitionOptions)base.Options; }
		}

		/// <summary>
		/// Create a task serializer from the current options.
		/// </summary>
		/// <returns></returns>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new TerrainDefinitionTaskSerializer();
		}

		/// <summary>
		/// Оverrides for this function to decide if the task is of a type that 
		/// scripted process is to be used.
		/// </summary>
		/// <returns>Whether or not it's a process based task.</returns>
		protected override bool IsCalculationBasisProcessBased()
		{
			return true;
		}

		/// <summary>
		/// Initializes the options.
		/// </summary>
		/// <param name="taskSerializer">The task serializer to use to initialize the options from.</param>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			var priorityControlHelper = new PriorityControlHelper();
			// An "as" cast, so a serializer of another type leaves this null and the next line
			// throws NullReferenceException.
			var genericTaskSerializer = taskSerializer as TerrainDefinitionTaskSerializer;
			// The reprioritize flag is set before the base initialization and before
			// InitializePrioritation, which reads the same value from the serializer.
			Options.PriorityControlOptions.RepriotizeFeatureListTask = genericTaskSerializer.RepriotizeFeatureListTaskBasis;

			base.InitializeOptions(taskSerializer);
			// The current model is set before prioritation is initialized, and prioritation uses
			// the model from EnsureCurrentModel.
			Options.CurrentModel = Helper.EnsureCurrentModel();
			priorityControlHelper.InitializePrioritation(
				m_CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery,
				genericTaskSerializer.RepriotizeFeatureListTaskBasis,
				genericTaskSerializer.UserDefinedOrderForOverlappingTaskBasis,
				genericTaskSerializer.UserDefinedOrderForOverlappingInstancesBasis,
				Options.PriorityControlOptions,
				Helper.EnsureCurrentModel(),
				0);

			// The surface settings are read only for versions with a major of 1 or more and a
			// minor above 0, for example 1.1 or 2.3. Versions such as 1.0 and 2.0 keep the option
			// defaults.
			if (genericTaskSerializer.Version.Major >= 1 && genericTaskSerializer.Version.Minor > 0)
			{
				// Add name mapping
				Options.HighestSurface = genericTaskSerializer.HighestSurface;
				Options.LowestSurface = genericTaskSerializer.LowestSurface;
				Options.BestQuality = genericTaskSerializer.BestQuality;
			}
		}

		/// <summary>
		/// Should be implemented by derived classes to store the current options in the current task serializer.
		/// </summary>
		/// <param name="serializer">The task serializer custom fields -derived object.</param>
		protected override void StoreOptions(DesignTaskSerializerBase serializer)
		{
			base.StoreOptions(serializer);
			TerrainDefinitionTaskSerializer terrainDefinitionTaskSerializer = serializer as TerrainDefinitionTaskSerializer;
			var priorityControlHelper = new PriorityControlHelper();
			terrainDefinitionTaskSerializer.CalculationBasisSelection = m_CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery;
			// The instance order is built against the features currently selected for the
			// calculation basis, so it has to be stored after the selection.
			terrainDefinitionTaskSerializer.UserDefinedOrderForOverlappingInstancesBasis = priorityControlHelper.GetOverlappingSurfaceOrder(
				Options.PriorityControlOptions.UserDefinedOrderForOverlappingInstances,
				m_CalculationBasisHandler.CalcBasisQueryTool.Options.CurrentFeatures,
				Options.CurrentModel);
			terrainDefinitionTaskSerializer.UserDefinedOrderForOverlappingTaskBasis = priorityControlHelper.GetTaskOrder(Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);
			terrainDefinitionTaskSerializer.PrioritySelectionTypeBasis = Options.PriorityControlOptions.PrioritySelectionType;
			terrainDefinitionTaskSerializer.RepriotizeFeatureListTaskBasis = Options.PriorityControlOptions.RepriotizeFeatureListTask;
			terrainDefinitionTaskSerializer.RepriotizeFeatureListInstanceBasis = Options.PriorityControlOptions.RepriotizeFeatureListInstance;
			// Add name mapping
			terrainDefinitionTaskSerializer.HighestSurface = Options.HighestSurface;
			// These are always written, while InitializeOptions reads them back only for versions
			// that pass its major/minor check.
			terrainDefinitionTaskSerializer.LowestSurface = Options.LowestSurface;
			terrainDefinitionTaskSerializer.BestQuality = Options.BestQuality;
		}

		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			base.SetupSubTools(subTools);
			// The event is wired after the base class has added its sub tools, because the handler
			// is looked up among them.
			SetEventUponCalcBasis(subTools);
		}

		private void SetEventUponCalcBasis(IList<ToolBase> subTools)
		{
			foreach (var subtool in subTools)
			{
				// The loop only checks that a "CalcBasis" tool exists; the handler is then
				// attached to the first sub tool in the list.
				if (subtool.ToolID == "CalcBasis")
				{
					subTools[0].Options.Changed += OnCalcBasicChanged;
					return;
				}
			}

		}
		private void OnCalcBasicChanged(object sender, EventArgs e)
		{
			// The sender is expected to be FeatureQueryToolOptions; for any other sender the
			// prioritation input is left untouched.
			var CurrentTool = sender as FeatureQueryToolOptions;
			if (CurrentTool != null)
			{
				var priorityControlHelper = new PriorityControlHelper();
				priorityControlHelper.SetPrioritationInput(
					CurrentTool.SelectionQuery,
					Options.PriorityControlOptions,
					Helper.EnsureCurrentModel(),
					0);
			}
		}

		#endregion


		#region Actions

		public bool CanSelectSettings()
		{
			return true;
		}

		[ActionMethod("Settings",
			AllowedToRunMethodName = "CanSelectSettings")]
		public void SelectSettings()
		{
			// Only priority settings are offered; the form receives these options and the current
			// model.
			SettingsMainFormTerrainDefinition settingsMainForm = new SettingsMainFormTerrainDefinition(0, "", Options, null, Helper.EnsureCurrentModel(), SettingType.OnlyPriority, true);
			settingsMainForm.ShowDialog();
		}
		#endregion
	}
}
