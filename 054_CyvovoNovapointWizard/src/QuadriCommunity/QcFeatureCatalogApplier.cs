/*
 * Downloads a feature catalog and its resource files into a temp folder, installs the catalog as a
 * type registry, then copies owner and producer into the model creation arguments. Apply quietly
 * does nothing unless both arguments have the expected types. Both downloads share one WebClient,
 * disposed before installing, and the installed path is the local file returned by the catalog
 * download. A failing download throws out of Apply, so neither installation nor argument updates
 * happen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Wizard.QuadriCommunity
{
	public class QcFeatureCatalogApplier : DataApplier
	{
		private static readonly ILog m_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public override void Apply(object data, object receiver)
		{
			// Cast args
			var qcFeatureCatalogInfo = data as QcFeatureCatalogInfo;
			var qcArgs = receiver as QuadriCreateModelArgs;

			if (qcArgs == null|| qcFeatureCatalogInfo==null) return;

			// prepare folder
			var outputFolder = Path.Combine(EnvironmentBase.TempPath, "Brimeto", "QuadriCommunity", qcFeatureCatalogInfo.Name);
			// The folder sits under the temp path at Brimeto/QuadriCommunity/<Name>;
			// CreateDirectory also succeeds when it already exists.
			Directory.CreateDirectory(outputFolder);

			m_log.Info("Downloading feature catalog and resources...");
			m_log.DebugFormat("Fc:{0}, resources:{1}",
				qcFeatureCatalogInfo.FeatureCatalogUri,
				string.Join(",", ((qcFeatureCatalogInfo.ResourcesUri ?? new Dictionary<string, Uri>()).Select(kv=>kv.Key +"="+kv.Value?.ToString())).ToArray()));

			// Download files
			string featureCatalogWebPath;

			using (var client = new WebClient())
			{
				featureCatalogWebPath = DownloadFeatureCatalog(qcFeatureCatalogInfo, outputFolder, client);
				DownloadResources(qcFeatureCatalogInfo, outputFolder, client);
			}

			m_log.Info("installing feature catalog and resources...");

			// Install files
			QuadriModel.InstallTypeRegistry(featureCatalogWebPath, qcFeatureCatalogInfo.Owner, qcFeatureCatalogInfo.Producer, true, true);
			
			qcArgs.ProjectArgs.Owner = qcFeatureCatalogInfo.Owner;
			qcArgs.ProjectArgs.Producer = qcFeatureCatalogInfo.Producer;
			qcArgs.ProjectArgs.TypeRegistryId = 0; // remove something that could have been defined before

			m_log.Info("Feature catalog from QuadriCommunity ready to be used.");
		}


		private static string DownloadFeatureCatalog(QcFeatureCatalogInfo typeRegistryInfo, string outputFolder, WebClient client)
		{
		  return  DownloadFile(typeRegistryInfo.FeatureCatalogUri, outputFolder, client);
		}

		private static void DownloadResources(QcFeatureCatalogInfo typeRegistryInfo, string outputFolder, WebClient client)
		{
			if (typeRegistryInfo.ResourcesUri == null) return;

			foreach (var kv in typeRegistryInfo.ResourcesUri)
			{
				// Each resource key becomes its own subfolder under the catalog folder, where that
				// entry's file is saved.
				var folderName = Path.Combine(outputFolder, kv.Key);
				Directory.CreateDirectory(folderName);

				DownloadFile(kv.Value, folderName, client);
			}
		}
		
		private static string DownloadFile(Uri fileUri, string outputFolder, WebClient webClient)
		{
			string fileName = Path.GetFileName(fileUri.LocalPath) ;
			var outputPath = Path.Combine(outputFolder, fileName);

			webClient.DownloadFile(fileUri, outputPath);

			return outputPath;
		}
	}
}
