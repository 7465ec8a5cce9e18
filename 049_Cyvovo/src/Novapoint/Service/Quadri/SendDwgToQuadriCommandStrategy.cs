/*
 * Imports a file into a temporary in-memory model, converts that model into a second temporary
 * model and copies the converted features into a model the caller supplies. ReadFile2Model drives
 * this path: it picks an import adapter by file extension, opens the file, and asks
 * GetConversionFile for a conversion file based on the import metadata. GetConversionFile first
 * looks for an available encoding whose name contains a value read from an ini file, and otherwise
 * uses the toolkit's automatic choice. CreateTaskDefinitionForFeatureSet is separate from that
 * path: it creates a task execution whose result query selects a feature set's ids by type.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using System.IO;
using Binder = Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Tools;


namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SendDwgToQuadriCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Log4Net logger
		/// </summary>
		protected log4net.ILog m_log = null;

		public SendDwgToQuadriCommandStrategy() : base()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SendDwgToQuadriCommandStrategy));
		}

		/// <summary>
		/// Throws ArgumentException when the file does not exist, and returns null when no adapter,
		/// no ImExMetadata or no conversion file is found; otherwise returns the features copied
		/// into model.
		/// </summary>
		private QuadriFeatureSet ReadFile2Model(string file, QuadriModel model)
		{
			QuadriModel memModel;
			ImExFormatAdapterBase adapter = null;
			QuadriFeatureSet newFeatures = null;


			if(( false == File.Exists( file) ))
			{
				throw (new ArgumentException( String.Format( "File '{0}' not found", file), "fileName"));
			}

			FileHandlingPolicies fhPolicies = new FileHandlingPolicies(ServiceManager.Instance);
			fhPolicies.FileArgs.Mode = FileHandlingMode.FullObjectModel;

			// For "C:\a\b.dwg" GetExtension gives ".dwg" and Substring(1) leaves "dwg"; a file
			// without an extension keeps the empty string.
			string extension = Path.GetExtension(file);
			if (!string.IsNullOrEmpty(extension))
				extension = extension.Substring(1);

			List<ImExFormatAdapterBase> adapters = fhPolicies.FileToolkit.AdapterManager.FindAdaptersForExtension(extension);
			if (adapters != null && adapters.Count > 0)
			{
				// The first adapter is the default choice, and SupportedExtensions entries are
				// compared with the extension case-insensitively through ToUpper.
				adapter = adapters[0];

				foreach (ImExFormatAdapterBase role in adapters)
				{
					foreach (string context in role.SupportedExtensions)
					{
						if (extension.ToUpper() == context.ToUpper())
						{
							adapter = role;
							break;
						}
					}
					if (adapter != null)
						break;
				}
				if (adapter != null)
				{

					// Create in-memory database
					QuadriProjectCreateArgs projArgs = new QuadriProjectCreateArgs();
					// The import model is created with the chosen adapter's type registry id,
					// while the converted model below is created with default arguments.
					projArgs.TypeRegistryId = adapter.TypeRegistryID;

					memModel = QuadriModel.CreateTemporary("SendDwgToQuadriCommandStrategy_ImportedModel", projArgs);

					string fileGroupName = String.Empty;
					fhPolicies.OpenFile(file, fileGroupName, adapter, memModel);
					// The import metadata is looked up on the temporary model after the file is
					// opened; without it no conversion or copy happens.
					ImExMetadata imExMetadata = (ImExMetadata)memModel.MetaData.FindOfType(typeof(ImExMetadata));
					if (null != imExMetadata)
					{

						// Prepare conversion policies
						ConversionPolicies convPolicies = new ConversionPolicies(ServiceManager.Instance);
						string conversionFile = GetConversionFile(convPolicies, imExMetadata);
						if (!string.IsNullOrEmpty(conversionFile))
						{
							// We've found a matching conversion. Convert the model and transfer
							// the features to the model

							QuadriProjectCreateArgs projArgs2 = new QuadriProjectCreateArgs();
							QuadriModel memModelNovaPoint = QuadriModel.CreateTemporary("SendDwgToQuadriCommandStrategy_ConvertedModel", projArgs2);

							
							// Conversion errors are written to the same error log that the file
							// import used.
							convPolicies.ConvArgs.ErrorLog = fhPolicies.FileArgs.ErrorLog;
							
							// Converts the DWG model to a NovaPoint model! (both as object models)
							convPolicies.ConvToolkit.ConvertObjectModel(conversionFile, memModel, memModelNovaPoint, true);

							// CopyModel runs inside a batch update, and the finally block ends the
							// batch even when the copy throws.
							model.BeginBatchUpdate();
							try
							{
								newFeatures = model.CopyModel(memModelNovaPoint); 
								int id = newFeatures.Count;
							}
							finally
							{
								model.EndBatchUpdate();
							}
						}
					}
					// Releases the temporary import model after conversion and copy have finished.
					if (null != memModel)
						memModel.Dispose();
				}
			}
			return newFeatures;
		}

		/// <summary>
		/// Returns the name of a matching encoding, or the toolkit's automatic choice, which may
		/// itself be null or empty.
		/// </summary>
		private string GetConversionFile(ConversionPolicies conversionPolicies, ImExMetadata metaData)
		{
			string csFile;
			// The search value comes from the key ConversionFile in the section
			// SendDwgToQuadriCommandStrategy of an ini file under the application's Binaries
			// folder.
			IniFileManager iniFileManager = new IniFileManager(EnvironmentBase.AppPath + @"\Binaries\Novapoint.Service.Quadri.ini");
			string csConversionFile = iniFileManager.GetKeyValue("SendDwgToQuadriCommandStrategy", "ConversionFile");


			//Get a list of coordinate systems which are used to identify encodings
			//(UTM33, SWEREF99, etc.)
			conversionPolicies.ConvToolkit.FileType = Path.GetExtension(metaData.Filename).Substring(1);
			conversionPolicies.ConvToolkit.GetAvailableEncodings(metaData, "");

			csFile = null;
			int encodingIndex = 0;
			if (0 < conversionPolicies.ConvToolkit.Encodings.Count)
			{
				do
				{
					// Case-insensitive substring match that keeps the first hit: with the value
					// "abc" and encodings "x.xml" and "My_ABC.xml", the loop returns "My_ABC.xml".
					if (conversionPolicies.ConvToolkit.Encodings[encodingIndex].ToLower().IndexOf(csConversionFile.ToLower()) >= 0)
					{
						csFile = conversionPolicies.ConvToolkit.Encodings[encodingIndex];
						break;
					}
					encodingIndex = encodingIndex + 1;
				} while (encodingIndex < conversionPolicies.ConvToolkit.Encodings.Count);
			}
			if (string.IsNullOrEmpty(csFile))
			{
				// Fallback used when no encoding name contains the configured value or the
				// encoding list is empty.
				csFile = conversionPolicies.ConvToolkit.AutoselectConversionFile(metaData);
			}
			return csFile;
			
		}

		/// <summary>
		/// Returns Guid.Empty when the task performer creates no task execution.
		/// </summary>
		private Guid CreateTaskDefinitionForFeatureSet(QuadriFeatureSet featureSet, QuadriModel model)
		{
			Guid taskExecutionID = Guid.Empty;
			int featureCount = featureSet.Count;
			QuadriTaskExecution quadriTaskExecution;				
			QuadriFeatureQuery selectInstanceQuery;
			TaskPerformerHelper taskPerformer = new TaskPerformerHelper(new ImportProcessTaskSerializer(), false, false, ApplicationBase.DataManager);

			quadriTaskExecution = taskPerformer.CreateNewTaskExecution();
			
			if (quadriTaskExecution != null)
			{
				// Create a task definition
				IDictionary<int, List<int>> newExecs = featureSet.GetFeatureIdsByTypeList();
				
				selectInstanceQuery = new QuadriFeatureQuery();
				selectInstanceQuery.SetFeatureInstancesByType(newExecs);
				selectInstanceQuery.SelectAll = false;
				
				quadriTaskExecution.ResultQuery = selectInstanceQuery;
				// The returned GUID identifies the execution's definition, not the execution
				// itself.
				taskExecutionID = quadriTaskExecution.Definition.GUID;
			}
			return taskExecutionID;
		}
	}
}
