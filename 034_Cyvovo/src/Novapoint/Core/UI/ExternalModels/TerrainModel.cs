/*
 * Base class for terrain models built from raster layers. It keeps a list of layer URIs, exposes
 * one default terrain object through queries, and manages an on-disk sparse cache folder per layer
 * through computeSparseCachePath. init must run first: it sets the defaults and subscribes to
 * model-removal events. Queries, the bounding box and UpdateModel call EnsureInitModel before
 * reading state. Layer edits and TargetQuery changes set m_PropsChanged. Subclasses supply
 * ensureInitLayer and updateLayerConfiguration, and disposal runs hho, base disposal, and the tile
 * pager and cache disposals.
 */
using log4net;
using Cyvovo.Core.CoordinateOperations;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using BoundingBox3D = Cyvovo.Core.Math.BoundingBox3D;
using IObjectSet = Cyvovo.Core.Model.IObjectSet;
using IQuery = Cyvovo.Core.Model.IQuery;
using Level = log4net.Core.Level;
using ModelEventArgs = Cyvovo.Core.Model.ModelEventArgs;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
    public abstract partial class TerrainModel : ExternalModel, IDisposable
    {
        public Dictionary<string, object> UserData;
        /// <summary>
        /// Shared by all instances and by the static log callback. init creates it on first use, so
        /// log needs some model to have run init beforehand.
        /// </summary>
        protected static ILog m_Log = null;
        protected BoundingBox3D m_BoundingBox = null;
        protected ICrsData m_CrsData;
        private bool m_IsGetTextureThreadSafe;
        protected IObjectItem m_defaultTerrainObjectItem;
        protected int m_CacheSize;
        protected int m_TileSize;
        protected int m_ObjectsDirty;
        protected BoundingBox3D m_DefaultBoundingBox;
        protected bool m_SupportsOnTheFlyProjection;
        protected IQuery m_TargetQuery;
        protected List<Uri> m_UriList;
        protected string m_CachePath;
        /// <summary>
        /// Set whenever the layer URI list or TargetQuery changes; init starts it as true.
        /// </summary>
        protected bool m_PropsChanged;
        /// <summary>
        /// init resets it to zero through op_Assign, and Dispose(bool) disposes it last.
        /// </summary>
        protected readonly CacheObjectRef m_rasterTileCache;
        protected readonly CacheItemRef m_rasterTilePager;
        protected List<RasterLayerWrapper> m_rasterLayerList;
        protected List<RasterLayerWrapper> m_BlackRasterLayerList;
        protected Dictionary<Uri, RasterLayerWrapper> m_uriRasterLayerMap;
        protected IUserLog m_userLog;
        protected string m_SelectedCRS;

        /// <summary>
        /// Ignores the query: after lazy initialization, each call returns a new set holding only
        /// the default terrain object item.
        /// </summary>
        public override IObjectSet RunQuery(IQuery query)
        {
            EnsureInitModel();
            TerrainObjectSet objectSet = new TerrainObjectSet(this);
            objectSet.AddItem(m_defaultTerrainObjectItem);
            return objectSet;
        }

        public override IObjectSet RunQueryInMemory(IQuery query)
        {
            return RunQuery(query);
        }

        /// <summary>
        /// Returns one TerrainModelQuery bound to this model's id; selectAll does not change the
        /// result, and the parameterless overload passes true.
        /// </summary>
        public override List<IQuery> CreateDefaultQueries([MarshalAs(UnmanagedType.U1)] bool selectAll)
        {
            EnsureInitModel();
            List<IQuery> list = (new List<IQuery>());
            Guid modelId = ModelId;
            list.Add(new TerrainModelQuery(modelId));
            return list;
        }

        public override List<IQuery> CreateDefaultQueries()
        {
            return CreateDefaultQueries(true);
        }

        public override void Save()
        {
        }

        /// <summary>
        /// Identity comparison: two models are equal only when they are the same instance.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object other)
        {
            return (object)this == other;
        }

        public override BoundingBox3D BoundingBox
        {
            get
            {
                // Initialization runs before the box is read, though the box may still be null,
                // which is the value init assigns.
                EnsureInitModel();
                return m_BoundingBox;
            }
        }

        public virtual BoundingBox3D DefaultBoundingBox
        {
            get
            {
                return m_DefaultBoundingBox;
            }
            set
            {
                m_DefaultBoundingBox = value;
            }
        }

        public virtual ICrsData CrsData
        {
            get
            {
                return m_CrsData;
            }
            set
            {
                m_CrsData = value;
            }
        }

        public bool IsGetTextureThreadSafe
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_IsGetTextureThreadSafe;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_IsGetTextureThreadSafe = value;
            }
        }

        public virtual int TileSize
        {
            get
            {
                return m_TileSize;
            }
            set
            {
                m_TileSize = value;
            }
        }

        public virtual int CacheSize
        {
            get
            {
                return m_CacheSize;
            }
            set
            {
                m_CacheSize = value;
            }
        }

        public virtual bool SupportsOnTheFlyProjection
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_SupportsOnTheFlyProjection;
            }
        }

        public virtual IQuery TargetQuery
        {
            get
            {
                return m_TargetQuery;
            }
            // Marks properties changed only when a different query reference is assigned;
            // assigning the same instance again leaves m_PropsChanged untouched.
            set
            {
                if (m_TargetQuery != value)
                {
                    m_TargetQuery = value;
                    m_PropsChanged = true;
                }
            }
        }

        public virtual string CachePath
        {
            get
            {
                return m_CachePath;
            }
        }

        /// <summary>
        /// Appends a layer URI once and creates the list on first use. A null URI is logged and
        /// ignored, and a URI already present (by Uri equality) returns without setting
        /// m_PropsChanged.
        /// </summary>
        public void AddLayer(Uri uri)
        {
            if (null == uri)
            {
                m_Log.Error("Invalid Uri");
                return;
            }

            if (null == m_UriList)
            {
                m_UriList = (new List<Uri>());
            }

            if (m_UriList.Contains(uri))
            {
                return;
            }

            m_UriList.Add(uri);
            m_PropsChanged = true;
        }

        /// <summary>
        /// A missing list or an index outside 0..Count-1 is ignored silently; only an actual
        /// removal marks properties changed.
        /// </summary>
        public void RemoveLayer(int i)
        {
            if (null == m_UriList)
            {
                return;
            }

            if (i < 0)
            {
                return;
            }

            if (i >= m_UriList.Count)
            {
                return;
            }

            m_UriList.RemoveAt(i);
            m_PropsChanged = true;
        }

        /// <summary>
        /// Removes the URI from both the URI list and the URI-to-layer map. Unlike the index
        /// overload, it marks properties changed even when the URI was in neither.
        /// </summary>
        public void RemoveLayer(Uri uri)
        {
            if (null == m_UriList)
            {
                return;
            }

            if (m_UriList.Contains(uri))
            {
                m_UriList.Remove(uri);
            }

            if (m_uriRasterLayerMap.ContainsKey(uri))
            {
                m_uriRasterLayerMap.Remove(uri);
            }

            m_PropsChanged = true;
        }

        /// <summary>
        /// Returns null when the list is missing or i is out of range. For example, with three URIs
        /// GetLayer(2) returns the third and GetLayer(3) returns null.
        /// </summary>
        public Uri GetLayer(int i)
        {
            Uri result;
            if (null == m_UriList)
            {
                result = null;
            }
            else
            {
                if (i >= 0)
                {
                    if (i < m_UriList.Count)
                    {
                        uint num = 0;
                        foreach (Uri item in m_UriList)
                        {
                            if (i == num)
                            {
                                return m_UriList[i];
                            }

                            num++;
                        }

                        return null;
                    }
                }

                result = null;
            }

            return result;
        }

        public virtual void UpdateModel()
        {
            EnsureInitModel();
        }

        /// <summary>
        /// Clears every layer's sparse disk cache. After initialization, a valid tile pager gets
        /// Module1.gbk and the data is flushed; then each layer directory is deleted recursively.
        /// The first failed deletion ends the loop and is only logged; a missing directory or a
        /// null layer list count as failures.
        /// </summary>
        public virtual unsafe void RefreshCacheDiskData()
        {
            string text = null;

            Exception ex = null;
            EnsureInitModel();
            if (m_rasterTilePager.valid())
            {
                global::Module1.gbk(m_rasterTilePager.op_MemberSelection());
                FlushData();
            }

            try
            {
                foreach (RasterLayerWrapper rasterLayer in m_rasterLayerList)
                {
                    text = computeSparseCachePath(rasterLayer);
                    m_Log.InfoFormat("Path to delete: {0}", text);
                    Directory.Delete(text, true);
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                m_Log.ErrorFormat("Deletion failed: {0}", ex.Message);
            }
            finally
            {
                // The finally block still calls Module1.gbl on a valid pager, even when a deletion
                // threw.
                if (m_rasterTilePager.valid())
                {
                    global::Module1.gbl(m_rasterTilePager.op_MemberSelection());
                }

                // Listeners get the objects-updated event for the default item, wrapped in
                // BeginUpdate/EndUpdate, whether or not deletion succeeded.
                if (null != m_defaultTerrainObjectItem)
                {
                    BeginUpdate();
                    OnObjectsUpdated(new ObjectModelEventArgs(m_defaultTerrainObjectItem));
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Calls Module1.gbk on a valid pager and flushes pending data, without the later
        /// Module1.gbl call that RefreshCacheDiskData makes.
        /// </summary>
        public virtual unsafe void EnsureCorrectDispose()
        {
            if (m_rasterTilePager.valid())
            {
                global::Module1.gbk(m_rasterTilePager.op_MemberSelection());
            }

            FlushData();
        }

        /// <summary>
        /// Replaces the caller's reference with a new CacheObjectRef built from the model's tile
        /// cache; the model's own field is not reassigned.
        /// </summary>
        public void get_RasterTileCache(ref CacheObjectRef ptr)
        {
            ptr = new CacheObjectRef(m_rasterTileCache);
        }

        public void get_RasterTilePager(ref CacheItemRef ptr)
        {
            ptr = new CacheItemRef(m_rasterTilePager);
        }

        public List<RasterLayerWrapper> RasterLayerList
        {
            get
            {
                return m_rasterLayerList;
            }
        }

        public List<RasterLayerWrapper> BlackRasterLayerList
        {
            get
            {
                return m_BlackRasterLayerList;
            }
        }

        /// <summary>
        /// Fetched from ApplicationBase on first access and kept for the instance; init resets it
        /// to null.
        /// </summary>
        public virtual IUserLog UserLog
        {
            get
            {
                if (null == m_userLog)
                {
                    m_userLog = ApplicationBase.GetUserLogger(GetType());
                }

                return m_userLog;
            }
        }

        /// <summary>
        /// Lifts the 2D box to a flat 3D box at z = 0 and delegates to the BoundingBox3D overload.
        /// For example, min (10,20) and max (30,40) become (10,20,0) and (30,40,0).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public virtual Bitmap GetTexture(BoundingBox2D queryBBox, uint width, uint height)
        {
            return GetTexture(new BoundingBox3D(new Point3D(queryBBox.MinPoint.X, queryBBox.MinPoint.Y, 0.0), new Point3D(queryBBox.MaxPoint.X, queryBBox.MaxPoint.Y, 0.0)), width, height);
        }

        /// <summary>
        /// Subclasses supply how a layer URI becomes a RasterLayerWrapper.
        /// </summary>
        protected abstract RasterLayerWrapper ensureInitLayer(Uri uri);

        protected abstract void updateLayerConfiguration(RasterLayerWrapper layer);

        /// <summary>
        /// Resets state to the defaults: CacheSize 2000, TileSize 256, a fresh CrsData,
        /// m_PropsChanged true, and no URIs, layer lists or cache path. It also adds OnModelRemoved
        /// to the data manager's ModelRemoved event, once per call.
        /// </summary>
        protected virtual void init()
        {
            if (null == m_Log)
            {
                m_Log = LogManager.GetLogger("Cyvovo.NovapointPoint.Core.TerrainModel");
            }

            m_BoundingBox = null;
            m_CacheSize = 2000;
            m_TileSize = 256;
            m_CrsData = (new CrsData());
            m_ObjectsDirty = 1;
            m_UriList = null;
            m_CachePath = null;
            m_PropsChanged = true;
            m_rasterTileCache.op_Assign(0L);
            m_rasterLayerList = null;
            m_BlackRasterLayerList = null;
            m_SupportsOnTheFlyProjection = false;
            m_DefaultBoundingBox = null;
            m_userLog = null;
            _ = ApplicationBase.Instance;
            ApplicationBase.DataManager.ModelRemoved += OnModelRemoved;
        }

        /// <summary>
        /// Deletes *.shm and *.version files from every layer's sparse cache folder, at most once
        /// per process. The static Module1.bdn flag is set only after all layers succeed, so a
        /// failure is logged and leaves the flag false for a later call to retry. A missing folder,
        /// a null list or a locked file counts as a failure.
        /// </summary>
        protected void cleanSHMFiles()
        {
            string text = null;

            string[] array = null;
            string text2 = null;
            string text3 = null;
            Exception ex = null;
            if (!global::Module1.bdn)
            {
                try
                {
                    foreach (RasterLayerWrapper rasterLayer in m_rasterLayerList)
                    {
                        text = computeSparseCachePath(rasterLayer);
                        array = Directory.GetFiles(text, "*.shm");
                        string[] array4 = array;
                        foreach (string text4 in array4)
                        {
                            text2 = text4;
                            m_Log.InfoFormat("Deleting {0} file", text);
                            File.Delete(text2);
                        }

                        array = Directory.GetFiles(text, "*.version");
                        string[] array5 = array;
                        foreach (string text5 in array5)
                        {
                            text3 = text5;
                            m_Log.InfoFormat("Deleting  {0} file", text);
                            File.Delete(text3);
                        }
                    }

                    global::Module1.bdn = true;
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    m_Log.ErrorFormat("Deletion failed: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Makes sure each layer's sparse cache folder exists and holds a cache.info marker file,
        /// writing the file only when it is missing. Any exception is logged with its stack trace
        /// and skips the remaining layers.
        /// </summary>
        protected void initCacheInfoFiles()
        {
            string text = null;

            Exception ex = null;
            try
            {
                foreach (RasterLayerWrapper rasterLayer in m_rasterLayerList)
                {
                    text = computeSparseCachePath(rasterLayer);
                    if (!Directory.Exists(text))
                    {
                        m_Log.Info("Initializing cache info directory" + text);
                        Directory.CreateDirectory(text);
                    }

                    if (!File.Exists(text + "\\cache.info"))
                    {
                        File.WriteAllText(text + "\\cache.info", "#This file identifies this folder as a Novapoint file cache folder. \n#Don´t delete it!");
                    }
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                m_Log.ErrorFormat("Unable to access o create the raster cache directory: {0}", ex.StackTrace);
            }
        }

        /// <summary>
        /// When the string contains EPSG in any letter case, returns the number after the last
        /// colon. "EPSG:25832" gives 25832 and "urn:ogc:def:crs:EPSG::4326" gives 4326. Null,
        /// non-EPSG strings and a non-numeric tail such as "EPSG:abc" give 0.
        /// </summary>
        protected int asEpsgCode(string crsString)
        {
            if (null == crsString)
            {
                return 0;
            }

            if (crsString.ToUpper().Contains("EPSG"))
            {
                string[] array = crsString.Split(':');
                if (int.TryParse(array[array.Length - 1], out int result))
                {
                    return result;
                }
            }

            return 0;
        }

        /// <summary>
        /// Runs hho only when the removed model is this one. The handler detaches itself after any
        /// removal event, so later removals are not observed.
        /// </summary>
        private void OnModelRemoved(object sender, ModelEventArgs args)
        {
            if (this == args.Model)
            {
                hho();
            }

            _ = ApplicationBase.Instance;
            ApplicationBase.DataManager.ModelRemoved -= OnModelRemoved;
        }

        private void cleanup()
        {
            hho();
        }

        /// <summary>
        /// Static callback for native code. It turns the C string into a managed string and routes
        /// it to the matching log4net level: Verbose is logged as Info, and any other unlisted
        /// level is dropped.
        /// </summary>
        public unsafe static void log(double currentTime_s, Level level, sbyte* c_str)
        {
            DateTime dateTime = default(DateTime);
            dateTime = dateTime.AddSeconds(currentTime_s);
            string text = new string((sbyte*)c_str);
            if (level == Level.Error)
            {
                m_Log.ErrorFormat(text);
                return;
            }

            if (level == Level.Warn)
            {
                m_Log.WarnFormat(text);
                return;
            }

            if (level == Level.Info)
            {
                m_Log.InfoFormat(text);
                return;
            }

            if (level == Level.Debug)
            {
                m_Log.DebugFormat(text);
                return;
            }

            if (level == Level.Verbose)
            {
                m_Log.InfoFormat(text);
            }
        }

        /// <summary>
        /// With disposing true, cleanup runs hho, and the nested finally blocks then dispose the
        /// base, the tile pager and the tile cache in that order, each even if an earlier step
        /// threw. The return skips the trailing hho call. With disposing false, only hho runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    cleanup();
                    return;
                }
                finally
                {
                    try
                    {
                        base.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            ((IDisposable)m_rasterTilePager).Dispose();
                        }
                        finally
                        {
                            ((IDisposable)m_rasterTileCache).Dispose();
                        }
                    }
                }
            }

            hho();
        }

        /// <summary>
        /// Sealed, so subclasses can extend disposal only by overriding Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
