using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.Tools;
using Path = System.IO.Path;

namespace Cyvovo.Novapoint.ImExNovapoint
{
	#region Writer classes

	public abstract class ImExNovapointWriterOptions : ImExNovapointFormatAdapterOptionsBase
	{
		protected ImExNovapointWriterOptions() {}

		public QuadriModel Model { get; set; }
		public QuadriModel MainModel { get; set; }

		public QuadriFeatureSet SelectedQuadriFeatures { get; set; }

		public List<int> SelectedTaskIds { get; set; }

		/// <summary>
		/// If <code>true</code>, <see cref="SelectedQuadriFeatures" /> are used to select
		/// features to export.
		/// </summary>
		public bool UseSelection { get; set; }

		public virtual bool IsSettingsOk
		{
			get { return true; }
		}

		/// <summary>
		/// Clears both models and the selection, but leaves UseSelection set to true.
		/// SelectedTaskIds is not cleared.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			MainModel = null;
			Model = null;
			SelectedQuadriFeatures = null;
			// After a reset, exports default to using the selection.
			UseSelection = true;
		}
	}

	#endregion

	public abstract class ImExNovapointFormatAdapterOptionsBase: ImExFormatAdapterOptionsBase
	{
		private List<int> _clippingFeatureTypeIDs = new List<int>();

		private bool _enableFeatureClipping;
		private bool _enableUnitSelection;
		private bool _enableReaderUnitSelection;
		private bool _doFeatureClipping;

		public QuadriShapeAttributeSet ShapeAttributes;

		protected ImExNovapointFormatAdapterOptionsBase()
		{}

		public bool EnableFeatureClipping { 
			get { return _enableFeatureClipping; } 
			set { _enableFeatureClipping = value; }
		}

		public virtual bool EnableUnitSelection { 
			get { return _enableUnitSelection; }
			set { _enableUnitSelection = value; }
		}
 
		public virtual bool EnableReaderUnitSelection
		{
			get { return _enableReaderUnitSelection; }
			set { _enableReaderUnitSelection = value; }
		}

		public bool DoFeatureClipping { 
			get { return _doFeatureClipping; }
			set { _doFeatureClipping = value; }
		}

		public List<int> ClippingFeatureTypeIDs {
			get { return _clippingFeatureTypeIDs; }
			set { _clippingFeatureTypeIDs = value; }
		}

		/// <summary>Gets/sets the possible adapter specific units Measurement-, Distances- and Angulartypes  </summary>
		public virtual Dictionary<MeasurementType, List<ValueType>> AdapterUnitSettings { get; set; }

		/// <summary>Gets/sets the selected units for the adapter </summary>
		public virtual Dictionary<MeasurementType, ValueType> SelectedAdapterUnits { get; set; }
		public virtual CoordinateType CoordinateUnit { get; set; }

		/// <summary>
		/// Unit settings, selected units, the coordinate unit and both unit-selection switches
		/// survive a reset; only clipping and shape attributes are cleared.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			ShapeAttributes = null;
			// A fresh list replaces the old one instead of clearing it, so a list obtained earlier
			// from ClippingFeatureTypeIDs keeps its contents.
			ClippingFeatureTypeIDs = new List<int>();
			DoFeatureClipping = false;
			EnableFeatureClipping = false;
		}
	}

	public abstract class ImExNovapointFormatAdapterBase: ImExFormatAdapterBase
	{
		#region Fields

		protected ReadOptionsBase m_GeneralReadOptions;

		protected CompareRules m_CompareRules;
		#endregion

		#region Methodes

		// ReadValueLists is used to read the ShapeAttributeValueLists from the model.
		public ShapeAttributeValueLists readValueLists()
		{
			ShapeAttributeValueLists answer = new ShapeAttributeValueLists();
			
			// The active model is assumed to be a QuadriModel. Any other model type makes qModel
			// null, and the next line throws.
			QuadriModel qModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
			QuadriProject project = qModel.Project;

			// When the project defines no shape attribute types, an empty ShapeAttributeValueLists
			// is returned rather than null.
			if (project.IsShapeAttributeTypesDefined)
			{
				QuadriShapeAttributeTypeSet atts = project.GetShapeAttributeTypes();
				// Each value list is filled only when its attribute type is defined in the
				// project; undefined types leave the matching property at its default in the
				// returned object.
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.MediumReferenceObject))
					answer.MediumValues = atts.Find(QuadriShapeAttributeType.MediumReferenceObject);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.HeightReferenceObject))
					answer.HeightRefValues = atts.Find(QuadriShapeAttributeType.HeightReferenceObject);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.QualityMethod))
					answer.QualityMethodValues = atts.Find(QuadriShapeAttributeType.QualityMethod);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.QualityAccuracy))
					answer.QualityAccuracyValues = atts.Find(QuadriShapeAttributeType.QualityAccuracy);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.QualityVisibility))
					answer.QualityVisibilityValues = atts.Find(QuadriShapeAttributeType.QualityVisibility);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.QualityMethodHeight))
					answer.QualityMethodHeightValues = atts.Find(QuadriShapeAttributeType.QualityMethodHeight);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.QualityAccuracyHeight))
					answer.QualityAccuracyHeightValues = atts.Find(QuadriShapeAttributeType.QualityAccuracyHeight);
				if (qModel.Project.IsShapeAttributeTypeDefined(QuadriShapeAttributeType.QualityTolerance))
					answer.QualityToleranceValues = atts.Find(QuadriShapeAttributeType.QualityTolerance);
			}

			return answer;
		}

		#endregion

		#region Properties

		public ReadOptionsBase GeneralReadOptions
		{
			get
			{
				return m_GeneralReadOptions;
			}
		}


		#endregion

		#region Methods



		#region Virtual Methods

		/// <summary>
		/// This virtual method defines whenever a adapter has specific rules on comparison of features. The default 
		/// implementation of this method creates and returns a default CompareRules instance, which the model 
		/// comparison and duplicate handling will use.
		/// </summary>
		/// <returns>Specific rules for this adapter</returns>
		public virtual CompareRules GetDuplicateRules()
		{
			// The rules are created once and cached, so every caller of the default implementation
			// shares and can modify the same instance.
			if (m_CompareRules == null)
			{
				m_CompareRules = new CompareRules();
			}
			return m_CompareRules;
		}
        
		/// <summary>
		/// Doing post processing of features after an import. Post processing can e.g. involve generalizing features or similar.
		/// </summary>
		/// <param name="featureList">Features to do post processing on</param>
		public virtual void ImportPostProcess(ref List<QuadriFeatureItem> featureList)
		{ }

		/// <summary>
		/// Doing post processing of the result features after an import.
		/// </summary>
		/// <param name="model">The model imported into</param>
		/// <param name="resultFeatures"></param>
		/// <param name="curentTask">The task performing the import.</param>
		public virtual void ImportPostProcess(QuadriModel model, QuadriFeatureSet resultFeatures, QuadriTaskDefinition curentTask = null)
		{ }

		/// <summary>
		/// Checks whether the adapter requires doublet checking
		/// </summary>
		/// <returns>true if doublet checking is needed.</returns>
		public virtual bool HasDoubletCheck()
		{
			return false;
		}

		/// <summary>
		/// Checks whether the adpater uses the db doublet check and omits the conversion step
		/// </summary>
		/// <returns></returns>
		public virtual bool UseDbsDoubletCheck()
		{
			return false;
		}

		/// <summary>
		/// Checks the option that can skip the export part into a file. For exmaple for non file exports to directly set data online.
		/// </summary>
		/// <returns></returns>
		public virtual bool DoExportToFile()
		{
			return true;
		}

		/// <summary>
		/// Checks whether this formatadapter can export more than the features belonging to a site at a time.
		/// Note: Model tasks will always be exported when this option is true.
		/// </summary>
		/// <returns>true if it is possible to export more than the features belonging to a site at a time</returns>
		public virtual bool DoExportTasks()
		{
			return false;
		}

		/// <summary>
		/// Determines if this format adapter must load its own model from file, or if Novapoint can pre-load it.
		/// </summary>
		public virtual bool RequirePreCreatedReadModel
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Type of Adapter Writer
		/// </summary>
		/// <returns></returns>
		public virtual ImExNovapointWriterOptions CreateWriterOptions()
		{
			// The writer options take their unit list and the unit-selection switch from this
			// adapter. Subclasses overriding the unit properties therefore change the options
			// without overriding this method.
			ImExNovapointDefaultWriterOptions options = new ImExNovapointDefaultWriterOptions();
			options.AdapterUnitSettings = CreateAdapterUnitSettings();
			options.EnableUnitSelection = EnableUnitSelection;
			return options;
		}

		/// <summary>
		/// Type of Adapter Writer
		/// <param name="serializedAdapterOptions">Serialized adapter specific options from the preset file</param>
		/// </summary>
		/// <returns></returns>
		public virtual ImExNovapointWriterOptions CreateWriterOptions(string serializedAdapterOptions)
		{
			// The same as the parameterless overload, except that the serialized adapter options
			// from the preset are also stored on the options.
			ImExNovapointDefaultWriterOptions options = new ImExNovapointDefaultWriterOptions();
			options.SerializedAdapterSpecificOptions = serializedAdapterOptions;
			options.AdapterUnitSettings = CreateAdapterUnitSettings();
			options.EnableUnitSelection = EnableUnitSelection;
			return options;
		}

		/// <summary>
		/// Type of Adapter Reader
		/// </summary>
		/// <returns></returns>
		public virtual ImExFormatAdapterOptionsBase CreateReaderOptions()
		{
			return null;
		}

			/// <summary>Virtual method that can be overridden to allow unit transformation
		/// during import/export.</summary>
		/// <returns>A list of CyvovoUnitTransformationWrapper.MeasurementType 
		///          specifying which measurement types are 
		///          supported by the adapter.
		///          Currently supported measurement types:
		///          MeasurementType.Distance
		///          MeasurementType.Angular
		/// </returns>
		public virtual List<MeasurementType> SupportedMeasurementTypes
		{
			// The base adapter offers only Distance, so the default settings contain a single
			// Distance entry mapped to millimetres, and the Grads angular list is never used
			// unless this list is overridden.
			get { return new List<MeasurementType>() { MeasurementType.Distance }; }
		}

		/// <summary>Virtual method that can be overridden to allow unit transformation
		/// during import/export.</summary>
		/// <returns>A list of CyvovoUnitTransformationWrapper.DistanceType 
		///          specifying which distance types should be supported
		///          in the unit selector.
		///          Currently supported distance types:
		///          DistanceType.Inch
		///          DistanceType.Foot
		///          DistanceType.Yard  
		///          DistanceType.Millimeter
		///          DistanceType.Centimeter
		///          DistanceType.Decimeter 
		///          DistanceType.Meter    
		///          DistanceType.Decameter  
		///          DistanceType.Kilometer 
		///          DistanceType.EastUSTerrestrialYard 
		///          DistanceType.Thousandths 
		///          DistanceType.XAU
		/// </returns>
		public virtual List<DistanceType> SupportedDistanceTypes
		{
			get { return new List<DistanceType>() { DistanceType.Millimeter }; }
		}

		/// <summary>Virtual method that can be overridden to allow unit transformation
		/// during import/export.</summary>
		/// <returns>A list of CyvovoUnitTransformationWrapper.AngularType 
		///          specifying which angular types should be supported
		///          in the unit selector.
		///          Currently supported angular types:
		///          AngularType.AngularMinutes 
		///          AngularType.AngularSeconds 
		///          AngularType.Degrees 
		///          AngularType.Grads   
		///          AngularType.GonJapan 
		///          AngularType.GonNorway 
		///          AngularType.Mils 
		///          AngularType.Radians
		/// </returns>
		public virtual List<AngularType> SupportedAngularTypes
		{
			get { return new List<AngularType>() { AngularType.Grads };  }
		}
				
		/// <summary>Virtual property that can be overridden to allow unit transformation
		/// to be adjusted by user during import.</summary>
		/// <returns>true if the supported measurement types are possible to change 
		///          during import.An instance of the corresponding Unit IDs 
		///          should be created in the writer and saved as member variables.
		/// 		 i.e. QuadriUnits.SelectedDistanceUnit.ShortForm property will contain current unit ShortForm (Default cm)
		/// </returns>
		public virtual bool EnableUnitSelection
		{
			get
			{
				return false;
			}
		}

		/// <summary>Virtual property that can be overridden to allow unit transformation
		/// to be adjusted by user during export.</summary>
		/// <returns>true if the supported measurement types are possible to change 
		/// during export.An instance of the corresponding Unit IDs 
		/// should be created in the reader and saved as member variables.
		/// i.e. QuadriUnits.SelectedDistanceUnit.ShortForm property will contain current unit ShortForm (Default Millimeter)
		/// </returns>
		public virtual bool EnableReaderUnitSelection
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Show user iterface for writer and store settings in the options.
		/// returns true if the settings was stored.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		public virtual bool ShowWriterUserInterface( ImExNovapointWriterOptions options)
		{
			if(options == null)
			{ 
				return false;
			}
			ImExSettingsEditor editor = GetImportExportSettingsEditor(options);
			// Returns false both when no editor is available and when the dialog closes with
			// anything but OK; options may already hold edits in the latter case.
			if (editor == null ||editor.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			return true;
		}

		protected virtual ImExSettingsEditor GetImportExportSettingsEditor(ImExNovapointWriterOptions options)
		{
			return new ImExSettingsEditor(options);
		}
		
		/// <summary>
		/// Get the additional files that the Format adapter needs to read
		/// </summary>
		/// <param name="filename">The file that is used to import</param>
		/// <returns>List with files that the format adapter need to read</returns>
		public virtual List<string> GetAdditionalFilesToRead(string filename)
		{
			return new List<string>();
		}

		/// <summary>
		/// Gets a Handle to the format adapter specified selection if there is one.
		/// </summary>
		/// <param name="model">Model object of selected model</param>
		/// <param name="selection">Users current selection</param>
		/// <param name="options"></param>
		/// <returns>A selection handler to be used to determine the features to be exported.</returns>
		public virtual QuadriFeatureQuery GetSelectionFromAdapter(QuadriModel model, QuadriSelection selection, ImExNovapointWriterOptions options)
		{
			// A null selection means export everything: all features and all locations of the
			// model.
			if (model == null) throw new ArgumentNullException("model");
			if (selection == null)
				return new QuadriFeatureQuery(model.ModelId)
				{
					SelectAll = true,
					SelectAllLocations = true
				};
			return selection.FeatureQuery;
		}

		/// <summary>
		/// If format adapter has restrictions based on selection that are not enforced by the
		/// selection handle, then this can be displayed here to the user.
		/// </summary>
		/// <param name="selectionSet">Users current selection</param>
		public virtual void VerifySelectionByAdapter(QuadriFeatureSet selectionSet)
		{

		}

		/// <summary>
		/// If format adapter has restrictions based on specific gui to get output folder or other special cases.
		/// </summary>
		/// <param name="path">Output folder</param>
		public virtual DialogResult DoPresentSaveFileDialog(ref string path)
		{
			BaseFolderBrowserHelper folderBrowserHelper = BaseFolderBrowserHelper.Create();
			folderBrowserHelper.SelectedPath = path;

			bool doContinue = false;
			DialogResult result = DialogResult.Cancel;
			// The loop ends on every path: OK with a path, OK with an empty path, a missing
			// folder, or cancel. The dialog is therefore shown only once per call.
			while (!doContinue)
			{
				result = folderBrowserHelper.BrowseFolder(ApplicationBase.Instance.MainForm as IWin32Window);
				if (result == DialogResult.OK)
				{
					try
					{
						// An empty selection shows an error but still continues, and the path
						// becomes a lone backslash.
						if (string.IsNullOrEmpty(folderBrowserHelper.SelectedPath))
						{
							string msg = Properties.Resources.NoOutputFolderSelected + "\n" + Properties.Resources.SelectFolderOrAbort;
							MessageBox.Show(msg, Properties.Resources.ExportFolderHeading, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						doContinue = true;

						// Made sure it ends with a backslash (because SelectedPath will not have the backslash in cadastre.. (which is one of the few adapters using this method))
						path = folderBrowserHelper.SelectedPath+"\\";
					}
					catch (System.IO.DirectoryNotFoundException)
					{
						string msg = Properties.Resources.NoOutputFolderSelected;
						MessageBox.Show(msg, Properties.Resources.NoOutputFolderSelected, MessageBoxButtons.OK, MessageBoxIcon.Error);
						// The path argument is left unchanged in this case, yet the returned
						// result is still OK.
						doContinue = true;
					}
				}
				else
				{
					doContinue = true;
					// On cancel, path keeps its incoming value and the non-OK dialog result is
					// returned.
					ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(Properties.Resources.SaveFileCancelledText);
				}
			}
			return result;
		}

		public bool IsQuadriImport()
		{
			// The empty check only guards the equality test; the result is true only for the exact
			// name QuadriModel.
			return !string.IsNullOrEmpty(SupportedFormatName) && SupportedFormatName == "QuadriModel";
		}

		/// <summary>
		/// Tell the adapter to not to automatically remove existing objects for a site where one or more tasks are imported.
		/// This flag will be saved in the preset. Currently this function should only be implemented in
		/// the BrimetoProcessXmlFormatAdapter
		/// </summary>
		/// <returns>True if the process of deleting existing objects should be excluded</returns>
		public virtual bool PreventAutoDelete()
		{
			return false;
		}

		public override List<string> SupportedExportExtensions
		{
			// Export extensions are the same list as import extensions unless a subclass overrides
			// this property.
			get { return SupportedExtensions; }
		}

		public override List<string> SupportedExtensions { get; }

		/// <summary>
		/// Tell the adapter whether to show option to verify version of FC.
		/// </summary>
		/// <returns>True if should verify fc version on export.</returns>
		public virtual bool VerifFcVersionByAdapter()
		{
			return false;
		}

		/// <summary>
		/// Creates the adapter specific units based on the MeasurementTypes and and associated Enums
		/// </summary>
		/// <returns>Measurement type associated with list of units (enum)</returns>
		public virtual Dictionary<MeasurementType, List<ValueType>> CreateAdapterUnitSettings()
		{
			List<MeasurementType> measurementTypes = new List<MeasurementType>();
			Dictionary<MeasurementType, List<ValueType>> adapterUnits = new Dictionary<MeasurementType, List<ValueType>>();
			// Measurement types other than Distance and Angular are ignored. A supported type with
			// an empty unit list gets no dictionary entry at all. A duplicate in
			// SupportedMeasurementTypes would make Add throw.
			if (SupportedMeasurementTypes.Any())
			{
				foreach (MeasurementType measurementType in SupportedMeasurementTypes)
				{
					switch (measurementType)
					{
						case MeasurementType.Distance:
							if (SupportedDistanceTypes.Any())
							{
								List<ValueType> distanceTypes = new List<ValueType>();
								foreach (var distance in SupportedDistanceTypes)
								{
									distanceTypes.Add(distance);
								}
								adapterUnits.Add(MeasurementType.Distance, distanceTypes);
							}
							break;
						case MeasurementType.Angular:
							if (SupportedAngularTypes.Any())
							{
								List<ValueType> angularTypes = new List<ValueType>();
								foreach (var angular in SupportedAngularTypes)
								{
									angularTypes.Add(angular);
								}
								adapterUnits.Add(MeasurementType.Angular, angularTypes);
							}
							break;
					}
				}
			}
			return adapterUnits;
		}

		/// <summary>
		/// The virtual bool informs if the format adapter uses NetElementUUID or if only netElementPkey is used.
		/// </summary>
		/// <returns></returns>
		public virtual bool UseNetElementUUID()
		{
			return false;
		}

		#endregion

		#endregion

		public virtual bool IsExportConversionRequired()
		{
			// By default, export follows the general conversion requirement, so overriding
			// IsConversionRequired alone changes both.
			return IsConversionRequired();
		}

		public virtual bool IsConversionRequired()
		{
			return true;
		}

		public virtual bool DoIncludeAllAssociatedFeatures()
		{
			return false;
		}

		/// <summary>
		/// If the value is true the user can change selected CRS but the option can be removed if the format adapter only supports the Model CRS.
		/// </summary>
		/// <returns>Is the select crs changing allowed or should it be locked on Model crs.</returns>
		public virtual bool AllowChangeCrs()
		{
			return true;
		}

		/// <summary>
		/// If the value is false no warning about failed crs match will be displayed.
		/// </summary>
		/// <returns>Show warning or not</returns>
		public virtual bool AllowCrsCheck()
		{
			return true;
		}

		public virtual bool DoImportTasksInParallel()
		{
			return false;
		}

		public virtual bool DoGroupUnconnectedFeatures()
		{
			return false;
		}

		public virtual bool DoCollectTaskStructure()
		{
			return false;
		}

		public virtual bool HasValidExportFilePath(string filePath)
		{
			return true;
		}

		/// <summary>
		/// Checks whether the adapter is a custom adapter where the adapter specific data is saved in the preset so that it can be reused when the format adapter is used again.
		/// </summary>
		/// <returns>true if the adapter is a custom adapter.</returns>
		public virtual bool IsCustomFormat()
		{
			Guid test;
			// Any format name that parses as a Guid is treated as a custom format; a null name
			// makes TryParse return false.
			return Guid.TryParse(SupportedFormatName, out test);
		}

		public virtual bool HasAdapterSelection()
		{
			return false;
		}
		public virtual bool HasSameStandardAndVersion(FeatureCatalogueInfo sourceModelFcInfo, FeatureCatalogueInfo destinationModelFcInfo)
		{
			return false;
		}

		/// <summary>
		/// Allows the ability to use adapter specific file browser to allow multi select of a model file(s) 
		/// and folders. The folders contain the model file(s) and multiple folders can be selected.
		/// </summary>
		/// <returns>Default false, unless overriden</returns>
		public virtual bool HasAdapterSpecificBrowser()
		{
			return false;
		}
	}

	#region Writer classes

	public class ImExNovapointDefaultWriterOptions : ImExNovapointWriterOptions
	{
		public ImExNovapointDefaultWriterOptions()
		{
			// Construction runs the same reset as disposal, so a new instance starts from the
			// reset defaults, with UseSelection set to true.
			Reset();
		}

		public override void Dispose()
		{
			// Dispose only resets the options; the object stays usable and can be reset again
			// later.
			Reset();
		}
	}

	#endregion
}
