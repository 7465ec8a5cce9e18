/*
 * Bundles a render manager, render target, output file name and DWG export options into one object
 * whose constructor assigns each argument to a matching public field.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.PresentAs;

public class DoConvertParams
{
    public RenderManager renderManager;
    public IRenderTarget renderTarget;
    public string dwgFileName;
    public PresentAsDwgOptions options;

    public DoConvertParams(RenderManager renderManager, IRenderTarget renderTarget, string dwgFileName, PresentAsDwgOptions options)
    {
        this.renderManager = renderManager;
        this.renderTarget = renderTarget;
        this.dwgFileName = dwgFileName;
        this.options = options;
    }
}
