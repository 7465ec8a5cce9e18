using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for ImportFromFileCommandStrategy.
	/// </summary>
	public class ImportFromFileCommandStrategy: ServerCommandInvokerStrategy
	{
		protected static ILog m_log = log4net.LogManager.GetLogger(typeof(ImportFromFileCommandStrategy));

		/// <summary>
		/// Imports file according to input conversion
		/// </summary>
		/// <param name="command">Current command</param>
		/// <param name="conversionFile"></param>
		/// <param name="parentTask">Created task will be added to</param>
		/// <param name="model">Model on which this command operates</param>
		/// <returns>Imported feature data</returns>
		protected QuadriFeatureSet ImportFile(ImportFromFileCommand command, string conversionFile, ITaskFolder parentTask, QuadriModel model)
		{
            // One policy object serves both the open step and the convert step, so both write to
            // the same error log.
            var fileHandlingPolicies = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            // Import runs without dialogs or error boxes, so a remote command never waits on user
            // input.
            fileHandlingPolicies.FileArgs.Mode = FileHandlingMode.NoDialogOrErrorBox;

			string format;
			if (string.IsNullOrWhiteSpace(command.Format))
			{
			    // When Format is empty, the file name must carry an extension, and the leading dot
			    // is dropped. For example, "road.xml" gives "xml".
			    format = Path.GetExtension(command.FileName).Substring(1);
			}
			else
			{
			    format = command.Format;
			}

			// A missing adapter makes this method return null instead of throwing, so callers must
			// check for null.
			ImExFormatAdapterBase adapter = FindAdapter(fileHandlingPolicies, format);
			if (adapter == null)
			{
				m_log.ErrorFormat("No adapter found for the extension {0}", format);
				return null;
			}

			// The file is read into a throwaway model first, and only the converted result reaches
			// the destination model.
			QuadriModel tempImportedModel = CreateTempModel(adapter); // create empty import model
			
			// The temporary import model is disposed in finally, even when opening or conversion
			// throws.
			try
			{
				// A null format version is passed on as an empty string.
				string formatVersion = string.IsNullOrEmpty(command.FormatVersion) ? string.Empty : command.FormatVersion;
				fileHandlingPolicies.OpenFile(command.FileName, formatVersion, adapter, tempImportedModel); // importing file to temporary model

				QuadriFeatureSet resultingFeatureSet = ConvertModel(tempImportedModel, conversionFile, fileHandlingPolicies, parentTask, model); // convert the temporary model to our actual model
				return resultingFeatureSet;
			}
			finally
			{
				if (tempImportedModel != null) tempImportedModel.Dispose();
			}
		}

		/// <summary>
		/// Find the adapter based on file extension
		/// </summary>
		/// <param name="fileHandlingPolicy">File handling policy helper object</param>
		/// <param name="extension">File extension</param>
		/// <returns>Adapter for specified extension</returns>
		protected ImExFormatAdapterBase FindAdapter(FileHandlingPolicies fileHandlingPolicy, string extension)
		{
            var foundAdapters = fileHandlingPolicy.FileToolkit.AdapterManager.FindAdaptersForExtension(extension);

            // A null or empty adapter list falls through to null.
            if (foundAdapters != null && foundAdapters.Count > 0)
            {
                foreach (var adapter in foundAdapters)
                {
                    foreach (var aextension in adapter.SupportedExtensions)
                    {
                        // The comparison ignores case, so "XML" matches "xml". The first adapter
                        // that lists the extension wins.
                        if(extension.ToUpper() == aextension.ToUpper())
						    return adapter;
                    }
                }
            }

			return null;
		}

		/// <summary>
		/// Creates a temp model ready to be imported to
		/// </summary>
		/// <param name="adapter">Adapter to be used</param>
		/// <returns>Created temp model</returns>
		protected QuadriModel CreateTempModel(ImExFormatAdapterBase adapter)
		{
			// Create empty quadri model to import
			QuadriProjectCreateArgs projCreateArgs = new QuadriProjectCreateArgs();
			// The import model uses the adapter's type registry, so the file's feature types can
			// be created in it.
			projCreateArgs.TypeRegistryId = adapter.TypeRegistryID;
			return QuadriModel.CreateTemporary("ImportFromFileCommandStrategy_ImportModel", projCreateArgs);
		}

		/// <summary>
		/// Creates a temp conversion model to import the features to
		/// </summary>
		/// <returns>Created model</returns>
		protected QuadriModel CreateTempConversionModel()
		{
			// Create empty quadri model to import
			QuadriProjectCreateArgs projCreateArgs = new QuadriProjectCreateArgs(); // deliberately leave default type registry
			// The conversion target keeps the default registry, which is the one the conversion
			// rules write into.
			return QuadriModel.CreateTemporary("ImportFromFileCommandStrategy_ConvertedModel", projCreateArgs);
		}

		/// <summary>
		/// Convert temp import model to our model
		/// </summary>
		/// <param name="tempImportedModel">Temporary model used for import</param>
		/// <param name="conversionFile">Conversion file path</param>
		/// <param name="fileHandlingPolicy">File handling policy helper object</param>
		/// <param name="parentTask">Parent task for the newly created task</param>
		/// <param name="model">Destination model</param>
		/// <returns>Resulting feature set after the copy</returns>
		protected QuadriFeatureSet ConvertModel(QuadriModel tempImportedModel, string conversionFile, FileHandlingPolicies fileHandlingPolicy, ITaskFolder parentTask, QuadriModel model)
		{
			QuadriModel tempConvertedModel = CreateTempConversionModel();
			try
			{
				ConversionPolicies conversionPolicies = new ConversionPolicies(ServiceManager.Instance);
				// Conversion errors go to the same log as the file handling errors.
				conversionPolicies.ConvArgs.ErrorLog = fileHandlingPolicy.FileArgs.ErrorLog;
				conversionPolicies.ConvToolkit.ConvertObjectModel(conversionFile, tempImportedModel, tempConvertedModel, true);

				// Batch update wraps the copy, and EndBatchUpdate runs in finally even when
				// CopyModel throws.
				model.BeginBatchUpdate();
				try
				{
					List<int> taskIds = new List<int>();
					QuadriFeatureIdList createdFeatures = new QuadriFeatureIdList();
					QuadriFeatureSet resultingFeatureSet = model.CopyModel(
						tempConvertedModel,
						parentTask,
						taskIds,
						QuadriModelCopyArgs.Empty,
						createdFeatures);
					return resultingFeatureSet;
				}
				finally
				{
					model.EndBatchUpdate();
				}
			}
			finally
			{
				// The converted model is disposed once copied, so the returned set refers only to
				// the destination model.
				if (tempConvertedModel != null) tempConvertedModel.Dispose();
			}

		} // end of ConvertModel()

	}
}
