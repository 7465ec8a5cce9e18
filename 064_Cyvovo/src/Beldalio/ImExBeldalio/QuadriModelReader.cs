using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Reads a model file (*.QuadriModel) as the viewer opens it: with no model handed to read into, the model of the
    /// file becomes the reader's model (an import of a model file reads into no model of its own).
    /// </summary>
    public class QuadriModelReader : ImExNovapointFormatReaderBase
    {
        public override void Dispose()
        {
        }

        protected override IObjectSet OnRead(ImExFormatAdapterOptionsBase options)
        {
            QuadriModel model = QuadriModel.CreateReadOnlyModelFromExisting(options.FileInfo.FullName);
            Model = model;
            return model.Project.GetCompleteFeatureSet();
        }
    }
}
