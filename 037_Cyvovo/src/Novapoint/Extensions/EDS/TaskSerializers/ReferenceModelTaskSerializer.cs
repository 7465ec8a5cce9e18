using System;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.TaskSerializers
{
	/// <summary>
	/// This class is responsible for serializing and deserializing "ReferenceModel" tasks and documents.
	/// More specifically, the class ensures that data can be serialized to compliant QXP XML, and that the
	/// QXP XML can be deserialized back into an in-memory implementation of the "ReferenceModel"-type task.
	/// </summary>
	/// <remarks>
	/// The methods and properties defined here are used by the document serializers only. They aren't
	/// intended for end-user usage. Their purpose is mainly to manipulate the in-memory representation of
	/// the task, and to create task descriptors that are recognizably different from those of other task
	/// types. The actual logic necessary to process a "ReferenceModel" type task is defined in a separate
	/// class. <para></para>
	/// It is safe to reuse the same instance of this class to parse multiple XML documents. As a matter of
	/// fact, changes in the state of the variable could significantly affect the behavior of the code. You
	/// should be using an artifact instance at all times.
	/// 
	/// In terms of design patterns, this class is best described as a "builder".
	/// </remarks> 
	public class ReferenceModelTaskSerializer : TaskSerializerBase
	{
		#region Constants

		/// <summary>
		/// Identifies an instance of this type.
		/// </summary>
		public const string TAG = "ReferenceModel";

		#endregion

		#region Fields

		/// <summary>
		/// This property defines a "task type" parameter named <code>"INPUT_FILES"</code>, which is a
		/// multi-line string with the 'path' to the input file of the task. The format for the path
		/// is <code>VSFS://SUBPATH[:GISWORKBENCHPROJECT]</code> (the <code>[]</code> are not part of the
		/// format, and the <code>:</code> must be on the same line).
		/// </summary>
		private TaskPropertyDefinition m_LocalPathDefinition;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"AdapterFilter"</code>, which is a
		/// filter to select a central data source in Cyvovo for the for the task.
		/// </summary>
		private TaskPropertyDefinition m_AdapterFilterDefinition;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"PROJECTED_CRS_ID"</code>, which is a
		/// GIS uri to a projected coodinate system.
		/// </summary>
		private TaskPropertyDefinition m_ProjectedCrsId;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"VERTICAL_CRS_ID"</code>, which is a
		/// GIS Uri to a vertical coordinate system.
		/// </summary>
		private TaskPropertyDefinition m_VerticalCrsId;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"COMPOUND_CRS_ID"</code>, which is a
		/// GIS Uri to a corresponding to a compound coordinate system.
		/// </summary>
		private TaskPropertyDefinition m_CompoundCrsId;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"MODEL_NAME"</code>, which is meant to
		/// define a name given by the user. This parameter might be used in many different ways by different
		/// task-types.
		/// </summary>
		private TaskPropertyDefinition m_ModelNameDefinition;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"ADAPTER_OPTIONS"</code>, which holds
		/// the user defined option parameters for the adapter.
		/// </summary>
		private TaskPropertyDefinition m_AdapterOptions;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"IMPORT_FROM_CONNECTION"</code>, which is a
		/// Boolean property with either true or false.
		/// </summary>
		private TaskPropertyDefinition m_ImportFromConnection;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"CONNECTED_PROJECT"</code>, which is a
		/// property containing the name of the EdgeConnect project connected to the task.
		/// </summary>
		private TaskPropertyDefinition m_ConnectedProject;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"CONNECTED_FOLDER_PATH"</code>, which is a
		/// property containing the path in the connected EdgeConnect project to the path which the task is connected to.
		/// </summary>
		private TaskPropertyDefinition m_ConnectedFolderPath;
		
		/// <summary>
		/// This property defines a "task type" parameter named <code>"CONNECTED_SERVICE PROVIDER"</code>, which is a
		/// property containing the name of the service provider type where the EdgeConnect project is.
		/// </summary>
		private TaskPropertyDefinition m_ConnectedServiceProvider;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"IsTransformed"</code>, which is a Boolean
		/// property with either true or false.
		/// </summary>
		private TaskPropertyDefinition m_IsTransformed;

		/// <summary>
		/// This attachment-folder definition backs both ApplyInputFile and InputFile. It is kept
		/// separate from the INPUT_FILES string, which holds the original path as text.
		/// </summary>
		private TaskPropertyDefinition m_InputFilePropertyDefinition;

		#endregion

		#region Initialisation and Run

		/// <summary>
		/// Will add an Cyvovo-FileSystem file attachment-task as the input file to the task.
		/// </summary>
		/// <param name="fullFileName">An fully-qualified Cyvovo-FileSystem file name (URI).</param>
		public void ApplyInputFile(string fullFileName)
		{
			// Semicolons are turned into spaces before the name is stored. For example, "a;b.dwg"
			// becomes "a b.dwg", so a semicolon can never reach the attachment value.
			fullFileName = fullFileName.Replace(';', ' ');
			// This depends on InitializeDefinition having already run; before that,
			// m_InputFilePropertyDefinition is still null.
			ApplyAttachment(fullFileName, m_InputFilePropertyDefinition);
		}


		/// <summary>
		/// Every definition field is assigned here instead of at construction. All the property
		/// accessors below assume this method has run before they are used.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// The key strings, such as "INPUT_FILES", are the names stored in the task document,
			// so changing one would stop existing documents from loading that value.
			m_LocalPathDefinition = new TaskPropertyDefinition("INPUT_FILES",
															   Resources.RefModelTaskFilePathPropertyCaption,
															   Resources
																   .RefModelTaskFilePathPropertyDescription,
															   TaskPropertyType.String);

			m_ModelNameDefinition = new TaskPropertyDefinition("MODEL_NAME",
															   Resources
																   .RefModelNamePropertyCaption,
															   Resources
																   .RefModelNameDescription,
															   TaskPropertyType.String);

			m_AdapterFilterDefinition = new TaskPropertyDefinition("ADAPTER_FILTER",
																   Resources
																	   .RefModelAdapterFilterPropertyCaption,
																   Resources
																	   .RefModelAdapterFilterPropertyDescription,
																   TaskPropertyType.String);


			// The three CRS ids are stored as integers, and a missing value is read back as 0 by
			// the accessors below.
			m_ProjectedCrsId = new TaskPropertyDefinition("PROJECTED_CRS_ID",
														  Resources
															  .FileProjectedCrsId_PROPERTY_CAPTION,
														  Resources
															  .FileProjectedCrsId_DESCRIPTION,
														  TaskPropertyType.Integer);

			m_VerticalCrsId = new TaskPropertyDefinition("VERTICAL_CRS_ID",
														 Resources
															 .FileVerticalCrsId_PROPERTY_CAPTION,
														 Resources
															 .FileVerticalCrsId_DESCRIPTION,
														 TaskPropertyType.Integer);

			m_CompoundCrsId = new TaskPropertyDefinition("COMPOUND_CRS_ID",
														 Resources
															 .FileCompoundCrsId_PROPERTY_CAPTION,
														 Resources
															 .FileCompoundCrsId_DESCRIPTION,
														 TaskPropertyType.Integer);

			m_IsTransformed = new TaskPropertyDefinition("IsTransformed",
														   Resources
															   .IsTransformed_PROPERTY_CAPTION,
														   Resources
															   .IsTransformed_DESCRIPTION,
														   TaskPropertyType
															   .Boolean);

			

			m_ImportFromConnection = new TaskPropertyDefinition("IMPORT_FROM_CONNECTION",
											   Resources
												   .ImportFromConnections_PROPERTY_CAPTION,
											   Resources
												   .ImportFromConnect_PROPERTY_DESCRIPTION,
											   TaskPropertyType
												   .Boolean);

			m_AdapterOptions = new TaskPropertyDefinition("ADAPTER_OPTIONS",
															   Resources
																   .RefModelAdapterOptionsPropertyCaption,
															   Resources
																   .RefModelAdapterOptionsDescription,
															   TaskPropertyType.String);
			m_ConnectedProject = new TaskPropertyDefinition("CONNECTED_PROJECT",
											   Resources.ConnectedProject_PROPERTY_CAPTION,
											   Resources.ConnectedProject_PROPERTY_DESCRIPTION,
											   TaskPropertyType.String);

			// The key contains a space ("CONNECTED_SERVICE PROVIDER") and must be kept exactly as
			// written to match values already stored.
			m_ConnectedServiceProvider = new TaskPropertyDefinition("CONNECTED_SERVICE PROVIDER",
												 Resources.ConnectedServiceProvider_PROPERTY_CAPTION,
												 Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION,
												 TaskPropertyType.String);
			
			m_ConnectedFolderPath = new TaskPropertyDefinition("CONNECTED_FOLDER_PATH",
															   Resources.ConnectedFolderPath_PROPERTY_CAPTION,
															   Resources.ConnectedFolderPath_PROPERTY_DESCRIPTION,
															   TaskPropertyType.String);

			
			m_InputFilePropertyDefinition
				= new TaskPropertyDefinition("INPUT_FILE",
											 Resources.INPUTFILE_PROPERTY_CAPTION,
											 Resources.INPUTFILE_PROPERTY_DESCRIPTION,
											 TaskPropertyType.AttachmentFolder);
			// The order of this array is the order the properties are listed in the definition,
			// with the attachment first.
			return new TaskTypeDefinition(TAG,
										  Resources.RefModelTaskTypeName,
										  Resources
											  .RefModelTaskTypeDescription,
										  Resources.ReferenceModel_16,
										  new[]
										  {
											  m_InputFilePropertyDefinition,
											  m_LocalPathDefinition,
											  m_ModelNameDefinition,
											  m_AdapterFilterDefinition,
											  m_ProjectedCrsId,
											  m_VerticalCrsId,
											  m_CompoundCrsId,
											  m_IsTransformed,
											  m_ImportFromConnection,
											  m_ConnectedProject,
											  m_ConnectedFolderPath,
											  m_ConnectedServiceProvider,
											  m_AdapterOptions
										  });

		}

		#endregion

		#region Class methods
		/// <summary>
		/// Gets or sets the path to the input file used by the task.
		/// </summary>
		public string OriginalFilePath
		{
			get => GetStringProperty(m_LocalPathDefinition);
			set => SetStringProperty(m_LocalPathDefinition, value);
		}


		/// <summary>
		/// Gets or sets whether the refmodel is transformed or not.
		/// </summary>
		public bool IsTransformed
		{
			// An unset flag reads as false, so "never set" and "set to false" cannot be told
			// apart.
			get => GetBooleanProperty(m_IsTransformed) ?? false;
			set => SetBooleanProperty(m_IsTransformed, value);
		}

		/// <summary>
		/// Gets the path to the input file used by the task.
		/// </summary>
		public string InputFile => GetFullPathOfAttachment(m_InputFilePropertyDefinition);


		/// <summary>
		/// Gets or sets the user defined name of the import model.
		/// </summary>
		public string ModelName
		{
			get => GetStringProperty(m_ModelNameDefinition);
			set => SetStringProperty(m_ModelNameDefinition, value);
		}

		/// <summary>
		/// Gets or sets the filter used to identify a CentralDataSource within td.Sync for the task.
		/// </summary>
		public string AdapterFilter
		{
			get => GetStringProperty(m_AdapterFilterDefinition);
			set => SetStringProperty(m_AdapterFilterDefinition, value);
		}





		/// <summary>
		/// Gets or sets the vertical crs id.
		/// </summary>
		public int VerticalCrsId
		{
			// An unset id reads as 0, so callers cannot tell a missing CRS from an explicit 0.
			get => GetIntegerProperty(m_VerticalCrsId) ?? 0;
			set => SetIntegerProperty(m_VerticalCrsId, value);
		}


		/// <summary>
		/// Gets or sets the crs id.
		/// </summary>
		public int ProjectedCrsId
		{
			get => GetIntegerProperty(m_ProjectedCrsId) ?? 0;
			set => SetIntegerProperty(m_ProjectedCrsId, value);
		}

		/// <summary>
		/// Gets or sets whether the task should be used to connect to a model or if it has imported data.
		/// </summary>
		public bool ImportFromConnection
		{
			// A missing value defaults to false, meaning the task is treated as imported data
			// rather than a connection.
			get => GetBooleanProperty(m_ImportFromConnection) ?? false;
			set => SetBooleanProperty(m_ImportFromConnection, value);
		}


		/// <summary>
		/// Gets or sets the name (not unique) of the connected project, if the task isn't connected set as an empty string.
		/// </summary>

		public string ConnectedProject
		{
			// The summary says an unconnected task uses an empty string, but the getter simply
			// returns whatever is stored, which may be null if nothing was ever set.
			get => GetStringProperty(m_ConnectedProject);
			set => SetStringProperty(m_ConnectedProject, value);
		}


		/// <summary>
		/// Gets or sets the name of the service provider type where the connected project is, if the task isn't connected set as an empty string.
		/// </summary>

		public string ConnectedServiceProvider
		{
			get => GetStringProperty(m_ConnectedServiceProvider);
			set => SetStringProperty(m_ConnectedServiceProvider, value);
		}

		/// <summary>
		/// Gets or sets the path in the ConnectedProject to where the task is connected to, if the task isn't connected set as an empty string.
		/// </summary>
		public string ConnectedFolderPath
		{
			get => GetStringProperty(m_ConnectedFolderPath);
			set => SetStringProperty(m_ConnectedFolderPath, value);
		}

		/// <summary>
		/// Gets or sets the user defined option parameters for the adapter.
		/// </summary>
		public string AdapterOptions
		{
			get => GetStringProperty(m_AdapterOptions);
			set => SetStringProperty(m_AdapterOptions, value);
		}




		#endregion
	}
}
