namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// This interface represents a plugin that can create instances of a specific IRenderHandler.
/// </summary>
public interface IRenderHandlerFactory
{
    /// <summary>
    /// Creates a new IRenderHandler object of this type
    /// </summary>
    /// <returns>A new IRenderHandler</returns>
    IRenderHandler CreateRenderHandler();

    /// <summary>
    /// The name matched by IRenderPlugin.GetRenderHandlerFactoryForType.
    /// </summary>
    string RenderHandlerType { get; }

    string RenderHandlerDescription { get; }

}

}
