namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The render target of the plan view (<see cref="Window2D"/>): the plug-ins whose handlers draw
    /// into the plan scene apply to it.
    /// </summary>
    public sealed class Osg2DRenderTarget : OsgRenderTargetBase
    {
    }
}
