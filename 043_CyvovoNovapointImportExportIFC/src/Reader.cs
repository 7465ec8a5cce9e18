/*
 * Imports an IFC file into a QuadriModel as a new feature set. OnPreReadVersion asks ImportFactory
 * for the file's schema and CRS ids and stores them in static fields. OnPreReadCrs and OnRead then
 * read those fields, so the version pre-read must run first for the same file. OnRead copies the
 * ReadOptions into the IFC wrapper, opens the file with an importer, and fills an empty feature
 * set, splitting progress reporting into an open step and a feature-creation step.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.IO;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.ImportExport.IFC.Properties;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.ImportExport.IFC;
using Cyvovo.Novapoint.Tools;


namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// IFC reader.
	/// </summary>
	public class Reader : ImExNovapointFormatReaderBase
	{
		/// <summary>
		/// Dispose.
		/// </summary>
		public override void Dispose()
		{
		}

		protected override string OnPreReadVersion(string file, List<string> supportedVersions)
		{
			// The results go into static fields shared by every Reader, so they persist until the
			// next version pre-read overwrites them.
			m_lastReadFileSchema = ImportFactory.GetFileVersionAndCrs(file, ref m_prjCrsId, ref m_verCrsId, ImportType);
			return m_lastReadFileSchema;
		}

		protected override bool OnPreCheckFileFormat(string file)
		{
			// Always returns false, whatever the file is.
			return false;
		}

		protected override bool OnPreReadCrs(
			ref int projectedId,
			ref int verticalId,
			string file)
		{
			// Both ids start at -1, and one positive id is enough: for example, with a positive
			// projected id and a vertical id of -1, both are copied out and verticalId becomes -1.
			if (m_prjCrsId > 0 || m_verCrsId>0)
			{
				verticalId = m_verCrsId;
				projectedId = m_prjCrsId;
				return true;
			}

			return false;
		}

		/// <summary>
		/// <see cref="ImExNovapointFormatReaderBase.OnRead(ImExFormatAdapterOptionsBase)"/>
		/// </summary>
		protected override IObjectSet OnRead(ImExFormatAdapterOptionsBase options)
		{	
			QuadriModel quadriModel = Model as QuadriModel;
			// Without a QuadriModel nothing is imported and null is returned.
			if (quadriModel == null)
				return null;

			ReadOptions importOptions = (ReadOptions) options;
			// This must come before the wrapper is read below, because it resets the wrapper and
			// refills it from these options.
			importOptions.UpdateToIfcOptions();
			
			// The schema is the one stored by the last OnPreReadVersion call, which is not
			// necessarily for this file if that step was skipped.
			importOptions.IfcImportOptions.SetSchema(m_lastReadFileSchema);
			IfcImportOptionsWrapper ifcImportOptions = importOptions.IfcImportOptions;
			ifcImportOptions.AlignmentInfoList = importOptions.AlignmentInfoList;
			ifcImportOptions.BaseTaskFolderName = BaseTaskFolderName;

			QuadriFeatureSet featureSet = quadriModel.Project.GetEmptyFeatureSet();
			ILog log = log4net.LogManager.GetLogger(GetType());
			// The using block disposes the importer after both the open and the import steps, even
			// if one of them throws.
			using(Importer importer = ImportFactory.Create(ImportType))
			{
				options.ProgressItem.StartSubprocess(IMPORT_OPEN_PERCENT);
				// The wrapper gets only the file name, while OpenFile below is given the full
				// path.
				ifcImportOptions.FileName = importOptions.FileInfo.Name;
				importer.OpenFile(importOptions.FileInfo.FullName, ifcImportOptions, options.ProgressItem);
				options.ProgressItem.EndSubprocess();

				options.ProgressItem.StartSubprocess(IMPORT_CREATE_FEATURE_PERCENT);
				options.ProgressItem.SetMessage(Resources.CreatingFeature);
				importer.Import(featureSet, log, options.ProgressItem);
				options.ProgressItem.EndSubprocess();
			}
			
			// This methods ensures the object is not Finalized before the method leaves
			GC.KeepAlive(ifcImportOptions);
			GC.KeepAlive(log);

			// The feature set is returned even if the importer added no features to it.
			return featureSet;
		}

		/// <summary>
		/// Gets/Sets the <see cref="ImportType"/> property
		/// </summary>
		public static ImporterType ImportType = ImporterType.ReifiedIfcImporter;
		
		/// <summary>
		/// <c>IMPORT_OPEN_PERCENT</c> defines the percentage of total work that
		/// the opening of the file shall yield
		/// </summary>
		private const int IMPORT_OPEN_PERCENT			= 20;
		/// <summary>
		/// <c>IMPORT_CREATE_FEATURE_PERCENT</c> defines the percentage of total work that
		/// creating features shall yield
		/// </summary>
		private const int IMPORT_CREATE_FEATURE_PERCENT	= 100;

		/// <summary>
		/// Shared state filled by OnPreReadVersion; the -1 CRS defaults make OnPreReadCrs return
		/// false until an id above zero is read.
		/// </summary>
		protected static string m_lastReadFileSchema = string.Empty;
		protected static int m_prjCrsId = -1;
		protected static int m_verCrsId = -1;
	}
}
