using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Modeler.Sections;

namespace Cyvovo.Beldalio.Service.Quadri
{
    /// <summary>
    /// Manages cached Objexts for speeding up calculations in server process.
    /// </summary>
    internal partial class ObjectCacheManager : IDisposable
    {        
        /// <summary>
        /// Created on the first call to Instance. Its constructor subscribes to DataManager events.
        /// </summary>
        private static ObjectCacheManager m_instance;
        
        /// <summary>
        /// One cache per model id, created on demand. It is removed only when the model is removed.
        /// </summary>
        private readonly Dictionary<Guid, ObjectCache> m_cacheByModels = new Dictionary<Guid, ObjectCache>();
        /// <summary>
        /// Gets the instance for the cache manager.
        /// </summary>
        public static ObjectCacheManager Instance()
        {
            if (null == m_instance)
                m_instance = new ObjectCacheManager();
            return m_instance;
        }

        /// <summary>
        /// The returned pointer comes from the model's cache entry, which OnModelRemoved clears and
        /// drops. It must not be used after that model is removed.
        /// </summary>
        public unsafe ISectionGenerator* GetSectionGenerator(Guid modelGuid)
        {
            if (!m_cacheByModels.ContainsKey(modelGuid))
                m_cacheByModels[modelGuid] = new ObjectCache();

            return m_cacheByModels[modelGuid].GetSectionGenerator();
        }

        public bool CacheTinSurface(Guid modelGuid, QuadriFeatureItem feature)
        {
            // A cache entry for the model is created if none exists yet.
            return GetCache(modelGuid).CacheTinSurface(feature);
        }

        #region ObjectCache
        /// <summary>
        /// Container class to be used for each QuadriModel in the service cache.
        /// </summary>
        public partial class ObjectCache : IDisposable
        {
            private unsafe ISectionGenerator* m_sectionGenerator = null;

            /// <summary>
            /// Constructor
            /// </summary>
            public unsafe ObjectCache()
            {
            }

            #region IDisposable Support
            /// <summary>
            /// Lets this method catch corrupted-state exceptions, such as access violations, which
            /// .NET Framework 4 and later do not deliver to catch blocks by default.
            /// </summary>
            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose(bool disposing)
            {
                if (!disposing)
                {
                    // Dispose unmanaged resources
                    Clear();
                }
            }

            // This code added to correctly implement the disposable pattern.
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }
        #endregion

        #region DataManager events
        /// <summary>
        /// Constructor for the ObjectCacheManager. Handles changes to the DataManager.
        /// </summary>
        protected ObjectCacheManager()
        {
            var test = Beldalio.Instance;
            // The handlers keep this instance reachable from DataManager until Dispose
            // unsubscribes them.
            ApplicationBase.DataManager.ModelRemoved += OnModelRemoved;
            var tets = Beldalio.Instance;
            ApplicationBase.DataManager.ObjectsRemoved += OnObjectsRemoved;
            var tet = Beldalio.Instance;
            ApplicationBase.DataManager.ObjectsUpdated += OnObjectsUpdated;
        }

        /// <summary>
        /// Stops handling changes to the DataManager.
        /// </summary>
        private void UnsubscribeFromDataManager()
        {
            var test = Beldalio.Instance;
            ApplicationBase.DataManager.ModelRemoved -= OnModelRemoved;
            var tets = Beldalio.Instance;
            ApplicationBase.DataManager.ObjectsRemoved -= OnObjectsRemoved;
            var tet = Beldalio.Instance;
            ApplicationBase.DataManager.ObjectsUpdated -= OnObjectsUpdated;
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeFromDataManager();
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Removes the cache for the model being removed from DataManager.
        /// </summary>
        void OnModelRemoved(Object sender, ModelEventArgs arg)
        {
            Guid modelGuid = arg.Model.ModelId;
            if (m_cacheByModels.ContainsKey(modelGuid))
            {
                // The entry is cleared before removal because once removed it can no longer be
                // reached through the manager.
                m_cacheByModels[arg.Model.ModelId].Clear();
                m_cacheByModels.Remove(arg.Model.ModelId);
            }
        }

        /// <summary>
        /// Remove objects from the caches if they are removed from the DataModel
        /// </summary>
        void OnObjectsRemoved(Object sender, ObjectModelEventArgs arg)
        {
            RemoveObjectsChangedFromCache(arg);
        }

        /// <summary>
        /// Remove objects from the caches if they are updated in the DataModel
        /// </summary>
        void OnObjectsUpdated(Object sender, ObjectModelEventArgs arg)
        {
            // An update evicts the same way as a removal, so a changed feature is not served from
            // the old cache.
            RemoveObjectsChangedFromCache(arg);
        }

        private void RemoveObjectsChangedFromCache(ObjectModelEventArgs arg)
        {
            using (IEnumerator<IObjectBase> iter = arg.ObjectCollection.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    // Only QuadriFeatureItem objects are handled. Other objects in the event are
                    // ignored.
                    QuadriFeatureItem featureItem = iter.Current as QuadriFeatureItem;
                    if (null == featureItem)
                        continue;

                    Guid modelGuid = featureItem.Model.ModelId;
                    // Models without a cache entry are skipped, so change events never create
                    // entries.
                    if (!m_cacheByModels.ContainsKey(modelGuid))
                        continue;

                    Guid objectGuid = featureItem.Model.ModelId;
                    m_cacheByModels[objectGuid].Remove(featureItem);
                }
            }
        }
        #endregion

        /// <summary>
        /// Retrieves the Cache container for the ObjectCacheManager.
        /// </summary>
        private ObjectCache GetCache(Guid modelGuid)
        {
            if (!m_cacheByModels.ContainsKey(modelGuid))
                m_cacheByModels[modelGuid] = new ObjectCache();

            return m_cacheByModels[modelGuid];
        }
    }
}
