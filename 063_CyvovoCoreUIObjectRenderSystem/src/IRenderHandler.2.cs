using Cyvovo.Core.Model;
using System;
using System.Collections.Generic;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Math;
using Cyvovo.Core.Plugins;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// This interface represents the ability to render for a certain kind of objects.
/// </summary>
/// <remarks>
/// An instance of this interface should not be created by a plug-in author. It will be
/// automatically created and handled by the rendering system for each Viewport & Rule combination.
/// </remarks>
public interface IRenderHandler : IDisposable
{
    string Name { get; }

    string Description { get; }
    /// <summary>
    /// Integer value to adjust the drawing order. Lower values get drawn first.
    /// </summary>
    int DrawOrder { get; set; }

    bool Enabled { get; set; }

    /// <summary>
    /// Render calls for one pass come between BeginRendering and EndRendering on the given target.
    /// </summary>
    void BeginRendering(IRenderTarget renderTarget);

    void EndRendering();

    void Render(IObjectItem objectItem, RenderArgs args);

    /// <summary>
    /// Objects for which this returns false are not passed to Render.
    /// </summary>
    bool CanRender(IObjectItem objectItem);

    DrawingAttributes DrawingAttributes { get; set; }

    ICollection<IObjectItem> AllDrawnObjects { get; set; }

    /// <summary>
    /// The rule tree node whose settings created this handler.
    /// </summary>
    DrawingRuleTreeNode DrawingRuleNode { get; set; }

}

}
