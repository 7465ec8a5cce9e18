/*
 * Reads a Geopackage file into the current QuadriModel. The reader options are first copied into
 * the GPKG wrapper options, then the wrapper loads the file and the project's whole feature set is
 * returned. The coordinate system can be read ahead of this, straight from the file path, without
 * a model.
 */
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using Cyvovo.Novapoint.Core;
using ImExBeldalioFormatReaderBase = Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatReaderBase;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    public class Reader : ImExBeldalioFormatReaderBase
    {
        public override void Dispose()
        {
        }

        protected override IObjectSet OnRead(ImExFormatAdapterOptionsBase options)
        {
            var qm = Model as QuadriModel;
            // With no QuadriModel nothing is read and null is returned.
            if (qm == null)
                return null;
            var adapOptions = (ReadOptions)options;
            // Must run before ReadAsNV so the wrapper sees the phase, dates and attribute values
            // from the dialog.
            adapOptions.UpdateToGpkgOptions();
            var wrapper = new ReaderWrapper();
            wrapper.ReadAsNV(options.FileInfo.FullName, qm, adapOptions.GpkgOptions, adapOptions.ProgressItem);
            return qm.Project.GetCompleteFeatureSet();
        }

        protected override bool OnPreReadCrs(ref int projectedId, ref int verticalId, string file)
        {
            return ReaderWrapper.ReadCRS(file, ref projectedId, ref verticalId);
        }
    }
}
