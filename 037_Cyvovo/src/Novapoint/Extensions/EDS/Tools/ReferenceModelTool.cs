/*
 * Lets the user choose a file, either from local disk or downloaded through a connection service
 * client, and reads it into a separate reference model stored beside the current model. The
 * selection actions fill one shared ReferenceModelToolOptions instance with the files, format
 * adapter, task name and coordinate-system data. CanConfirm checks that state, and ConfirmAsync
 * reads the files into the reference model, transforming them first if needed, then saves the
 * model and serializes the options into the task. Edit tasks enter through InitializeOptions,
 * which restores saved options. Exit resets the options before handing control back to the base
 * tool.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
	public class ReferenceModelTool : TaskPerformerComprehensiveTool
	{
		private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The manager creates, looks up and removes reference models through the application's
		/// data manager. The same instance is passed to the task result provider built in the
		/// constructor.
		/// </summary>
		private readonly ReferenceModelManager m_ReferenceModelManager = new ReferenceModelManager(ApplicationBase.DataManager);
		private readonly ReferenceModelTaskResultProvider m_TaskResultProvider;
		/// <summary>
		/// Cleared when a selection finds an existing reference task with the same name, and set
		/// again only in Enter, so a duplicate blocks confirmation until the tool is entered again.
		/// </summary>
		private bool m_CanConfirm;

		public ReferenceModelTool()
			: base(new ReferenceModelToolOptions())
		{
			m_TaskResultProvider = new ReferenceModelTaskResultProvider(m_ReferenceModelManager);
			// The provider is registered only when a TaskPerformerRegistry service is available;
			// otherwise it is created but never registered.
			var taskPerformerRegistry = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) as TaskPerformerRegistry;
			if (taskPerformerRegistry != null)
			{
				taskPerformerRegistry.Register(m_TaskResultProvider);
			}
			Options.Reset();
		}

		public override bool IsAsyncEnabled
		{
			get { return true; }
		}

		public override TaskPerformerVerb Verb
		{
			get { return TaskPerformerVerb.Read; }
		}

		private ReferenceModelToolOptions Options
		{
			get { return (ReferenceModelToolOptions)base.Options; }
		}

		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{
			// Only a ReferenceModelTaskSerializer starts the edit path; any other serializer
			// leaves the options untouched. Setting IsEditTask makes ConfirmAsync evaluate CRS
			// again and, for connection imports, fetch the files again, and it makes the selection
			// actions skip the duplicate-name check.
			var refModelSerializer = taskSerializer as ReferenceModelTaskSerializer;
			if (refModelSerializer != null)
			{
				Options.BeginUpdate();
				Options.CurrentModel = Helper.EnsureCurrentModel();
				Options.IsEditTask = true;
				ReferenceModelHelper.DeserializeOptions(Options, refModelSerializer);
				Options.EndUpdate();
			}
		}

		protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
		{
		}

		protected override bool CanConfirm()
		{
			// Returns true only when the base allows it, no duplicate was found, at least one file
			// is selected and no asynchronous confirm is running.
			if (!base.CanConfirm())
			{
				return false;
			}
			if (!m_CanConfirm)
			{
				return false;
			}
			if (Options.Files == null || !Options.Files.Any())
			{
				return false;
			}
			if (IsAsyncConfirmInAction)
			{
				return false;
			}
			if(Options != null)
				return true;
			return false;
		}

		protected override void Confirm(ref bool doConfirm)
		{
			// The synchronous confirm always sets doConfirm to false; reading and saving happen in
			// ConfirmAsync.
			doConfirm = false;
		}

		protected override async Task<bool> ConfirmAsync()
		{
			// While this flag is set, CanConfirm returns false, which blocks a second confirm. The
			// finally block clears it on every exit path, including the early returns.
			IsAsyncConfirmInAction = true;
			bool createModel = false;
			try
			{
				Helper.EnsureTaskExecution(true);
				Helper.CurrentTaskDefinition.Name = Options.TaskName;
				// The reference model is fetched before reading so that the readers below have a
				// target model.
				Options.RefModel = m_ReferenceModelManager.GetModel(Options, Helper.CurrentTaskDefinition);
				var userLogger = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
				

				// When no CRS data exists yet, the first file is evaluated now, and a failed
				// evaluation ends the confirm with false.
				if (Options.CrsOptions == null)
				{
					if (!ReferenceModelHelper.EvaluateFileCrs(Options.Files[0], Options))
					{
						return false;
					}
				}

				// For an edited task that came from a connection, the files are fetched again and
				// LocalFilePath is rebuilt from the new file list.
				if (Options.IsEditTask && Options.ImportFromConnection)
				{
					createModel = await ReferenceModelHelper.ReReadFilesFromBrimetoConnect(Options);
					Options.LocalFilePath = ReferenceModelHelper.GetFilePath(Options.Files);
				}

				//Evaluate CRS again if edit task
				if (Options.IsEditTask && !ReferenceModelHelper.EvaluateFileCrs(Options.Files[0], Options))
				{
					IsAsyncConfirmInAction = false;
					return false;
				}
				 
				// The transformation path reads, transforms and copies the files through the
				// helper. Otherwise the files are read straight into RefModel with the chosen
				// adapter and reader options, and the read is reported to the user log.
				if (Options.CrsOptions.IsTransformationNeeded)
				{
					createModel = ReferenceModelHelper.ReadTransformAndCopyFiles(Options);
				}
				else
				{
					createModel = FileToModelUtilities.ReadFiles(Options.Files, Options.Adapter, Options.ReaderOptions, Options.RefModel);
					userLogger.InfoFormat(Resources.FileReadIntoReferenceModel, Options.LocalFilePath);
				}

				// The model is saved and the options serialized only when reading reported
				// success, so a failed read leaves the task serializer unchanged.
				if (createModel)
				{
					Options.RefModel.Save();
					// The cast expects Helper.TaskSerializer to be the
					// ReferenceModelTaskSerializer that CreateTaskSerializer returns.
					var taskSerializer = (ReferenceModelTaskSerializer)Helper.TaskSerializer;
					ReferenceModelHelper.SerializeOptions(Options, ref taskSerializer);
				}
			}
			catch (Exception ex)
			{
				// An IOException is logged and swallowed, so the method returns whatever
				// createModel held when it was thrown. Every other exception is rethrown.
				if (ex is IOException)
				{
					m_Log.ErrorFormat(ex.Message);
				}
				else
				{
					throw;
				}
				
			}
			finally
			{
				IsAsyncConfirmInAction = false;
			}

			return createModel;
		}

		private bool IsReferencePresent()
		{
			// Searches every task definition in the current model for one tagged as a reference
			// model whose name equals Options.TaskName. Both selection actions use this as their
			// duplicate check.
			return Options.CurrentModel.TaskTree.TaskIndex.All
						.OfType<QuadriTaskDefinition>()
						.Where(td => td.TaskTypeTag == "ReferenceModel")
						.Any(task => task.Name == Options.TaskName);
		}

		private string GetFilePath(System.Collections.ObjectModel.Collection<string> files)
		{
			return ImportSerializeDeserializeToolkit.SerializeFilenames(files);
		}

		private string CreateTaskName()
		{
			if (!Options.Files.Any())
			{
				return String.Empty;
			}
			Options.TaskName = "Reference_Model_" + Path.GetFileNameWithoutExtension(Options.Files[0]);
			return Options.TaskName;
		}

		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new ReferenceModelTaskSerializer();
		}

		protected override void Enter()
		{
			// Entering turns confirmation back on and binds the options to the current model,
			// which ModelPath and the duplicate check read.
			base.Enter();
			m_CanConfirm = true;
			Options.CurrentModel = Helper.EnsureCurrentModel();
		}

		protected override void Exit()
		{
			Options.Reset();
			if (Helper.CurrentTaskDefinition == null && Options.RefModel != null)
			{
				m_ReferenceModelManager.RemoveModel(Options.RefModel);
			}

			base.Exit();
		}

		public bool CanSelectFile()
		{
			return true;
		}

		public bool CanSelectConnections()
		{
			// Connection selection is offered only when at least one connection service client is
			// registered.
			return  ApplicationBase.DataManager.ConnectionServiceClients.Count > 0;
		}

		[ActionMethod("SelectFile", "Select reference model file", "CanSelectFile")]
		public async Task<bool> SelectFile()
		{
			// Clears the adapter, files, CRS and connection state from an earlier pick. The
			// current model, reference model, model name and edit flag are kept.
			Options.ResetPrevSelection();
			ImExNovapointFormatAdapterBase adapter0 = null;
			Collection<string> files = null;
			FileToModelUtilities.SelectFileAndAdapter(out files, out adapter0);

			// An empty file list means nothing was chosen, and the action returns false without
			// changing the adapter.
			if (!files.Any())
			{
				return false;
			}

			Options.Files = files;
			Options.LocalFilePath = ReferenceModelHelper.GetFilePath(Options.Files);
			// The model name is the prefix plus the first file name without its extension. For
			// example, "C:\data\road.xml" gives "Reference_Model_road".
			Options.ModelName = "Reference_Model_" + Path.GetFileNameWithoutExtension(Options.Files[0]);

			Options.TaskName = ReferenceModelHelper.CreateTaskName(files);

			// A new task refuses a name already used by a reference task in the model, and the
			// failure is reported to the user log. Edit tasks skip this check.
			if (!Options.IsEditTask)
			{
				if (this.IsReferencePresent())
				{
					m_CanConfirm = false;
					var userLogger = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
					userLogger.ErrorFormat(Resources.FileExists, Options.Files[0]);
					return false;
				}
			}


			// EvaluateFileFormat takes the list by ref and may replace it, so Options.Files is
			// assigned again from the returned list.
			if (!FileToModelUtilities.EvaluateFileFormat(adapter0, ref files))
			{
				return false;
			}

			Options.Files = files;
			Options.Adapter = adapter0;
			// CRS data is computed from the first file here, but its boolean result does not
			// change this action's return value.
			ReferenceModelHelper.EvaluateFileCrs(files[0], Options);

			return true;
		}
		[ActionMethod("SelectBrimetoFile", "Select reference from Brimeto Connect", "CanSelectFile")]
		public async Task<bool> SelectBrimetoFile() 
		{
			Options.ResetPrevSelection();
			
			var handlingPolicies = new FileHandlingPolicies(ServiceManager.Instance);
			var fileFilters = handlingPolicies.FileToolkit.GetAdapterFilters();
			var dataManager = ApplicationBase.DataManager;
			// The client is looked up by name. If it is missing, the user is told and the action
			// ends with only the earlier reset applied.
			var brimetoConnectClient = dataManager.GetConnectionServiceClient("BrimetoConnect");

			if (brimetoConnectClient == null)
			{
				var userLogger = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
				userLogger.ErrorFormat(Resources.UnableToGetConnection, "BrimetoConnect");
				return false;
			}
			var connectAccessController = new ConnectAccessController(brimetoConnectClient);
			var result = await connectAccessController.SelectFileFromTcAsync(fileFilters);
			// An empty first item means no file was chosen in the remote dialog.
			if (result.Item1 == String.Empty)
			{
				return false;
			}
				
			Collection<string> files = new Collection<string> { result.Item1 };
			//Check for dublicate task of ReferenceModels
			Options.TaskName = ReferenceModelHelper.CreateTaskName(files);
			if (!Options.IsEditTask)
			{
				if (this.IsReferencePresent())
				{
					m_CanConfirm = false;
					var userLogger = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
					userLogger.ErrorFormat(Resources.FileExists, files[0]);
					return false;
				}
			}
			// After the download, Item1 is taken as the path of the downloaded file and replaces
			// the remote selection in Options.Files.
			result = await connectAccessController.DownloadSelectedFile();
			Options.Files = new System.Collections.ObjectModel.Collection<string> { result.Item1 };
			files = Options.Files;
			// The project, folder list and ImportFromConnection flag are stored with the options.
			// ConfirmAsync checks ImportFromConnection on edit tasks to fetch the files again.
			Options.ConnectedProject = connectAccessController.GetSelectedProjectName();
			Options.ConnectedFolders = connectAccessController.GetObjectPathListFromSecond();
			Options.ImportFromConnection = true;
			//Check extension
			var extension = connectAccessController.GetSelectedFilter();
			if (string.IsNullOrEmpty(extension))
			{
				return false;
			}
			var adapter0 = handlingPolicies.FileToolkit.AdapterManager.FindAdapterWithFilter(extension) as ImExNovapointFormatAdapterBase;

			if (!FileToModelUtilities.EvaluateFileFormat(adapter0, ref files))
			{
				return false;
			}
			
			Options.Adapter = adapter0;
			Options.Files = files;
			Options.LocalFilePath = ReferenceModelHelper.GetFilePath(Options.Files);
			Options.ModelName = "Reference_Model_" + Path.GetFileNameWithoutExtension(Options.Files[0]);
			Options.ConnectedServiceProvider = brimetoConnectClient.ServiceClientType;
			
			// Unlike SelectFile, this action returns the result of the CRS evaluation.
			return ReferenceModelHelper.EvaluateFileCrs(files[0], Options);
		}

		private bool IsAsyncConfirmInAction
		{
			get;
			set;
		}
		
		[ActionMethod("SelectConnection", "Select reference model file from one of the connected service providers", "CanSelectConnections")]
		public void SelectConnection()
		{
			
		}
	}

	/// <summary>
	/// Holds the selection and model state shared by ReferenceModelTool and the helper that
	/// serializes it. The field-backed properties call NotifyChange only when the assigned value
	/// differs from the stored one.
	/// </summary>
	public class ReferenceModelToolOptions : ToolOptions
	{
		private ImExNovapointFormatAdapterBase m_Adapter;
		private QuadriModel m_Model;
		private QuadriModel m_RefModel;
		private ReadOptionsBase m_ReaderOptions;
		private System.Collections.ObjectModel.Collection<string> m_Files;

		public ReferenceModelToolOptions()
		{
		}

		public override void Reset()
		{
			// Clears the models, adapter, files, model name, reader options, edit flag and
			// connection data. CrsOptions, TaskName and IsShowReaderUIActivated are not touched
			// here.
			this.BeginUpdate();

			m_Model = null;
			m_RefModel = null;
			m_Adapter = null;

			LocalFilePath = String.Empty;
			ModelName = String.Empty;
			FileCrs = null;
			IsTransformed = false;
			ImportFromConnection = false;
			ConnectedFolders = null;
			ConnectedProject = String.Empty;
			ConnectedServiceProvider = String.Empty;
			IsEditTask = false;
			ReaderOptions = null;
			Files = null;

			this.EndUpdate();
		}

		public void ResetPrevSelection()
		{
			this.BeginUpdate();

			m_Adapter = null;

			LocalFilePath = String.Empty;
			FileCrs = null;
			IsTransformed = false;
			ImportFromConnection = false;
			ConnectedFolders = null;
			ConnectedProject = String.Empty;
			ConnectedServiceProvider = String.Empty;
			Files = null;

			this.EndUpdate();
		}

		public static ReferenceModelToolOptions CreateFromSerializer(ReferenceModelTaskSerializer serializer, QuadriModel currentModel)
		{
			// Both arguments are required, and a null throws ArgumentNullException before any
			// instance is created.
			if (serializer == null)
			{
				throw new ArgumentNullException("serializer");
			}
			if (currentModel == null)
			{
				throw new ArgumentNullException("currentModel");
			}
			var result = new ReferenceModelToolOptions();
			result.InitializeFromSerializer(serializer, currentModel);
			return result;
		}

		public void InitializeFromSerializer(ReferenceModelTaskSerializer serializer, QuadriModel currentModel)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException("serializer");
			}
			if (currentModel == null)
			{
				throw new ArgumentNullException("currentModel");
			}
			// The finally block makes sure EndUpdate runs even if deserialization throws, so
			// BeginUpdate and EndUpdate stay paired.
			this.BeginUpdate();
			try
			{
				CurrentModel = currentModel;
				ReferenceModelHelper.DeserializeOptions(this, serializer);
			}
			finally
			{
				this.EndUpdate();
			}
		}

		public QuadriModel CurrentModel
		{
			get { return m_Model; }
			set
			{
				// Assigning the value already held returns early without raising a change
				// notification.
				if (value == m_Model)
				{
					return;
				}
				m_Model = value;
				NotifyChange();
			}
		}

		public QuadriModel RefModel
		{
			get { return m_RefModel; }
			set
			{
				if (value == m_RefModel)
				{
					return;
				}
				m_RefModel = value;
				NotifyChange();
			}
		}

		public ReadOptionsBase ReaderOptions
		{
			get { return m_ReaderOptions; }
			set
			{
				if (value == m_ReaderOptions)
				{
					return;
				}
				m_ReaderOptions = value;
				NotifyChange();
			}
		}

		/// <summary>
		/// Unlike the field-backed properties, these auto-properties raise no change notification
		/// when they are set.
		/// </summary>
		public CrsData FileCrs
		{
			get;
			set;
		}

		public CrsOptions CrsOptions
		{
			get;
			set;
		}

		public bool IsTransformed
		{
			get;
			set;
		}

		public bool IsEditTask
		{
			get;
			set;
		}

		public String LocalFilePath
		{
			get;
			set;
		}

		public String ModelName
		{
			get;
			set;
		}

		public bool IsShowReaderUIActivated
		{
			get;
			set;
		}

		public String ModelPath
		{
			get
			{
				// An empty ModelName gives an empty path and does nothing on disk. Otherwise
				// CurrentModel must be set, and the getter creates the ReferenceModel folder as a
				// side effect. For example, a model path P and the name "Reference_Model_road"
				// give P\ReferenceModel\Reference_Model_road.QuadriModel.
				if (ModelName == String.Empty)
				{
					return String.Empty;
				}
				var crsFolder = CurrentModel.GetModelPath() + "\\ReferenceModel";
				Directory.CreateDirectory(crsFolder);
				var crsModelFile = ModelName + ".QuadriModel";
				return crsFolder + "\\" + crsModelFile;
			}
		}

		public bool ImportFromConnection
		{
			get;
			set;
		}

		public System.Collections.ObjectModel.Collection<string> Files
		{
			get { return m_Files; }
			set
			{
				if (value == m_Files)
				{
					return;
				}
				m_Files = value;
				NotifyChange();
			}
		}

		public string TaskName
		{
			get;
			set;
		}

		public ImExNovapointFormatAdapterBase Adapter
		{
			get { return m_Adapter; }
			set
			{
				if (value == m_Adapter)
				{
					return;
				}
				m_Adapter = value;
				NotifyChange();
			}
		}

		public string ConnectedProject
		{
			get;
			set;
		}

		public string ConnectedServiceProvider
		{
			get;
			set;
		}

		public System.Collections.Generic.List<string> ConnectedFolders
		{
			get;
			set;
		}
	}
}
