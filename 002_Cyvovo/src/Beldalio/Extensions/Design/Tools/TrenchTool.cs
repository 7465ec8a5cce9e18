using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Extensions.Design.Handlers;
using Cyvovo.Beldalio.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.IO;
using Medium = Cyvovo.Novapoint.Core.QuadriMediumEnumType;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	/// <summary>
	/// Verb and UI controller for Trench task.
	/// </summary>
	/// We are NOT currently using the 'MediumControlHelper' utilities - as they are NOT currently suited for the trench.
	/// For example MediumControlHelper.Getmedium Should maybe have been using MediumControlHelper.QueryAllSelections as input.
	public class TrenchTool : AlignmentBasedToolBase
	{
		#region Ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="TrenchTool"/> class.
		/// </summary>
		public TrenchTool() : base(new TrenchToolOptions())
		{
			// Any change to the calculation basis query resets the prioritation input from that
			// new selection.
			CalculationBasisHandler.CalcBasisQueryTool.Options.Changed += CalcBasisOptions_Changed;
		}

		#endregion

		#region Actions Methods

		public bool CanSelectSettings()
		{
			return true;
		}

		[ActionMethod("Settings",
			AllowedToRunMethodName = "CanSelectSettings")]
		public void SelectSettings()
		{
			SettingsMainForm settingsMainForm = new SettingsMainForm(Options.Medium, Options.Phase,
				Options.PriorityControlOptions, Options.GenericAttributeOption,
				Helper.EnsureCurrentModel(), SettingType.SpatialGeneralAndPriority, true);
			// Only the phase is copied back on OK; the other settings are passed to the form as
			// option objects.
			if (settingsMainForm.ShowDialog() == DialogResult.OK)
			{
				Options.Phase = settingsMainForm.GetPhase();
			}
		}

		private void CalcBasisOptions_Changed(object sender, EventArgs e)
		{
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

		public TrenchToolOptions Options
		{
			get { return (TrenchToolOptions)base.Options; }
		}
		#endregion	
		/// <summary>
		/// Generate the quantity report.
		/// </summary>
		[ActionMethod(DefaultText = " ", AllowedToRunMethodName = "CanQuantityReportAction")]
		public void QuantityReportAction()
		{
			WaterSewerCmd.GenerateQuantityReport(Helper.CurrentTaskDefinition.GUID.ToString(), Helper.CurrentTaskDefinition.Name, Helper.GetCurrentModel());
		}

		/// <summary>
		/// Quantity report action can run (enabled).
		/// </summary>
		/// <returns><c>true</c> if enabled otherwise <c>false</c>.</returns>
		public bool CanQuantityReportAction()
		{
			// The report needs the external executable, so its absence disables the action before
			// any task state is checked.
			if (!WaterSewerCmd.IsWaterSewerExeExist())
				return false;
			else if (Helper.CurrentTaskDefinition == null)
				return base.IsActive;
			//Check if trench is calculated
			else if (!WaterSewerCmd.IsTrenchCalculated(Helper.CurrentTaskDefinition.GUID.ToString(), Helper.GetCurrentModel()))
				return false;
			else if (Helper.CurrentTaskDefinition != null && Helper.CurrentTaskDefinition.ReadOnly)
				return IsActive;
			else
				return IsActive;
		}

		/// <summary>
		/// Prompt the generate report control and return the DialogResult.
		/// </summary>
		/// <param name="segment"></param>
		/// <returns>The Dialog result.</returns>
		protected virtual GenerateReportOptions ExecuteReport(Segment segment)
		{
			GenerateReportHandler generateReportHandler = new GenerateReportHandler();
			return generateReportHandler.ExecuteReportControl(GenerateReportHandler.WsConfig);
		}

		#region Public non-Action methods

		/// <summary>
		/// Creates the task given a set of data.
		/// </summary>
		/// <param name="taskName">Task name.</param>
		/// <param name="parentTaskFolder">The task folder where to create the task.</param>
		/// <param name="genFile">The physical General File path. Can not be an empty string or <c>null</c>.</param>
		/// <param name="conversionFileToMakeResult">The physical conversion file path.
		/// Typically associated to the General File, will be used to perform the task and make the result
		/// (can not be <c>null</c>).</param>
		/// <param name="conversionFileToGetInput">The physical conversion file path. Typically a different/inherited
		/// model structure than <paramref name="conversionFileToMakeResult"/> and used to query objects
		/// in the general file could be <c>null</c>.</param>
		/// <param name="calcBasis">The calculation basis. Optional, can be <c>null</c></param>
		/// <param name="illustrationObjects">Optional, can be <c>null</c></param>
		/// <returns>The created task type identifier.</returns>
		/// <exception cref="System.ArgumentException">Main project file not found</exception>
		public static int CreateTrenchTask(string taskName, ITaskFolder parentTaskFolder, string genFile,
			string conversionFileToMakeResult, string conversionFileToGetInput, QuadriSelection calcBasis, QuadriSelection illustrationObjects, XmlNodeList trenchFiles)
		{
			// The task folder and the main file are validated before any task definition is
			// created, so bad input leaves no empty task behind.
			if (parentTaskFolder == null)
				throw new ArgumentNullException("parentTaskFolder");
			if (!File.Exists(genFile))
				throw new ArgumentException("Main project file not found", "genFile");

			TrenchTaskSerializer serializer = new TrenchTaskSerializer();
			QuadriTaskDefinition taskDefinition = parentTaskFolder.CreateTaskDefinition(serializer.Definition, taskName);
			// The execution is named by its local creation time at second precision, for example
			// "2001-02-03 04:05:06".
			QuadriTaskExecution execution = taskDefinition.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

			serializer.Initialize(execution);
			// A new task is always stamped with the definition's current version.
			serializer.Version = serializer.Definition.CurrentVersion;
			serializer.ApplyMainProjectFile(genFile);
			serializer.ApplyConversionFileToMakeResult(conversionFileToMakeResult);
			serializer.ApplyConversionFileToGetInput(conversionFileToGetInput);

			m_Log.DebugFormat("Set trench main project file: {0}", genFile);

			// The misc file paths are relative to the main file's folder, with the path root or an
			// empty string as fallbacks.
			string genFileFolder = Path.GetDirectoryName(genFile) ?? Path.GetPathRoot(genFile) ?? string.Empty;
			List<string> trenchMiscFiles = new List<string>();
			// trenchSegment -> trenchData -> files -> file
			foreach (XmlElement file in trenchFiles)
			{
				string relativePath = file.GetAttribute("RelativePath");

				FileInfo tmpFileInfo = new FileInfo(Path.Combine(genFileFolder, relativePath));
				// The full path is compared by exact, case-sensitive string equality, so the main
				// file is skipped only when genFile is written as a matching full path.
				if (String.Equals(genFile, tmpFileInfo.FullName))
				{
					// The main file has already been processed
					continue;
				}
				if (tmpFileInfo.Exists)
				{
					trenchMiscFiles.Add(tmpFileInfo.FullName);
					m_Log.DebugFormat("Adding misc file to trench task. {0}", tmpFileInfo.FullName);
				}
				else
				{
					// A missing misc file is logged and skipped, not treated as an error, so task
					// creation still succeeds.
					m_Log.WarnFormat("Trench misc file don't exist! File: {0}", tmpFileInfo.FullName);
				}


			}
			// The array is always applied, and it is empty when no file qualifies.
			serializer.ApplyMiscProjectFiles(trenchMiscFiles.ToArray());

			// Calc Basic
			if (calcBasis != null)
				serializer.CalculationBasisSelection = calcBasis;

			// illustration Objects
			if (illustrationObjects != null)
				serializer.IllustrationObjectSelection = illustrationObjects;

			return taskDefinition.TaskTypeID;
		}
		#endregion

		#region Override public methods

		/// <summary>
		/// Create a task serializer from the current options.
		/// </summary>
		/// <returns></returns>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new TrenchTaskSerializer();
		}

		/// <summary>
		/// Initializes the options.
		/// </summary>
		/// <param name="taskSerializer">The task serializer to use to initialize the options from.</param>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			TrenchTaskSerializer trenchSerializer = (TrenchTaskSerializer)taskSerializer;
			var priorityControlHelper = new PriorityControlHelper();
			// The flag is set before the base initialization, just as in the terrain tool; the
			// trench does not restore any instance order.
			Options.PriorityControlOptions.RepriotizeFeatureListTask = trenchSerializer.RepriotizeFeatureListTaskBasis;
			base.InitializeOptions(taskSerializer);
			priorityControlHelper.InitializePrioritation(
				CalculationBasisHandler.CalcBasisQueryTool.Options.SelectionQuery,
				trenchSerializer.RepriotizeFeatureListTaskBasis,
				trenchSerializer.UserDefinedOrderForOverlappingTaskBasis,
				"",
				Options.PriorityControlOptions,
				Helper.EnsureCurrentModel(),
				0);
			Options.Phase = trenchSerializer.Phase;
			Options.Medium = trenchSerializer.Medium;
			Options.MediumText = trenchSerializer.MediumText;
			// The generic attributes come back from the same string that StoreOptions writes with
			// Serialize.
			Options.GenericAttributeOption.Deserialize(trenchSerializer.GenericProperties);
		}

		/// <summary>
		/// Should be implemented by derived classes to store the current options in the current task serializer.
		/// </summary>
		/// <param name="serializer">The task serializer custom fields -derived object.</param>
		protected override void StoreOptions(DesignTaskSerializerBase serializer)
		{
			base.StoreOptions(serializer);
			TrenchTaskSerializer trenchSerializer = (TrenchTaskSerializer)serializer;
			trenchSerializer.Phase = Options.Phase;
			trenchSerializer.Medium = Options.Medium;
			trenchSerializer.MediumText = Options.MediumText;
			trenchSerializer.RepriotizeFeatureListTaskBasis = Options.PriorityControlOptions.RepriotizeFeatureListTask;
			var priorityControlHelper = new PriorityControlHelper();
			trenchSerializer.UserDefinedOrderForOverlappingTaskBasis = priorityControlHelper.GetTaskOrder(Options.PriorityControlOptions.UserDefinedOrderForOverlappingTask);
			trenchSerializer.GenericProperties = Options.GenericAttributeOption.Serialize();
		}

		/// <summary>
		/// Confirm the scanner task, a task is either created or updated.
		/// </summary>
		/// <param name="doConfirm">if set to <c>true</c> then confirm otherwise <c>false</c>.</param>
		protected override void Confirm(ref bool doConfirm)
		{
			base.Confirm(ref doConfirm);
			// This runs after the base confirmation, so it acts on the result query of the task
			// that was just confirmed.
			ConnectPhaseAndGenericAttributeToResultFeature(Options.Phase, Options.GenericAttributeOption, Options.Medium);
		}

		protected void ConnectPhaseAndGenericAttributeToResultFeature(string phase, GenericAttributeOptions genericAttributeOptions, int medium)
		{
			// All feature edits are grouped in one model update, and the finally block closes it
			// even on the early returns.
			Helper.EnsureCurrentModel().BeginUpdate();
			try
			{
				if (Helper.CurrentTaskResultQuery == null)
					return;
				QuadriFeatureSet result = Helper.EnsureCurrentModel().Project.GetFeatures(Helper.CurrentTaskResultQuery, true);

				if (result == null)
					return;

				SetPhaseToFeaturesWrapper.SetPhase(result, phase);

				MediumWrapper mediumUtilities = new MediumWrapper();
				// The medium is written only when it equals Medium.None; any other medium leaves
				// the features unchanged.
				if (medium == (int)Medium.None)
				{
					mediumUtilities.SetMedium(result, medium);
				}

				GenericPropertiesCreator.CreateGenericProperties(result, genericAttributeOptions);
			}
			finally
			{
				Helper.EnsureCurrentModel().EndUpdate();
			}
		}


		/// <summary>
		/// Gets a value indicating whether this instance can possible confirm (click OK/Confirm).
		/// </summary>
		/// <returns><c>true</c> if instance can confirm; otherwise, <c>false</c>.</returns>
		protected override bool CanConfirm()
		{
			// A task that fails the AutoCAD-based check cannot be confirmed, whatever the base
			// class would allow.
			if (!CanConfirmAutocadBasedTask())
				return false;

			return base.CanConfirm();
		}
		#endregion

		protected override void OnBeforePerformTask(BeforeTaskPerformArgs args)
		{
			base.OnBeforePerformTask(args);
			// A cancelled or read-only run skips the version check.
			if (args.Cancel || args.UseReadOnlyMode)
			{
				m_Log.Debug($"Exit OnBeforePerformTask. [{args.Cancel}/{args.UseReadOnlyMode}]");
			}
			else
			{
				// When this check returns true, the perform is cancelled.
				if (CheckAutoCadBasedTaskDefinitionVersion(args.TaskBeeingPerformed))
				{
					args.Cancel = true;
				}
			}
		}

		private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	}
}
