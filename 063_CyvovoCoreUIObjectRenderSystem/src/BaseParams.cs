namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  /// <summary>
  /// Base class for additional parameters attached to a state of <see cref="RenderArgs"/>
  /// </summary>
  public abstract class BaseParams
  {
    /// <summary>
    /// The protected constructor lets only derived classes be created.
    /// </summary>
    protected BaseParams() { }
  }
}
