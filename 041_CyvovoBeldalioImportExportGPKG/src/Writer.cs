/*
 * Exports the current QuadriModel to a Geopackage file through the writer wrapper, using the GPKG
 * options from WriteOptions and reporting progress on the options' progress item. Failure returns
 * false: a missing QuadriModel is logged as a warning to the log4net logger, and a failed write as
 * an error in the user log.
 */
using System.IO;
using System.Reflection;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using Cyvovo.Beldalio.ImportExport.GPKG.Properties;
using Cyvovo.Novapoint.Core;
using log4net;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    public class Writer : ImExFormatWriterBase
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public override void Dispose()
        {
        }

        public override bool OnWrite(ImExFormatAdapterOptionsBase options)
        {
            var qm = Model as QuadriModel;
            if (qm == null)
            {
                m_Log.Warn("Model is null return from export!");
                return false;
            }
            var writerOptions = (WriteOptions)options;
            // The wrapper is disposed when the using block ends, after both successful and failed
            // writes.
            using (WriterWraper writerWraper = new WriterWraper())
            {
                if (!writerWraper.Write(options.FileInfo.FullName, qm, writerOptions.GpkgOptions, options.ProgressItem))
                {
                    var log = UserLogManager.GetLogger("ExportGKPG");
                    log.Error(Resources.CannotWriteToFile);
                    return false;
                }
            }
            return true;
        }
    }
}
