using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;
using System.IO;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
    ///<summary>
    ///Cache provider class. Other classes can use this class to cache information in memory.
    ///<remarks>Object Cache will locate cache containers in memory according the object item and cache tag used to store the 
    ///cache item.</remarks>
    ///</summary>
    public class DrawingCache : IDrawingCache
    {
        /// <summary>
        /// Outer key is the object item, compared through Comparer; the inner dictionary maps each
        /// cache tag to its cache.
        /// </summary>
        private readonly Dictionary<IObjectItem, Dictionary<object, IObjectCache>> 
            m_cache = new Dictionary<IObjectItem, 
                Dictionary<object, IObjectCache>>(new Comparer());     

        /// <summary>
        /// Returns false and keeps the existing entry when the object already holds a cache under
        /// this tag; nothing is replaced.
        /// </summary>
        public bool CacheObject(IObjectItem associatedObject, Object cacheTag, IObjectCache cache)
        {
            if (CacheNewObject(associatedObject, cacheTag, cache))
            {
                return true;
            }
            return AddCacheToObject(associatedObject, cacheTag, cache);
        }

        public IObjectCache GetCache(IObjectItem associatedObject, Object cacheTag)
        {
            IObjectCache objCache = null;
            FindCache(associatedObject, cacheTag, ref objCache);
            return objCache;
        }

        public bool FindCache(IObjectItem associatedObject, Object cacheTag, ref IObjectCache cache)
        {
            Dictionary<Object, IObjectCache> tempList;
            if(!m_cache.TryGetValue(associatedObject, out tempList))
            {
                return false;
            }
            // On a miss TryGetValue sets cache to null, even though it came in by ref.
            if (!tempList.TryGetValue(cacheTag, out cache))
            {
                return false;
            }
            return true;
        }

        public bool HasCache(IObjectItem associatedObject, Object cacheTag)
        {
            Dictionary<Object, IObjectCache> tempList;
            if(!m_cache.TryGetValue(associatedObject, out tempList))
            {
                return false;
            }
            if (!tempList.ContainsKey(cacheTag))
            {
                return false;
            }
            return true;
        }
        #region Invalidation
        /// <summary>
        /// Clear cache linked to associated object 
        /// </summary>
        /// <param name="associatedObject">associated object</param>
        /// <param name="invalidateCache">should Cache be clean or be deleted from memory as well</param>
        public void ClearCache(IObjectItem associatedObject, bool invalidateCache)
        {
            Dictionary<object, IObjectCache> tempList;
            if(!m_cache.TryGetValue(associatedObject, out tempList))
            {
                return;
            }
            if(invalidateCache)
            {                        
                // Deleting and disposing happen only when asked; otherwise the entries are just
                // dropped from the cache.
                InvalidateCache(tempList);
            }
            // The inner dictionary is emptied as well as removed from the outer one, so any other
            // holder of it sees it empty.
            tempList.Clear();
            m_cache.Remove(associatedObject);
        }

        /// <summary>
        /// Clear associatedObject's cached cacheTag
        /// </summary>
        /// <param name="associatedObject"></param>
        /// <param name="cacheTag"></param>
        /// <param name="invalidateCache">should Cache be clean or be deleted from memory as well</param>
        public void ClearCache(IObjectItem associatedObject, object cacheTag, bool invalidateCache)
        {
            if (!m_cache.ContainsKey(associatedObject))
            {
                return;
            }
            if (!m_cache[associatedObject].ContainsKey(cacheTag))
            {
                return;
            }
            if (invalidateCache)
            {
                // Unlike the per-object clear, this deletes without Dispose and does not skip a
                // null cache.
                m_cache[associatedObject][cacheTag].DeleteCache();
            }
            // An object whose last tag is removed keeps an empty inner dictionary, so CacheObject
            // adds later caches to it.
            m_cache[associatedObject].Remove(cacheTag);
        }

        ///<summary>
        ///Clears cache
        ///</summary>
        ///<param name="invalidateCache">Should cache be cleared and also deleted from memory</param>
        public void Clear(bool invalidateCache)
        {
            if(invalidateCache)
            {
                InvalidateCache();
            }
            m_cache.Clear();
        }
        #endregion Invalidation

        #region Private Methods

        //Add new object items to dictionary tree and attach cache to it
        private bool CacheNewObject(IObjectItem associatedObject, object cacheTag, IObjectCache cache)
        {
            if (m_cache.ContainsKey(associatedObject))
            {
                return false;
            }
            Dictionary<object, IObjectCache> tempList = new Dictionary<object, IObjectCache> { { cacheTag, cache } };
            m_cache.Add(associatedObject, tempList);
            return true;
        }

        ///associatedObject exists in the cache. Attach a new cache to it
        private bool AddCacheToObject(IObjectItem associatedObject, object cacheTag, IObjectCache cache)
        {
            Dictionary<object, IObjectCache> tempList = m_cache[associatedObject];
            if (!tempList.ContainsKey(cacheTag))
            {
                tempList.Add(cacheTag, cache);
                return true;
            }
            return false;
        }

        //Invalidates all caches stored in memory
        private void InvalidateCache()
        {
            foreach (Dictionary<object, IObjectCache> taglist in m_cache.Values)
            {
                InvalidateCache(taglist);
            }
        }

        private void InvalidateCache(Dictionary<object, IObjectCache> cacheList)
        {
            foreach (IObjectCache tagCache in cacheList.Values)
            {
                // Null caches may be stored through CacheObject, so they are skipped here.
                if (tagCache != null)
                {
                    tagCache.DeleteCache();
                    tagCache.Dispose();
                }
            }
        }
        #endregion Private Methods

        #region Debug System Functions
        public void Dump()
        {
            // The dump always overwrites this fixed file path, and throws if the folder does not
            // exist.
            using (StreamWriter writer = new StreamWriter("c:\\temp\\CacheDump.txt"))
            {
                foreach (KeyValuePair<IObjectItem, Dictionary<Object, IObjectCache>> kvpObjectSection in m_cache)
                {
                    foreach (KeyValuePair<object, IObjectCache> kvpCacheSection in kvpObjectSection.Value)
                    {
                        if (kvpCacheSection.Value != null)
                        {
                            writer.WriteLine("-----------");
                            writer.WriteLine("ObjectItem " + kvpObjectSection.Key);
                            writer.WriteLine("Cache used " + kvpCacheSection.Key);
                        }
                    }
                }
            }
        }
        #endregion Debug System Functions

        //Compares object items by their own equality
        private class Comparer : IEqualityComparer<IObjectItem>
        {
            public bool Equals(IObjectItem x, IObjectItem y)
            {
                // x must implement IEquatable<IObjectBase>, or this cast throws
                // InvalidCastException.
                return ((IEquatable<IObjectBase>)x).Equals(y);
            }

            public int GetHashCode(IObjectItem obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
