using System;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Beldalio.ImExBeldalio;
using QuadriMetaModel = Cyvovo.Beldalio.Core.QuadriMetaModel;

namespace Cyvovo.Novapoint.Core.Toolkits
{
	public static class ExportModelPolicies
	{
		public static QuadriModel CreateTemporaryModelForNVDBExport()
		{
			QuadriModel exportModel = null;
			string modelname;

			QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
			// The temporary model uses a fixed type registry id and copies the CRS of the active
			// model, so a binder with an active model is required.
			args.TypeRegistryId = 592;
			args.CRS = new CrsData();
			args.CRS.ProjectedCrsId = Novapoint.CurrentBinder.ActiveModel.Project.CRS.ProjectedCrsId;
			args.CRS.VerticalCrsId = Novapoint.CurrentBinder.ActiveModel.Project.CRS.VerticalCrsId;

			Random r = new Random();
			// A random suffix lowers the chance of clashing with an earlier export file in the
			// same folder; no uniqueness check is made.
			var randomId = r.Next();
			var modelName = $"NVDB_EXPORT_{randomId}";

			Binder binder = Novapoint.CurrentBinder;
			// With no current binder, null is returned and no model is created.
			if (null != binder)
			{
				var fileInfo = new System.IO.FileInfo(binder.Filename);
				modelname = fileInfo.DirectoryName;
				string Path = System.IO.Path.Combine(modelname, string.Format("{0}{1}", modelName,
					".QuadriModel"));
				exportModel = QuadriModel.CreateNew(Path, args);

				ImExProcessMetaData metaData = new ImExProcessMetaData(exportModel);
				exportModel.MetaData.Add(metaData);
			}

			return exportModel;
		}

		/// <summary>
		/// Combines Create processModel and crs and updates processModel.MetaData list with ImExProcessMetadata information
		/// Using the adapters crsdata
		/// </summary>
		public static QuadriModel CreateModelForExport(ImExFormatAdapterBase adapter, ConversionFileInfo conversionFileInfo = null)
		{
			string modelName = getDefaultExportDbName();
			return CreateModelForExport(modelName, adapter, conversionFileInfo);
		}

		public static QuadriModel CreateModelForExport(ImExFormatAdapterBase adapter, ICrsData crsData, ConversionFileInfo conversionFileInfo = null)
		{
			string modelName = getDefaultExportDbName();
			return CreateModelForExport(modelName, adapter, crsData, conversionFileInfo);
		}

		public static QuadriModel CreateModelForExport(ImExFormatAdapterBase adapter)
		{
			string modelName = getDefaultExportDbName();
			return CreateModelForExport(modelName, adapter, (ConversionFileInfo)null);
		}

		public static QuadriModel CreateCopyModel(QuadriModel sourceModel)
		{
			string modelName = getDefaultExportDbName();
			return CreateModelFromSource(modelName, sourceModel);
		}

		private static QuadriModel CreateModelFromSource(string modelName, QuadriModel sourceModel)
		{
			if (null == sourceModel)
			{
				return null;
			}

			QuadriProjectCreateArgs args = ModelHelper.GetProjectArgsFromModel(sourceModel);
			return QuadriModel.CreateTemporary(modelName, args);
		}

		public static QuadriModel CreateModelForExport(string modelName, ImExFormatAdapterBase adapter, ConversionFileInfo conversionFileInfo = null)
		{
			return CreateModelForExport(modelName, adapter, new CrsData(), conversionFileInfo);
		}

		public static QuadriModel CreateModelForExport(string modelName, ImExFormatAdapterBase adapter, ICrsData crsData, ConversionFileInfo conversionFileInfo = null)
		{
			QuadriModel model = null;

			QuadriProjectCreateArgs createArgs = new QuadriProjectCreateArgs();

			//default chosen, overwritten  
			if (null != conversionFileInfo)
			{
				createArgs.Producer = conversionFileInfo.DestinationProducer;
				createArgs.Owner = conversionFileInfo.DestinationOwner;

				int typeReg;
				if (GetTypeRegistryIdFromConversionFileOrQuadriDB(conversionFileInfo, out typeReg))
				{
					createArgs.TypeRegistryId = typeReg;
				}
				else{
                    Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Cyvovo.Core.Properties.Resources.UnableToGetTyperegistryId, conversionFileInfo.Filename);
					// If the conversion file gives no usable id, the failure is logged and the
					// adapter's registry id is used.
					createArgs.TypeRegistryId = adapter.TypeRegistryID;
				}
			}
			else
			{
				createArgs.TypeRegistryId = adapter.TypeRegistryID;
			}

