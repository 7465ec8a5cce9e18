namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The render target of the 3D view (<see cref="Window3D"/>): the plug-ins whose handlers draw
    /// into the 3D scene apply to it.
    /// </summary>
    public sealed class Osg3DRenderTarget : OsgRenderTargetBase
    {
    }
}
