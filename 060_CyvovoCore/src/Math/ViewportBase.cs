namespace Cyvovo.Core.Math
{
    /// <summary>
    /// The view a render target draws for: the base of the viewports the application installs
    /// with their render targets.
    /// </summary>
    public abstract class ViewportBase
    {
    }
}
