/*
 * Export post-process hook given the feature set and TIN surface, returning a bool.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    public interface IExportPostProcess
    {
        bool PostProcessExport(QuadriFeatureSet set, TinSurfaceWrapper tinSurface);
    }
}
