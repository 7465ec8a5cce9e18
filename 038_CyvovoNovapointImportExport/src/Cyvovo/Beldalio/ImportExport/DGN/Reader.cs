/*
 * Reads a DGN file into a new, empty feature set of the current QuadriModel, using an import
 * wrapper inside a model update bracket. It returns that filled set, or null if the model is not a
 * QuadriModel or the import reports failure.
 */
using System;
using System.IO;

using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImportExport.DGN;
using ImExBeldalioFormatReaderBase = Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatReaderBase;
using Cyvovo.Core.IO;
using log4net;

namespace Cyvovo.Beldalio.ImportExport.DGN
{
	public class Reader : ImExBeldalioFormatReaderBase
	{
	
		public override void Dispose()
		{
			return;
		}
		
		protected override IObjectSet OnRead(ImExFormatAdapterOptionsBase options)
		{
			QuadriModel model = Model as QuadriModel;
			if (model == null)
				return null;
						
			var readOptions = (ReadOptions)options;
			readOptions.UpdateToDgnOptions();
			DgnImportOptionsWrapper dgnOp = readOptions.DngImportOptions;
			
			// Create empty FeatureSet
			QuadriFeatureSet featureSet = (QuadriFeatureSet)model.Project.GetEmptyFeatureSet();
			
			using(DgnImportWrapper dgnimport = new DgnImportWrapper())
			{
				model.BeginUpdate();
				// A negative result from Import counts as failure and yields null instead of the
				// feature set.
				if(dgnimport.Import(readOptions.FileInfo.FullName, dgnOp, featureSet, LogManager.GetLogger(this.GetType()), options.ProgressItem) < 0)
					return null;
				
				model.EndUpdate();
			}
			// Keeps dgnOp reachable until this point, so the garbage collector cannot reclaim it
			// while the import that used it runs.
			GC.KeepAlive(dgnOp);
			
			return featureSet;
		}
		
		protected override bool CreateLocalIdFromAttribute()
		{
			return true;
		}
	}
}