			var dynamicFeatureCatalog = adapter as IDynamicFeatureCatalog;
			if (dynamicFeatureCatalog != null)
			{
				createArgs.Owner = dynamicFeatureCatalog.Owner;
				createArgs.Producer = dynamicFeatureCatalog.Producer;

				//When importing logo package it might need installation
				if (string.IsNullOrEmpty(dynamicFeatureCatalog.FeatureCatalogFileName))
				{
					// An empty catalog file name triggers an install or update before the name is
					// read again.
					dynamicFeatureCatalog.InstallOrUpdateFeatureCatalog();
				}

				createArgs.TypeRegistryFileName = dynamicFeatureCatalog.FeatureCatalogFileName;
				if (string.IsNullOrEmpty(createArgs.TypeRegistryFileName))
				{
					// If there is still no catalog file, null is returned instead of a model.
					return null;
				}
			}

			//The coordindate system for the filter is applied
			if (null != crsData && !crsData.IsUndefined)
			{
				createArgs.CRS = crsData;
			}
			else //Or a default CRS is chosen, consistent with CRS selected earlier in workset
			{
				// This cast expects the active model of the current model set to be a QuadriModel.
				var activeModel = (QuadriModel)Cyvovo.Core.Application.ApplicationBase.DataManager.CurrentModelSet.ActiveModel;
				createArgs.CRS = activeModel.Project.CRS;
			}

			//ModelUnitSystem is set to same as CRS
			createArgs.ModelUnitSystem = CrsImportSetting.GetUnitSystemValueFromCrs(createArgs.CRS);

			model = QuadriModel.CreateTemporary(modelName, createArgs);

			ImExProcessMetaData metaData = new ImExProcessMetaData(model);
			model.MetaData.Add(metaData);
			return model;
		}

		/// <summary>
		/// Gets the model's typeregistry id using <paramref name="conversionFileInfo"/> (a conversionFileInfo setting row).
		/// Handles use case of destination model being of typeregistry QuadriDB with version number not equal to the most recent installed
		/// version. In this case it attempts to to get/find the most recent qdb catalogue, and return its typeregistry id in <paramref name="typeReg"/>
		/// </summary>
		public static bool GetTypeRegistryIdFromConversionFileOrQuadriDB(ConversionFileInfo conversionFileInfo, out int typeReg)
		{
			// typeReg is 0 whenever false is returned.
			typeReg = 0;
			int   fTypeRegistryId;

			if (!int.TryParse(conversionFileInfo.DestinationFeatureCatalog, out fTypeRegistryId))
			{
				//no valid typeReg found in settings
				return false;
			}

			typeReg = fTypeRegistryId;
			if (typeReg == FileHandlingPolicies.QuadriDBCurrentVersion)
			{
				return true;
			}

			//No need to perform a search if conversionFileInfo does not contain owner producer that indicate qdb
			if ((conversionFileInfo.DestinationCompatibility == ConversionFileInfo.CompatibilityEnum.Compatible ||
					conversionFileInfo.DestinationCompatibility == ConversionFileInfo.CompatibilityEnum.HighQuality) &&
					(conversionFileInfo.DestinationOwner == FileHandlingPolicies.QuadriDBOwner &&
					conversionFileInfo.DestinationProducer == FileHandlingPolicies.QuadriDBProducer))
			{
				QuadriMetaModel metaModel = new QuadriMetaModel(FileHandlingPolicies.QuadriDBOwner, FileHandlingPolicies.QuadriDBProducer,
										  FileHandlingPolicies.QuadriDBCurrentVersion);

				double versionNumberFromSettings;
				// The settings version is parsed as a double, e.g. "2.3" gives major 2 and
				// fraction 0.3.
				if (!double.TryParse(conversionFileInfo.DestinationModelVersion, out versionNumberFromSettings))
				{
					return false;
				}
				//If settings version number major number matches (Novapoint schema requires same major version so that model compatibility is only within the same major)
				//and the current installed version matches settings version number and is more up to date, then we want to update our typereg id to this more
				//up to date version
				if (metaModel.FeatureCatalogue.Ver.Major == System.Math.Truncate(versionNumberFromSettings) &&
						metaModel.FeatureCatalogue.Ver.Minor > versionNumberFromSettings % 1)
				{
					typeReg = FileHandlingPolicies.QuadriDBCurrentVersion;
				}
			}
			return true;
		}

		private static string getDefaultExportDbName()
		{
			return "ExportToFile";
		}
	}
}
