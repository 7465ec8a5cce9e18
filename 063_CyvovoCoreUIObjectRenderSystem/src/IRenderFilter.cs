/// <summary>
/// Defines a new IRenderFilter
/// </summary>
// <remarks>
// An IRenderFilter is not itself able to render, but will be executed before
// or after the object  is drawn.
// </remarks>

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// Install and Uninstall are called per render target. Uninstall should undo what Install set up on
/// the same target.
/// </summary>
public interface IRenderFilter
{
    void Install(IRenderTarget renderTarget);

    void Uninstall(IRenderTarget renderTarget);
}

}
