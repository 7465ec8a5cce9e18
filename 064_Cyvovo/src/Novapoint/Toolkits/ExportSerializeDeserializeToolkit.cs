using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Log;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Tools;
using Application = Cyvovo.Core.Application.ApplicationBase;

namespace Cyvovo.Novapoint.Toolkits
{
	/// <summary>
	/// Toolkit for serialize and deserialize export tasks
	/// </summary>
	public static class ExportSerializeDeserializeToolkit
	{
		/// <summary>
		/// Toolkit for serializing the Xml filename used for saving the result.
		/// </summary>
		/// <param name="serializer">The serializer to serialize.</param>
		/// <param name="options">The saveFileOptions containing the result needed to be serialized.</param>
		public static void SerializeFilename(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
		{
			if (serializer == null || options == null)
			{
				return;
			}

			// With no file names nothing is written, not even the SaveToTask flag.
			if (options.SaveFileName == null || options.SaveFileName.Count <= 0)
			{
				return;
			}

			serializer.SaveToTask = options.SaveToTask;

			// With SaveToTask the exported files are stored inside the task itself, so the files
			// on disk are only temporary copies and are deleted after they are applied.
			if (options.SaveToTask)
			{
				var savedFiles = options.SaveFileName.ToArray();
				serializer.ApplyExportedFiles(savedFiles);

				//Temporary files need to be removed.
				foreach (var savedFile in savedFiles)
				{
					if (File.Exists(savedFile))
					{
						try
						{
							// A failed delete is only logged; the contents are already in the
							// task, so the save still succeeds.
							File.Delete(savedFile);
						}
						catch(Exception ex)
						{
							LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Delete temporary file error", ex);
						}
					}
				}
			}
			else
			{
				// For export to a connection only the bare file name is kept, e.g.
				// "C:\tmp\out.xml" becomes "out.xml"; otherwise the full path is kept. Only the
				// first name is stored.
				serializer.FileName = serializer.DoExportToConnection ? Path.GetFileName(options.SaveFileName[0]) : options.SaveFileName[0];
			}
		}

        /// <summary>
        /// Toolkit for deserializing the Xml filename used for saving the result
        /// </summary>
        /// <param name="serializer">The serializer to set the state to.</param>
        /// <param name="options">The saveFileOptions containing the filename.</param>
        public static void DeserializeFilename(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            // The flag is restored even when no file name is stored.
            options.SaveToTask = serializer.SaveToTask;

            if (string.IsNullOrEmpty(serializer.FileName))
            {
                return;
            }

            // Appends to the existing list without clearing it, so repeated loads into the same
            // options add duplicates.
            options.SaveFileName.Add(serializer.FileName);
        }

		/// <summary>
		/// Serializes the XmlFilename used by the ConvertModel task.
		/// </summary>
		/// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
		/// <param name="options">The <see cref="ConvertModelToolOptions"/>.</param>
		public static void SerializeConversionfileName(ExportProcessTaskSerializer serializer, ConvertModelToolOptions options)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}

			var conversions = options.SelectedConversionFiles.Select(x => Path.GetFileName(x)).ToList();
			var conversionsRuleLocations = new List<ConversionRuleLocation>();
			foreach (var selectedConversionFile in options.SelectedConversionFiles)
			{

				// Each rule location records its category as derived from the path, so a later
				// load can find the rule again if the file has moved.
				var ruleLocation = new ConversionRuleLocation(selectedConversionFile);
				ruleLocation.ConversionRuleCategory = ruleLocation.GetConversionRuleCategoryFromPath(selectedConversionFile);			
				conversionsRuleLocations.Add(ruleLocation);
			}
			// Two forms are written: full locations as JSON, and bare file names joined by ';' for
			// readers that only know the older field.
			serializer.SelectedConversionFileLocation = JsonConvert.SerializeObject(conversionsRuleLocations);
			serializer.SelectedConversionFile = string.Join(";", conversions); 
		}

