namespace Cyvovo.Novapoint.Core.Modeler.SurfacePatch
{
    /// <summary>
    /// Class VolumeCalcWrapper
    /// </summary>
    public sealed class VolumeCalcWrapper
    {
    }
}
