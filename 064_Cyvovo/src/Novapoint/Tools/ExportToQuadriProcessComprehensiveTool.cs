/*
 * Drives the export process by chaining three sub-tools: it saves to a target, converts the model
 * into an export model, and assigns a CRS. Their option-change events pass the source model and
 * adapter from the save step to the conversion step, and a finished conversion enables the OK
 * button. Confirm writes the converted model through the save tool's selected adapter. Two other
 * entry points run the whole path without that dialog flow: ConfirmAutomaticExport finds an
 * adapter by format name and extension and asks for a file itself, and ConfirmNVDBExport converts
 * into a temporary model and only sets up the task execution. Exit removes the models the tool
 * created from the binder and data manager.
 */
namespace Cyvovo.Novapoint.Tools
{
	using Cyvovo.Core.Application;
	using System.Collections;
	using System.Collections.Generic;
	using Cyvovo.Core.Model;
	using Cyvovo.Core.Selection;
	using Cyvovo.Core.Tools;
	using Cyvovo.Core.UI.Forms;
	using Cyvovo.Novapoint.Core;
	using Cyvovo.Novapoint.Core.Toolkits;
	using Cyvovo.Novapoint.Toolkits;
	using System;
	using System.IO;
	using System.Reflection;
	using Cyvovo.Core.Collections;
	using Cyvovo.Novapoint.Forms;
	using System.Collections.Generic;
	using Cyvovo.Core.IO;
	using Cyvovo.Core.CoordinateOperations;
	using Cyvovo.Core.Exceptions;
	using System.Windows.Forms;
	using Cyvovo.Core.Math;
	using Cyvovo.Novapoint.Core.IO;
	using Cyvovo.Core.UnitTransformation;
	using Cyvovo.Core.UnitTransformationWrapper;
    using Cyvovo.Core.UnitConfiguration;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Export the model to a file through a format adapter.
    /// </summary>
    public class ExportToQuadriProcessComprehensiveTool : TaskPerformerComprehensiveTool
    {
		#region Fields

		/// <summary>
		/// The sub-tools are created in SetupSubTools, and every other member reads their Options,
		/// so SetupSubTools must have run before Enter, Confirm or the Confirm* methods are used.
		/// </summary>
		private SaveToQuadriTool m_SaveToQuadriTool;
		private ConvertModelTool m_ConvertModelTool;
		private AssignCrsTool m_AssignCrsTool;
		/// <summary>
		/// This is false on each Enter and becomes true only when the conversion tool reports a
		/// completed conversion. CanConfirm combines it with the base check.
		/// </summary>
		private bool m_CanConfirm;

		private Collection<UiWindowBase> m_Windows = new Collection<UiWindowBase>();

		#endregion

		// ********************************************************************************

		#region Constructor

		/// <summary>
		/// Standard Constructor.
		/// </summary>
		public ExportToQuadriProcessComprehensiveTool()
		{
		}

        #endregion

        #region ToolBase overrides
        /// <summary>
        /// Reimplemented from ToolBase::Enter. This function is called when the tool becomes active. Use
        /// this function to setup options, view anything needed when the tool starts, etc.
        /// </summary>
        protected override void Enter()
		{
			// Readiness is reset on every activation, so a conversion finished in an earlier
			// session cannot enable OK before the user converts again.
			InitializeFunctionReadiness();
			base.Enter();
		}

		/// <summary>
		/// Reimplemented from ToolBase::Exit. This function is called when the tool gets deactivated.
		/// </summary>
		protected override void Exit()
		{
			// Models are detached before the base exit runs, while the sub-tool options still hold
			// references to them.
			CleanupModels();
			base.Exit();
		}

		/// <summary>
		/// Setup 
		/// </summary>
		/// <param name="subTools"></param>
		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			// The convert field is typed as ConvertModelTool but holds the export-specific
			// subclass. The sub-tools are added in save, convert, CRS order.
			m_SaveToQuadriTool = new SaveToQuadriTool();
			m_ConvertModelTool = new ConvertExportModelTool();
			m_AssignCrsTool = new AssignCrsTool();

