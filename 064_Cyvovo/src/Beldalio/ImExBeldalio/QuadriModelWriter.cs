using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Writes a model's objects (the options' selection when it is to be used, else all) and the tasks the options name into the model
    /// file of the options: an existing model file is opened and added to, else a new one of the model's feature
    /// catalogue and coordinate system is made; the file is saved as the viewer saves a model.
    /// </summary>
    public class QuadriModelWriter : ImExFormatWriterBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Dispose()
        {
        }

        public override bool OnWrite(ImExFormatAdapterOptionsBase options)
        {
            var source = Model as QuadriModel;
            if (source == null)
            {
                m_Log.Warn("Model is null return from export!");
                return false;
            }

            var writerOptions = options as ImExNovapointWriterOptions;
            // The tasks the options name go with the objects (an adapter that exports tasks has them named), no others.
            QuadriModelCopyArgs copyArgs = FileToModelUtilities.SetCopyArgs(source, writerOptions?.SelectedTaskIds ?? new List<int>());
            if (writerOptions != null && writerOptions.UseSelection && writerOptions.SelectedQuadriFeatures?.Model == source)
            {
                copyArgs.SelectedQuadriFeatures = writerOptions.SelectedQuadriFeatures;
            }

            string file = options.FileInfo.FullName;
            using (QuadriModel destination = File.Exists(file)
                ? QuadriModel.CreateFromExisting(file)
                : QuadriModel.CreateNew(file, ModelHelper.GetProjectArgsFromModel(source), QuadriModelCategory.Local))
            {
                destination.BeginUpdate();
                QuadriFeatureSet copied = destination.CopyModel(source, destination.TaskRoot, new List<int>(), copyArgs);
                destination.EndUpdate();
                destination.Save();
                return copied != null;
            }
        }
    }
}
