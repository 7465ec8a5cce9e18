using Cyvovo.Core.Model;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// This interface represents the ability to hold the result of an IObjectCache calculation for different IObjectItems.
/// </summary>
public interface IDrawingCache
{
    /// <summary>
    /// Sets the object to be cached by a Cache object.
    /// </summary>
    /// <param name="associatedObject"></param>
    /// <param name="cacheTag">A tag that enables more than one cache for the same object</param>
    /// <param name="cache"></param>
    /// <returns>true if the object could be cached, false if the object could not be cached (i.e. the object did not exist in pick tree)</returns>
    bool CacheObject(IObjectItem associatedObject, object cacheTag, IObjectCache cache);

    /// <summary>
    /// Gets the Cache object used to render the object
    /// </summary>
    /// <param name="associatedObject"></param>
    /// <param name="cacheTag"></param>
    /// <returns></returns>
    IObjectCache GetCache(IObjectItem associatedObject, object cacheTag);

    /// <summary>
    /// Returns true and sets cache through the ref parameter when a cache exists for the object and
    /// tag.
    /// </summary>
    bool FindCache(IObjectItem associatedObject, object cacheTag, ref IObjectCache cache);

    bool HasCache(IObjectItem associatedObject, object cacheTag);

    /// <summary>
    /// Clears the caches under every tag of this object.
    /// </summary>
    void ClearCache(IObjectItem associatedObject, bool invalidateCache);

    /// <summary>
    /// Clears only the cache stored under this tag for the object.
    /// </summary>
    void ClearCache(IObjectItem associatedObject, object cacheTag, bool invalidateCache);

    /// <summary>
    /// Clears the caches of all objects.
    /// </summary>
    void Clear(bool invalidateCache);
}

}
