using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Interface Tools can be implemented on to interact with the export
    /// process just before the file is created.
    /// </summary>
    public interface IExportPreProcess
    {
        /// <summary>
        /// The DWG Code Io controller calls this method when
        /// it is about to create the export file.
        /// </summary>
        /// <param name="model">The model data.</param>
        /// <param name="inputData">The chosen input data.</param>
        bool PreProcessExport(QuadriModel model, FeatureQueryToolOptions inputData,
            out TinSurfaceWrapper tinSurface);
    }
}
