using System;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// This interface represents the ability to cache an object for faster rendering.
/// The first time the object is redrawn, the caching is turned on and all calling is recorded.
/// (Using technology similar to GPU display lists).
/// Afterwards any rendering of the object simply uses the result of the recoring, which
/// makes redrawing much faster. 
/// </summary>
public interface IObjectCache : IDisposable
{
    /// <summary>
    /// This function is called by the renderer every time an object is to be drawn. It returns
    /// true if the object has already been recorded, in that case it should simply use
    /// CallCache to draw the recorded commands.
    /// If it returns false, the cache should use StartCaching and EndCaching to record
    /// the rendering.
    /// </summary>
    /// <returns>True if the cache has been recorded, false otherwise</returns>
    bool StartCaching();

    /// <summary>
    /// Ends a recording begun after StartCaching returned false. Every such StartCaching call must
    /// be paired with this call.
    /// </summary>
    void FinishCaching();

    /// <summary>
    /// Draws the cache according to the recording
    /// </summary>
    bool CallCache();

    /// <summary>
    /// Deletes an unused cache from memory
    /// </summary>
    void DeleteCache();
}

}
