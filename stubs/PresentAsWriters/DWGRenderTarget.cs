// Stand-in for the native DWG writer's render target file (DWGRenderTarget.cs, C++/CLI over the Teigha DWG
// database): the sampling settings the DWG options hold.
namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Sampling settings of arcs and curves: segments a curve, step length and tessellation.
    /// </summary>
    public class SamplingParameter
    {
        public uint NumSeg = 30;

        public double Step = 1;

        public uint Tessellation = 50;
    }
}