		/// <summary>
		/// Deserializes the XmlFilename used by the ConvertModel task.
		/// </summary>
		/// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
		/// <param name="options">The <see cref="ConvertModelToolOptions"/>.</param>
		public static void DeserializeConversionfileNames(ExportProcessTaskSerializer serializer, ConvertModelToolOptions options)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}

			// Selection is always rebuilt from the saved task, so no earlier entries survive a
			// load even when nothing is stored.
			options.SelectedConversionFiles.Clear();

			if (string.IsNullOrEmpty(serializer.SelectedConversionFile) && string.IsNullOrEmpty(serializer.SelectedConversionFileLocation))
			{
				return;
			}

			if (!string.IsNullOrEmpty(serializer.SelectedConversionFileLocation))
			{
				// The location JSON written by SerializeConversionfileName takes precedence over
				// the plain name list when both are present.
				var conversionRuleLocations = JArray.Parse(serializer.SelectedConversionFileLocation).ToObject<List<ConversionRuleLocation>>();
				if (conversionRuleLocations != null)
				{
					foreach (var conversionRuleLocation in conversionRuleLocations)
					{
						// The stored path is kept before VerifyOrReplaceFilePath runs so the log
						// can name the path that was not found if that call empties
						// FullPathFileName.
						var conversionRuleName = conversionRuleLocation.FullPathFileName;
						conversionRuleLocation.VerifyOrReplaceFilePath();

						if (!string.IsNullOrEmpty(conversionRuleLocation.FullPathFileName))
						{
							options.SelectedConversionFiles.Add(conversionRuleLocation.FullPathFileName);
						}
						else
						{
							var log = Application.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
								log.ErrorFormat(Properties.Resources.ConversionFileForReImportNotFound, conversionRuleName);
						}
					}
				}
			}
			else
			{
				// Legacy form without location data: a ';'-separated list of names, e.g.
				// "a.xml;b.xml" gives "a.xml" then "b.xml". Empty segments from ";;" or a trailing
				// ';' are skipped by the length check below.
				var tail = serializer.SelectedConversionFile;
				bool defaultRule = false;
				
				while (tail.Length > 0)
				{
					var index = tail.IndexOf(";", StringComparison.Ordinal);
					string name;
					if (index > -1)
					{
						name = tail.Substring(0, index);
						tail = tail.Substring(index + 1);
					}
					else
					{
						name = tail;
						tail = "";
					}

					if (name.Length > 0)
					{
						var fullPath = name;

						if (!File.Exists(name))
						{
							if (!string.IsNullOrEmpty(Path.GetDirectoryName(name)))
							{
								// Only a name whose folder is the user conversion folder counts as
								// a default rule; a bare file name leaves the flag as set by the
								// previous entry, since it is not reset per entry.
								defaultRule = Path.GetDirectoryName(name) == NovapointConfiguration.GetUserConversionFolder();
							}
							// The last argument is the inverse of defaultRule, so default rules
							// and other rules are searched differently. The result may be null
							// when nothing matches, and that case is handled below.
							name = NovapointConfiguration.FindConversionFileNameMatch(name, ProjectRuleTaskHelper.GetProjectRuleFolders(ProjectRuleType.Conversion), !defaultRule);
						}

						// Only existing files are added; everything else is logged so the user
						// sees which rule could not be restored instead of the task failing.
						if (name != null && File.Exists(name))
						{
							options.SelectedConversionFiles.Add(name);
						}
						else
						{
							var log = Application.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
							// Logging prefers the resolved name, then the stored name, then a
							// message without a name.
							if (name != null)
							{
								log.ErrorFormat(Properties.Resources.ConversionFileForReImportNotFound, name);
							}
							else if (fullPath != null)
							{
								log.ErrorFormat(Properties.Resources.ConversionFileForReImportNotFound, fullPath);
							}
							else
							{
								log.Error(Properties.Resources.ConversionFileForReImportNotFound);
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Toolkit for serializing the format used for the Xml export.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
        /// <param name="options">The saveFileOptions containing the format.</param>
        public static void SerializeFormat(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            // Besides storing the format, this also writes the format back to options, normalising
            // null to an empty string.
            serializer.Format = options.Format;

            if (string.IsNullOrEmpty(serializer.Format))
            {
                options.Format = string.Empty;
                return;
            }

            options.Format = serializer.Format;
        }

        /// <summary>
        /// Toolkit for deserializing the format used for the Xml export.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
        /// <param name="options">The <see cref="ConvertModelToolOptions"/> containing the format.</param>
        public static void DeserializeFormat(ExportProcessTaskSerializer serializer, ConvertModelToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(serializer.Format))
            {
                options.DestinationFormat = string.Empty;
                return;
            }

            options.DestinationFormat = serializer.Format;
        }

        /// <summary>
        /// Toolkit for serializing CoordinateOptions.
        /// </summary>
        /// <param name="serializer">The serializer to set the state to.</param>
        /// <param name="options">The fileOptions containing the differents states.</param>
        public static void SerializeCrsOptions(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            // Id fields are written only when non-zero, so 0 stays as the value meaning no id, and
            // DeserializeCrsOptions reads it back the same way.
            serializer.HasCoordinateTransformation = options.HasCoordinateTransformation;

            // From
            if (options.FromCrs != null && !options.FromCrs.IsUndefined)
            {
                if (options.FromCrs.ProjectedCrsId != 0)
                {
                    serializer.FromHorizontal = options.FromCrs.ProjectedCrsId;
                }

                if (options.FromCrs.VerticalCrsId != 0)
                {
                    serializer.FromVertical = options.FromCrs.VerticalCrsId;
                }

                if (options.FromCrs.CompoundCrsId != 0)
                {
                    serializer.FromCompound = options.FromCrs.CompoundCrsId;
                }

                serializer.FromCrsLibrary = options.FromCrs.Library;

                var packages = options.FromCrs.CrsPackages;
                if (packages != null && packages.Count > 0)
                {
                    // Packages and the text form of the CRS are written only together and only
                    // when packages exist; otherwise just ids and library are saved.
                    serializer.FromCrsPackages = CrsPackage.EncodeAsString(packages);
                    serializer.FromCrs = options.FromCrs.ToString();
                }
            }
 
            // To
            if (options.ToCrs != null && !options.ToCrs.IsUndefined)
            {
                if (options.ToCrs.ProjectedCrsId != 0)
                {
                    serializer.ToHorizontal = options.ToCrs.ProjectedCrsId;
                }

                if (options.ToCrs.VerticalCrsId != 0)
                {
                    serializer.ToVertical = options.ToCrs.VerticalCrsId;
                }

                if (options.ToCrs.CompoundCrsId != 0)
                {
                    serializer.ToCompound = options.ToCrs.CompoundCrsId;
                }

                serializer.ToCrsLibrary = options.ToCrs.Library;

                var packages = options.ToCrs.CrsPackages;
                if (packages != null && packages.Count > 0)
                {
                    // The target packages go into CrsPackages, not a "To"-prefixed field;
                    // DeserializeCrsOptions reads them from the same field.
                    serializer.CrsPackages = CrsPackage.EncodeAsString(packages);
                    serializer.ToCrs = options.ToCrs.ToString();
                }
            }
        }

        /// <summary>
        /// Toolkit for deserializing CoordinateOptions.
        /// </summary>
        /// <param name="serializer">The serializer to set the state to.</param>
        /// <param name="options">The fileOptions containing the differents states.</param>
        public static void DeserializeCrsOptions(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            options.HasCoordinateTransformation = serializer.HasCoordinateTransformation;

            // CrsData is always recreated, so after a load FromCrs and ToCrs are never null even
            // when nothing was saved.
            options.FromCrs = new CrsData
            {
                ProjectedCrsId = serializer.FromHorizontal,
                VerticalCrsId = serializer.FromVertical,
                CompoundCrsId = serializer.FromCompound,
                Library = serializer.FromCrsLibrary
            };
            try
            {
                // Decoded packages switch the library to "TGL". Without packages, a projected id
                // with no stored library falls back to "EPSG". A decoding error is only logged and
                // keeps the id-based CRS.
                var fromCrsPackages = CrsPackage.DecodeString(serializer.FromCrsPackages);
                if (fromCrsPackages != null)
                {
                    options.FromCrs.CrsPackages = fromCrsPackages;
                    options.FromCrs.Library = "TGL";
                }
                else if (options.FromCrs.ProjectedCrsId != 0 && options.FromCrs.Library == null)
                {
                    options.FromCrs.Library = "EPSG";
                }
            }
            catch (Exception ex)
            {
                // The logger is keyed on the import toolkit type, so these errors appear under
                // that logger name.
                ILog logger = LogManager.GetLogger(typeof(ImportSerializeDeserializeToolkit));
                logger.Error(ex);
            }

            options.ToCrs = new CrsData
            {
                ProjectedCrsId = serializer.ToHorizontal,
                VerticalCrsId = serializer.ToVertical,
                CompoundCrsId = serializer.ToCompound,
                Library = serializer.ToCrsLibrary
            };
            try
            {
                var toCrsPackages = CrsPackage.DecodeString(serializer.CrsPackages);
                if (toCrsPackages != null)
                {
                    options.ToCrs.CrsPackages = toCrsPackages;
                    options.ToCrs.Library = "TGL";
                }
                else if (options.ToCrs.ProjectedCrsId != 0 && options.ToCrs.Library == null)
                {
                    options.ToCrs.Library = "EPSG";
                }
            }
            catch (Exception ex)
            {
                ILog logger = LogManager.GetLogger(typeof(ImportSerializeDeserializeToolkit));
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Toolkit for deserializing the XML-Id of the EdsTask used for data cleaning using EDS.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
        /// <param name="edsTaskOptions">The edsTaskOptions.</param>
        public static void DeserializeEdsMap(ExportProcessTaskSerializer serializer, EDSTaskToolOptions edsTaskOptions)
        {
            if (serializer == null || edsTaskOptions == null)
            {
                return;
            }

            edsTaskOptions.SelectedEDSTask = serializer.SelectedEdsTaskId;
        }

        /// <summary>
        /// Toolkit for serializing the XML-Id of the EdsTask used for data cleaning using EDS.
        /// </summary>
        /// <param name="serializer">The serializer to serialize.</param>
        /// <param name="edsTaskOptions">The edsTaskOptions to get the SelectedEDSTask from.</param>
        public static void SerializeEdsMap(ExportProcessTaskSerializer serializer, EDSTaskToolOptions edsTaskOptions)
        {
            if (serializer == null || edsTaskOptions == null)
            {
                return;
            }

            serializer.SelectedEdsTaskId = edsTaskOptions.SelectedEDSTask;
        }

        /// <summary>
        /// Toolkit for deserializing format.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
        /// <param name="options">The saveFileOptions containing the formatvalues.</param>
        public static void DeserializeFormat(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(serializer.Format))
            {
                options.Format = string.Empty;
                return;
            }

            options.Format = serializer.Format;
        }

        /// <summary>
        /// Toolkit for serializing queryselection options
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>.</param>
        /// <param name="queryOptions">The queryToolOptions</param>
        public static void SerializeSelection(ExportProcessTaskSerializer serializer, FeatureQueryToolOptions queryOptions)
        {
            if (serializer == null || queryOptions == null)
            {
                return;
            }

            serializer.SelectionQuery = queryOptions.SelectionQuery;
        }

        /// <summary>
        /// Toolkit for serializing the adapter options
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the adapter options to.</param>
        /// <param name="fileOptions">The <see cref="SaveFileToolOptions"/> containing the adapter options to serialize.</param>
        public static void SerializeAdapterOptions(ExportProcessTaskSerializer serializer, SaveFileToolOptions fileOptions)
        {
            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }
            if (fileOptions == null)
            {
                throw new ArgumentNullException(nameof(fileOptions));
            }
            if (fileOptions.WriterOptions == null)
            {
                throw new ArgumentException("No WriterOptions set", nameof(fileOptions));
            }

            // The writer's already serialized string is stored as is; no parsing happens here.
            serializer.AdapterOptions = fileOptions.WriterOptions.SerializedAdapterSpecificOptions;
        }

        /// <summary>
        /// Toolkit for deserializing the adapter options
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> containing the adapter options.</param>
        /// <param name="fileOptions">The <see cref="SaveFileToolOptions"/> to set the adapter options to.</param>
        public static void DeserializeAdapterOptions(ExportProcessTaskSerializer serializer, SaveFileToolOptions fileOptions)
        {
            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }
            if (fileOptions == null)
            {
                throw new ArgumentNullException(nameof(fileOptions));
            }

			string options = serializer.AdapterOptions;
			// A missing value leaves all adapter settings untouched, while an empty string is
			// still applied but does not set HasAdapterOptions.
			if (options == null)
				return;

			fileOptions.SerializedAdapterOptions = options;
	        // WriterOptions may not exist yet at load time, so the string is also kept on
	        // fileOptions directly.
	        if (fileOptions.WriterOptions != null)
	        {
				fileOptions.WriterOptions.SerializedAdapterSpecificOptions = serializer.AdapterOptions;
	        }

	        if (serializer.AdapterOptions != string.Empty)
	        {
		        fileOptions.HasAdapterOptions = true;
	        }
		}

        /// <summary>
        /// Toolkit for deserializing the export to connection bool.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> containing the bool.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> to set the bool to.</param>
        public static void DeserializeDoExportToConnection(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            options.DoExportToConnection = serializer.DoExportToConnection;
        }

        /// <summary>
        /// Toolkit for serializing the bool DoExportToConnection
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set this bool to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> containing the bool.</param>
        public static void SerializeDoExportToConnection(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
        {
            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            serializer.DoExportToConnection = options.DoExportToConnection;
        }

        /// <summary>
        /// Toolkit for deserializing the ConnectedProject string.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  containing the string.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> to set the string to.</param>
        public static void DeserializeConnectedProject(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            options.ConnectedProject = serializer.ConnectedProject;
        }

        /// <summary>
        /// Toolkit for serializing the string ConnectedProject.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the string to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> containing the string.</param>
	    public static void SerializeConnectedProject(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
	    {
		    if (serializer == null)
		    {
			    throw new ArgumentNullException(nameof(serializer));
		    }
		    if (options == null)
		    {
			    throw new ArgumentNullException(nameof(options));
			}

		    serializer.ConnectedProject = options.ConnectedProject;
	    }

        /// <summary>
        /// Toolkit for serializing the list of connected objects.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the string to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/>  containing the list.</param>
	    public static void SerializeConnectedObjects(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
	    {
		    if (serializer == null)
		    {
			    throw new ArgumentNullException(nameof(serializer));
		    }
		    if (options == null)
		    {
			    throw new ArgumentNullException(nameof(options));
		    }

		    if (options.ConnectedObjects != null)
		    {
			    // Return the complete path
			    serializer.ConnectedObjectPath = Path.Combine(options.ConnectedObjects.ToArray());
		    }
        }

        /// <summary>
        /// Serialize connected objects.
        /// </summary>
        /// <param name="connectedObjectPath">The path as a string to set the connected objects to.</param>
        /// <param name="connectedObjects">The list of connected objects to set the path to.</param>
		public static void SerializeConnectedObjects(ref string connectedObjectPath, List<string> connectedObjects)
		{
			if (connectedObjects != null)
			{
				// Return the complete path
				connectedObjectPath = System.IO.Path.Combine(connectedObjects.ToArray());
			}
			else
			{
				// Null input gives an empty string, which the matching deserializer treats as
				// nothing stored.
				connectedObjectPath = string.Empty;
			}
		}

        /// <summary>
        /// Deserialize connected objects.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  containing the list.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/>  to set the list to.</param>
        public static void DeserializeConnectedObjects(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            var savedPath = serializer.ConnectedObjectPath;
            if (savedPath == null)
            {
                savedPath = String.Empty;
            }
            if (savedPath == string.Empty)
            {
                return;
            }

            // Splitting restores the parts written by Path.Combine; an empty string returns early,
            // leaving the existing list unchanged.
            var path = savedPath.Split('\\');
            options.ConnectedObjects = new List<string>(path);
        }

        /// <summary>
        /// Deserialize connected objects.
        /// </summary>
        /// <param name="connectedObjectPath">The path as a string to set the connected objects from.</param>
        /// <param name="connectedObjects">The list of connected objects to set the path from.</param>
        public static void DeserializeConnectedObjects(string connectedObjectPath, ref List<string> connectedObjects)
		{
            if (connectedObjectPath == null)
            {
                connectedObjectPath = String.Empty;
            }
            if (connectedObjectPath == string.Empty)
            {
				// The ref list stays untouched when nothing is stored.
				return;
            }

            var path = connectedObjectPath.Split('\\');
			connectedObjects = new List<string>(path);
		}

        /// <summary>
        /// Toolkit for serializing the connected object ids list.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the string to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> containing the list.</param>
        public static void SerializeConnectedIdObjects(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}

			if (options.ConnectedSelectionIdPathList != null)
			{
				// Return the complete path
				serializer.ConnectedSelectionIdPaths = Path.Combine(options.ConnectedSelectionIdPathList.ToArray());
			}
		}

        /// <summary>
        /// Serialize connected objects by id.
        /// </summary>
        /// <param name="connectedObjectPath">The connected object path to serialize the object to.</param>
        /// <param name="connectedObjects">The connected objects to serialize the object from.</param>
        public static void SerializeConnectedIdObjects(ref string connectedObjectPath, List<string> connectedObjects)
		{
			if (connectedObjects != null)
			{
				// Return the complete path
				connectedObjectPath = System.IO.Path.Combine(connectedObjects.ToArray());
			}
			else
			{
				connectedObjectPath = string.Empty;
			}
		}

        /// <summary>
        /// Toolkit for deserializing the List of connected object id paths.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  containing the list.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/>  to set the list to.</param>
        public static void DeserializeSelectedObjectIds(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			if (serializer == null || options == null)
			{
				return;
			}

			var connectedSavedPath = serializer.ConnectedSelectionIdPaths;
			if (connectedSavedPath == null)
			{
				connectedSavedPath = String.Empty;
			}

			if (connectedSavedPath == string.Empty)
			{
				return;
			}

			var path = connectedSavedPath.Split('\\');
			options.ConnectedSelectionIdPathList = new List<string>(path);
		}

        /// <summary>
        /// Deserialize selected object ids list.
        /// </summary>
        /// <param name="connectedObjectPath">The string containing the ids.</param>
        /// <param name="selectedObjectsIdPath">The list of ids to set the string from.</param>
		public static void DeserializeSelectedObjectIdList(string connectedObjectPath, ref List<string> selectedObjectsIdPath)
		{
			if (connectedObjectPath == null)
			{
				connectedObjectPath = string.Empty;
			}
			if (connectedObjectPath == string.Empty)
			{
				return;
			}

			var path = connectedObjectPath.Split('\\');
			selectedObjectsIdPath = new List<string>(path);
		}

        /// <summary>
        /// Toolkit for serializing the connected service provider string.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the string to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> to containing the string.</param>
        public static void SerializeConnectedServiceProvider(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}
			// A null provider keeps any value the serializer already holds instead of clearing it.
			if (options.ConnectedServiceProvider == null)
			{
				return;
			}

			serializer.ConnectedServiceProvider = options.ConnectedServiceProvider;
		}

        /// <summary>
        /// Toolkit for deserializing the connected service provider.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  containing the string.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> to set the string to.</param>
        public static void DeserializeConnectedServiceProvider(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			if (serializer == null || options == null)
			{
				return;
			}

			options.ConnectedServiceProvider = serializer.ConnectedServiceProvider;
		}

        /// <summary>
        /// Toolkit for serializing the connected repository id string.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the string to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> containing the string.</param>
        public static void SerializeConnectedRepositoryId(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}
			if (options.ConnectedRepositoryId == null)
			{
				return;
			}

			serializer.ConnectedRepositoryId = options.ConnectedRepositoryId;
		}

        /// <summary>
        /// Toolkit for deserializing the connected repository id string.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> containing the string.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> to set the string to.</param>
        public static void DeserializeConnectedRepositoryId(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			// A stored null never overwrites an id already set on options.
			if (serializer == null || options == null ||
			    serializer.ConnectedRepositoryId == null)
			{
				return;
			}

			options.ConnectedRepositoryId = serializer.ConnectedRepositoryId;
		}

        /// <summary>
        /// Toolkit for serializing the list of connected selection id strings.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the list to.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> containing the list.</param>
        public static void SerializeConnectedSelectionIdPathList(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			// Null arguments are not checked here, and a null list is written as the JSON text
			// "null".
			serializer.ConnectedSelectionIdPaths = JsonConvert.SerializeObject(options.ConnectedSelectionIdPathList);
		}

        /// <summary>
        /// Toolkit for deserializing the list of connected selection id strings.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  containing the list.</param>
        /// <param name="options">The <see cref="ExternalDeliveryToolOptions"/> to set the list to.</param>
        public static void DeserializeConnectedSelectionIdPathList(ExportProcessTaskSerializer serializer, ExternalDeliveryToolOptions options)
		{
			if (serializer.ConnectedSelectionIdPaths != null)
			{
				// JSON "null" deserializes to a null list.
				options.ConnectedSelectionIdPathList = JsonConvert.DeserializeObject<List<string>>(serializer.ConnectedSelectionIdPaths);
			}
		}

        /// <summary>
        /// Toolkit for serializing the bool is stakeout.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> to set the bool to.</param>
        /// <param name="options">The <see cref="SaveFileToolOptions"/> containing the bool.</param>
	    public static void SerializeDoExportAsStakeout(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
	    {
			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}
			if (options == null)
			{
				throw new ArgumentNullException(nameof(options));
			}
			
			serializer.DoExportAsStakeout = options.IsStakeout;
	    }

        /// <summary>
        /// Toolkit for deserializing the bool is stakeout.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/> containing the bool.</param>
        /// <param name="options">The <see cref="SaveFileToolOptions"/> to set the bool to.</param>
        public static void DeserializeDoExportAsStakeout(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
		{
			if (serializer == null || options == null)
			{
				return;
			}

			options.IsStakeout = serializer.DoExportAsStakeout;
		}

        /// <summary>
        /// Toolkit for serializing the selected distance and angular units.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  to set the enumvalues to.</param>
        /// <param name="options">The <see cref="SaveFileToolOptions"/>  containing the enumvalues.</param>
        public static void SerializeUnitOptions(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null || options.SelectedAdapterUnits == null)
            {
                return;
            }

            ValueType distanceType;
            // Units missing from the dictionary are saved as metre and sexagesimal, so a load
            // always finds both entries.
            if (options.SelectedAdapterUnits.TryGetValue(MeasurementType.Distance, out distanceType))
            {
                serializer.SelectedDistanceUnit = (DistanceType)distanceType;
            }
            else
            {
                serializer.SelectedDistanceUnit = DistanceType.Metre;
            }

            ValueType angleType;
            if (options.SelectedAdapterUnits.TryGetValue(MeasurementType.Angular, out angleType))
            {
                serializer.SelectedAngularUnit = (AngularType)angleType;
            }
            else
            {
                serializer.SelectedAngularUnit = AngularType.Sexagesimal;
            }
        }

        /// <summary>
        /// Toolkit for deserializing the selected distance and angular units.
        /// </summary>
        /// <param name="serializer">The <see cref="ExportProcessTaskSerializer"/>  containing the enumvalues.</param>
        /// <param name="options">The <see cref="SaveFileToolOptions"/> to set the enumvalues to.</param>
        public static void DeserializeUnitOptions(ExportProcessTaskSerializer serializer, SaveFileToolOptions options)
        {
            if (serializer == null || options == null)
            {
                return;
            }

            // The dictionary is replaced, not merged, so any other measurement types held before
            // are dropped.
            options.SelectedAdapterUnits = new Dictionary<MeasurementType, ValueType>();
            options.SelectedAdapterUnits.Add(MeasurementType.Distance, serializer.SelectedDistanceUnit);
            options.SelectedAdapterUnits.Add(MeasurementType.Angular, serializer.SelectedAngularUnit);
        }
    }
}
