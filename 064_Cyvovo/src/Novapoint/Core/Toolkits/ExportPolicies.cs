/*
 * Creates empty QuadriModel instances to receive exported data, each tagged with an
 * ImExProcessMetaData entry. One method writes a temporary model file beside the current binder,
 * using a random name and a fixed registry id. The other two create temporary models through
 * QuadriModel.CreateTemporary using the adapter's registry id.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Toolkits
{
	public class ExportPolicies
	{
		public QuadriModel CreateTemporaryModelForNVDBExport()
		{
			QuadriModel myQuadriModel = null;
			String folderName = "";

			QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
			args.TypeRegistryId = 592;
			Random rnd = new Random();
			// Random.Next gives a non-negative int, so the name looks like NVDB_EXPORT_12345.
			String fileNameWithoutExtension = "NVDB_EXPORT_" + rnd.Next().ToString();

			Binder currentBinder = Novapoint.CurrentBinder;

			// Without a current binder no model is created and null is returned.
			if (currentBinder != null)
			{
				FileInfo fileInfo = new FileInfo(currentBinder.Filename);
				folderName = fileInfo.DirectoryName;

				String strQuadriModel = string.Format("{0}{1}", fileNameWithoutExtension, ".QuadriModel");

				String filename = Path.Combine(folderName,  strQuadriModel);

				myQuadriModel = QuadriModel.CreateNew(filename , args, QuadriModelCategory.Temporary);
				var imExProcessMetaData = new ImExProcessMetaData(myQuadriModel);
				myQuadriModel.MetaData.Add(imExProcessMetaData);
			}
			return myQuadriModel;
		}

		public QuadriModel CreateModelForExport(ImExFormatAdapterBase adapter)
		{
			// Uses the fixed default name from getDefaultExportDbName.
			String name = getDefaultExportDbName();
			return CreateModelForExport(name, adapter);
		}

		public QuadriModel CreateModelForExport(String modelName, ImExFormatAdapterBase adapter)
		{
			QuadriModel myQuadriModel = null;

			QuadriProjectCreateArgs args = new QuadriProjectCreateArgs();
			args.TypeRegistryId = adapter.TypeRegistryID;
			myQuadriModel = QuadriModel.CreateTemporary(modelName, args);
			ImExProcessMetaData imExProcessMetaData = new ImExProcessMetaData(myQuadriModel);
			myQuadriModel.MetaData.Add(imExProcessMetaData);
			return myQuadriModel;
		}

		private String getDefaultExportDbName()
		{
			string exportDbName;
			exportDbName = "Export_File_TempForIntegrationTest";
			return exportDbName;
		}

		public ExportPolicies()
		{

		}
	}
}
