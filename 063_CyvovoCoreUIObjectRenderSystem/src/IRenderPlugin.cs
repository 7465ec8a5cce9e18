using Cyvovo.Core.Plugins;
using System.Collections.Generic;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// This interface represents a single rendering "entity", as in "Geometric Rendering", "Vector Symbol Rendering".
/// </summary>
/// <remarks>
/// An IRenderPlugin stores a set of IRenderHandlerPlugins, and uses these to
/// render objects with different types of IRenderTargets - i.e. the IRenderPlugin
/// is an interface between the application and the IRenderHandlerPlugins.
/// </remarks>
public interface IRenderPlugin : IPlugin
{
    /// <summary>
    /// Determines if this plugin should be installed for a specific IRenderTarget.
    /// </summary>
    /// <param name="target">The IRenderTarget to evaluate this plugin for</param>
    bool AppliesTo( IRenderTarget target );

    /// <summary>
    /// Gets an IRenderHandlerFactory by name from this plug-in
    /// </summary>
    /// <param name="renderHandlerType">Name of the IRenderHandlerFactory as defined by its property</param>
    /// <returns>The found IRenderHandlerFactory (if any)</returns>
    IRenderHandlerFactory GetRenderHandlerFactoryForType(string renderHandlerType);

    /// <summary>
    /// Handler type names for which this plugin can create default drawing attributes.
    /// </summary>
    List<string> GetSupportedDrawingAttributesTypes();

    /// <summary>
    /// Expects one of the names from GetSupportedDrawingAttributesTypes.
    /// </summary>
    DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType);
    
    
}

}