			subTools.Add(m_SaveToQuadriTool);
			subTools.Add(m_ConvertModelTool);
			subTools.Add(m_AssignCrsTool);

			// These subscriptions link the sub-tools. A change to the save options pushes the
			// model and adapter into the convert options, and a change to the convert options may
			// enable confirmation.
			m_SaveToQuadriTool.Options.Changed += SaveToQuadriOptionsChanged;
			m_ConvertModelTool.Options.Changed += ConvertModelOptionsChanged;
			m_AssignCrsTool.Options.Changed += AssignCrsOptionsChanged;
		}

		private void InitializeFunctionReadiness()
		{
			m_CanConfirm = false;
		}

		/// <summary>
		/// Create and return the appropriate Task Serializer.
		/// </summary>
		/// <returns>The Task Serializer.</returns>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new ExportProcessTaskSerializer();
		}

		/// <summary>
		/// Initialize the options from an existing Task.
		/// </summary>
		/// <param name="taskSerializer">The Task Serializer, as an object of class TaskSerializerBase.</param>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			// No version in the task to test against, so we initialize the tool as if it's a "default" preconfig
			SaveToQuadriToolOptions saveToQuadriOptions = m_SaveToQuadriTool.Options;

			// The `as` cast gives null for any other serializer type, and DeserializeFilename then
			// returns without touching the options.
			ExportProcessTaskSerializer specificTaskSerializer = taskSerializer as ExportProcessTaskSerializer;

			// The stored file name is appended to the save options' file list, which Confirm later
			// reads at index 0.
			DeserializeFilename(specificTaskSerializer, saveToQuadriOptions);

			// This means we have a USER PRECONFIG file
			if (Helper.CurrentTaskDefinition != null)
			{
				// Then, we do not allow file dialog calls
				saveToQuadriOptions.AutomaticSaveFileDialog = false;
			}
		}

		// ---------------------------------------------------------------------

		/// <summary>
		/// This function is executed whenever the tool can be confirmed or not (when the user presses the "OK" button if enabled).
		/// </summary>
		protected override bool CanConfirm()
		{
			// OK is enabled only when the base tool allows it and a conversion has completed since
			// the last Enter.
			return base.CanConfirm() && m_CanConfirm;
		}

		/// <summary>
		/// The order matters here. The file name is stored in the task serializer first, then the
		/// conversion query is stored on the execution, then the adapter's writer UI may cancel the
		/// export, and only after that is the converted result model written.
		/// </summary>
		protected override void Confirm()
		{
			// Setup/ensure task execution instances etc
			QuadriTaskExecution execution = Helper.EnsureTaskExecution(true);
			// This is a direct cast, so a task serializer of another type throws
			// InvalidCastException here instead of being skipped.
			ExportProcessTaskSerializer tmpDataSerializer = (ExportProcessTaskSerializer)Helper.TaskSerializer;
			SaveToQuadriToolOptions saveToQuadriOptions = m_SaveToQuadriTool.Options;

            AssignCrsToolOptions crsOptions = m_AssignCrsTool.Options;
            // Serialize the filename
            SerializeFilename(tmpDataSerializer, saveToQuadriOptions);

            // Set the query on our task execution
            execution.ResultQuery = m_ConvertModelTool.Options.SourceFeaturesResultQuery;

            // Determine the writer and its options
            ImExFormatAdapterOptionsBase adapterOptions = saveToQuadriOptions.SelectedAdapter.CreateWriterOptions();

            // If the adapter has a writer UI and the user dismisses it, Confirm returns after the
            // file name and query have already been recorded, but nothing is written.
            if (saveToQuadriOptions.SelectedAdapter.HasWriterUserInterface() &&
                !(saveToQuadriOptions.SelectedAdapter).ShowWriterUserInterface(adapterOptions))
            {
                return;
            }

            // The writer targets the first entry of the save options' file-name list.
            ImExFormatWriterBase writer = saveToQuadriOptions.SelectedAdapter.CreateWriter();

            // At this point, we are ok to write
            adapterOptions.FileInfo = new FileInfo(saveToQuadriOptions.SaveFileName[0]);

            ConvertModelToolOptions convertModelOptions = m_ConvertModelTool.Options;

            // The writer receives the conversion result, not the source model, so a conversion
            // must have filled ResultModel before this point.
            writer.Model = (ObjectModel)convertModelOptions.ResultModel;
            writer.Write(adapterOptions);
        }

        /// <summary>
        /// This runs a full export without the sub-tool dialog. It checks the inputs, converts the
        /// binder's active model with the adapter that matches both format name and extension, then
        /// shows the adapter's writer UI and a save dialog filtered by the given filter. It returns
        /// true only when a file was written. Each early exit logs a message and returns false.
        /// </summary>
        public bool ConfirmAutomaticExport(string filter, string supportedFormatName, string extension) {
            // this must be SOSIImporter / WellKnownTextExportAdapter
            if (supportedFormatName == null || extension == null) {
                // A missing format name or extension is logged as fatal, and the method stops
                // before touching any model.
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(Cyvovo.Novapoint.Properties.Resources.FormatNotSupportedText);
                return false;
            }

            // The binder, its active model and that model's task root must all exist. Otherwise
            // there is nothing to export and a warning is logged.
            if (Novapoint.CurrentBinder == null ||
                Novapoint.CurrentBinder.ActiveModel == null ||
                Novapoint.CurrentBinder.ActiveModel.TaskRoot == null) {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Cyvovo.Novapoint.Properties.Resources.NoDataToExportText);
                return false;
            }

            // A project with zero features is rejected before any conversion model is created.
            if (Novapoint.CurrentBinder.ActiveModel.Project.GetFeatureCount() == 0) {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Cyvovo.Novapoint.Properties.Resources.NoFeaturesText);
                return false;
            }

            ConvertModelToolOptions convertModelOptions = m_ConvertModelTool.Options;

            convertModelOptions.Model = Novapoint.CurrentBinder.ActiveModel;

            var adapter = getAdapter(supportedFormatName, extension) as ImExNovapoint.ImExNovapointFormatAdapterBase;

            // The result model is built by the export policy for the adapter found above, and a
            // null result ends the export with a warning naming the format.
            convertModelOptions.ResultModel = ExportModelPolicies.CreateModelForExport(adapter);

            if (convertModelOptions.ResultModel == null) {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Cyvovo.Novapoint.Properties.Resources.UnableToCreateText + " : " + supportedFormatName);
                return false;
            }

            // Manual-convert settings are applied before Convert runs, and a failed conversion
            // returns false without a log message from this method.
            m_ConvertModelTool.SetOptionsForManualConvert();

            bool conversionSuccess = m_ConvertModelTool.Convert();

            if (!conversionSuccess) {
                return false;
            }

            // An empty conversion only logs a warning. The export still continues and may write a
            // file without features.
            if (!m_ConvertModelTool.Options.DidLastConversionProdAnyFeatures) {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Cyvovo.Novapoint.Properties.Resources.NoFeaturesConvertedText);
            }

            // Setup/ensure task execution instances etc
            QuadriTaskExecution execution = Helper.EnsureTaskExecution(true);
            ExportProcessTaskSerializer tmpDataSerializer = (ExportProcessTaskSerializer)Helper.TaskSerializer;

            // The execution's result query comes from the conversion just run, so it describes the
            // source features that were converted.
            execution.ResultQuery = m_ConvertModelTool.Options.SourceFeaturesResultQuery;

            // Determine the writer and its options
            ImExFormatAdapterOptionsBase adapterOptions = adapter.CreateWriterOptions();

            // Cancelling the adapter's writer UI returns false after the conversion has already
            // happened.
            if (adapter.HasWriterUserInterface() && !(adapter).ShowWriterUserInterface(adapterOptions)) {
                return false;
            }

            ImExFormatWriterBase writer = adapter.CreateWriter();

            writer.Model = (ObjectModel)convertModelOptions.ResultModel;

            // The file is chosen by the user here, not taken from the save options. Cancelling the
            // dialog returns false and nothing is written.
            SaveFileDialog sfDialog = new SaveFileDialog();
            sfDialog.Filter = filter;

            if (DialogResult.OK == sfDialog.ShowDialog(ApplicationBase.Instance.MainForm)) {
                adapterOptions.FileInfo = new FileInfo(sfDialog.FileName);
                writer.Write(adapterOptions);
                return true;
            }
            return false;
        }

        /// <summary>
        /// This converts the data manager's active model into a temporary model created by the
        /// export policy. It registers that model in the binder and, if the conversion produced
        /// features, resets the task serializer and prepares the task execution. It returns true
        /// only in that case and writes no file itself.
        /// </summary>
        public bool ConfirmNVDBExport() {
            bool success = false;
            ConvertModelToolOptions convertModelOptions = m_ConvertModelTool.Options;
            convertModelOptions.Model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            string fileName = convertModelOptions.Model.Name + "_Exported.QuadriModel";
            convertModelOptions.ResultModel = ExportModelPolicies.CreateTemporaryModelForNVDBExport();

            // The Contains check keeps the temporary model from being added to the binder's model
            // list twice across repeated calls.
            if (!Novapoint.CurrentBinder.Models.Contains(convertModelOptions.ResultModel)) {
                Novapoint.CurrentBinder.Models.Add(convertModelOptions.ResultModel);
            }

            m_ConvertModelTool.SetOptionsForManualConvert();
            m_ConvertModelTool.Convert();

            // Success depends only on whether the last conversion produced features. The boolean
            // returned by Convert is not consulted.
            if (m_ConvertModelTool.Options.DidLastConversionProdAnyFeatures) {
                // Setup/ensure task execution instances etc
                ExportProcessTaskSerializer dataSerializer = new ExportProcessTaskSerializer();
                // A fresh serializer replaces the helper's before EnsureTaskExecution is called,
                // so no earlier task state is carried into this export.
                Helper.ResetTaskSerializer(dataSerializer);
                QuadriTaskExecution execution = Helper.EnsureTaskExecution(true);
                execution.ResultQuery = m_ConvertModelTool.Options.SourceFeaturesResultQuery;
                success = true;
            }
            return success;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the <see cref="TaskPerformerVerb"/> describing the functionality that the tool executes.
        /// </summary>
        public override TaskPerformerVerb Verb
        {
			get
			{
				return TaskPerformerVerb.Export;
			}
		}

		#endregion

		#region Private Methods
		private void SaveToQuadriOptionsChanged(object sender, EventArgs e)
		{
			SaveToQuadriToolOptions saveToQuadriOptions = m_SaveToQuadriTool.Options;
			ConvertModelToolOptions convertModelOptions = m_ConvertModelTool.Options;
			AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;

            // Only the save-to-convert transfer runs here. The CRS options are read but not
            // changed.
            TransferModelsToConvertTool(saveToQuadriOptions, convertModelOptions);
		}

		private void ConvertModelOptionsChanged(object sender, EventArgs e)
		{
			ConvertModelToolOptions convertModelOptions = m_ConvertModelTool.Options;
			AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;

			TransferModelsToCrsTool(convertModelOptions, assignCrsOptions);

			// This only ever sets the flag to true. A later change that clears ConversionCompleted
			// leaves OK enabled until the next Enter.
			if (convertModelOptions.ConversionCompleted)
			{
				m_CanConfirm = true;
			}
		}

		private void AssignCrsOptionsChanged(object sender, EventArgs e)
		{
			AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;
		}

        /// <summary>
        /// This looks up the adapter manager service, takes the adapters registered for the
        /// extension, and returns the first one whose SupportedFormatName equals the requested name
        /// exactly (case-sensitive). For example, if two adapters share the extension and only the
        /// second has the matching name, the second is returned. If none match, the result is null.
        /// </summary>
        protected ImExFormatAdapterBase getAdapter(string supportedFormatName, string extension) {
            ImExAdapterManager adapterManager = (ImExAdapterManager) ApplicationBase.Instance.GetService(typeof(ImExAdapterManager));
            System.Collections.Generic.List<ImExFormatAdapterBase> adapters = adapterManager.FindAdaptersForExtension(extension);

            foreach (ImExFormatAdapterBase adapter in adapters) {
                if (adapter.SupportedFormatName == supportedFormatName) {
                    return adapter;
                }
            }
            return null;
        }

		private void SerializeFilename(ExportProcessTaskSerializer serializer, SaveToQuadriToolOptions options)
		{
			if (serializer == null || options == null)
			{
				return;
			}

			// Only the first file name in the list is stored in the task, even when the list holds
			// several.
			serializer.FileName = options.SaveFileName[0];
		}

		private void DeserializeFilename(ExportProcessTaskSerializer serializer, SaveToQuadriToolOptions options)
		{
			if (serializer == null || options == null)
			{
				return;
			}

			string copy0 = serializer.FileName;

			string test = serializer.FileName;

			// The name is appended, not substituted. If the list already has entries, index 0
			// keeps the earlier name, and repeated calls add duplicates.
			options.SaveFileName.Add(serializer.FileName);
		}

		/// <summary>
		/// The save tool's model is removed from the binder and data manager only if the data
		/// manager holds it, but it is disposed and cleared in every case. The conversion result is
		/// only unregistered, not disposed. The CRS tool's model list is emptied last.
		/// </summary>
		private void CleanupModels()
		{
			SaveToQuadriToolOptions saveToQuadriOptions = m_SaveToQuadriTool.Options;
			ConvertModelToolOptions convertModelOptions = m_ConvertModelTool.Options;

			if (saveToQuadriOptions.Model != null)
			{
				if (ApplicationBase.DataManager.Models.Contains(saveToQuadriOptions.Model))
				{
					Novapoint.CurrentBinder.Models.Remove(saveToQuadriOptions.Model);
					ApplicationBase.DataManager.Models.Remove(saveToQuadriOptions.Model);
				}

				saveToQuadriOptions.Model.Dispose();
				saveToQuadriOptions.Model = null;
			}

			if (convertModelOptions.ResultModel != null && ApplicationBase.DataManager.Models.Contains(convertModelOptions.ResultModel))
			{
				Novapoint.CurrentBinder.Models.Remove(convertModelOptions.ResultModel);
				ApplicationBase.DataManager.Models.Remove(convertModelOptions.ResultModel);
			}


			AssignCrsToolOptions assignCrsOptions = m_AssignCrsTool.Options;
			assignCrsOptions.Models.Clear();
		}

		/// <summary>
		/// Null options make this a no-op. An existing convert model is never overwritten, so the
		/// first model supplied wins. The adapter is copied only once at least one save file name
		/// exists.
		/// </summary>
		private void TransferModelsToConvertTool(SaveToQuadriToolOptions fileOptions, ConvertModelToolOptions convertOptions)
		{
			if (fileOptions == null || convertOptions == null)
			{
				return;
			}

			if (convertOptions.Model == null)
			{
				convertOptions.Model = fileOptions.Model as QuadriModel;
			}

			if (fileOptions.SaveFileName != null &&
				fileOptions.SaveFileName.Count > 0)
			{
				convertOptions.Adapter = fileOptions.SelectedAdapter;
			}
		}

		private void TransferModelsToCrsTool(ConvertModelToolOptions convertOptions, AssignCrsToolOptions crsOptions)
		{
			if (convertOptions != null)
			{
			}
		}
		#endregion
	}
}
