/*
 * Tracks WMS models that it creates from tool options and registers with the data manager, each
 * wrapped in a ModelItem that may be bound to a task definition. GetModel either reuses the item
 * bound to a task or builds a new model. The task's Deleted event, the data manager's ModelRemoved
 * event, RemoveModel and Dispose all end in RemoveItem, which unregisters, disposes and forgets
 * the model. The _updating flag makes ModelRemoved events raised by that removal be ignored.
 * Static helpers strip WMS request parameters from a URL and probe a URL with a HEAD request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Collections.Specialized;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using log4net;
using System.Reflection;
using Cyvovo.Novapoint.Terrain.WMS;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using System.Runtime.InteropServices;
using System.IO;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    internal class WmsModelManager : IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        private readonly IDataManager _dataManager;
        /// <summary>
        /// True only while RemoveItem runs, so that DataManagerOnModelRemoved ignores the
        /// ModelRemoved event that RemoveItem itself causes instead of starting a second removal of
        /// the same items.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// Each item holds a model this manager created and added to _dataManager.Models; its Task
        /// stays null until GetModel binds one.
        /// </summary>
        private readonly List<ModelItem> _items = new List<ModelItem>();

        public WmsModelManager(IDataManager dataManager)
        {
            if (dataManager == null)
            {
                throw new ArgumentNullException("dataManager");
            }
            _dataManager = dataManager;

            // Unsubscribed again in Dispose.
            _dataManager.ModelRemoved += DataManagerOnModelRemoved;
        }

        /// <summary>
        /// With no task a new model is always created; with a task, the model already bound to it
        /// is returned, or a new one is created and bound. The result is null when the options URL
        /// fails CheckValidUrlString or when the item's model is not a WmsModel. Creating a model
        /// throws if targetQuery is null.
        /// </summary>
        public WmsModel GetModel(WmsToolOptions options, QuadriTaskDefinition task, QuadriSelection targetQuery)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // The ?? belongs to the false branch only, so with a null task FindItem is never
            // called.
            ModelItem item = task == null ? CreateWmsModel(options, targetQuery) : FindItem(task) ?? CreateWmsModel(options, targetQuery);
            if (item == null)
            {
                return null;
            }

            // Only a newly created item has no task here, so each task is bound and subscribed to
            // once.
            if (task != null && item.Task == null)
            {
                item.Task = task;
                task.Deleted += TaskOnDeleted;
            }
            var model = item.Model as WmsModel;
            if (model != null)
            {
                m_Log.DebugFormat("WmsModel retrieved [ModelId:'{0}' URL:'{1}' CRS:{2} CachePath:'{3}'  TargetQuery:({4}) SelectedLayers:'{5}']", model.ModelId, model.GetLayer(0), model.SelectedCRS, model.CachePath, model.TargetQuery, model.SelectedLayer);
            }
            else
            {
                m_Log.DebugFormat("WmsModel retrieved [ModelId:'{1}']", item.Model.Name, item.Model.ModelId);
            }

            return model;
        }

        public void RemoveModel(WmsModel model)
        {
            var item = FindItem(model);
            if (item != null)
            {
                RemoveItem(item);
            }
        }

        public void Dispose()
        {
            _dataManager.ModelRemoved -= DataManagerOnModelRemoved;
            // Iterates over a copy, because RemoveItem removes entries from _items.
            foreach (ModelItem item in _items.ToArray())
            {
                RemoveItem(item);
            }
        }

        private void DataManagerOnModelRemoved(object sender, ModelEventArgs modelEventArgs)
        {
            // The event came from RemoveItem's own removal.
            if (_updating)
            {
                return;
            }
            m_Log.DebugFormat("DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
            List<ModelItem> deathList = new List<ModelItem>();

            // Matches items whose task is disposed or whose task's model was removed, not items
            // whose own WMS model was removed. Tasks are unhooked at once on this thread, while
            // the models are removed later on the UI thread.
            foreach (ModelItem item in _items.Where(itm => itm.Task != null && (itm.Task.IsDisposed() || itm.Task.Model == modelEventArgs.Model)))
            {
                RemoveTask(item);
                deathList.Add(item);
            }

            if (deathList.Count > 0)
            {
                // Removal runs on the UI thread, and Invoke blocks until it has finished (at once on the UI thread itself: an
                // EndInvoke there waits for ever under Mono).
                ApplicationBase.Instance.MainForm.Invoke(new Action<List<ModelItem>>(ExecuteDeathList), deathList);
            }
            m_Log.DebugFormat("/DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
        }

        private void TaskOnDeleted(object sender, EventArgs eventArgs)
        {
            var task = sender as QuadriTaskDefinition;
            if (task != null)
            {
                var item = FindItem(task);
                if (item != null)
                {
                    RemoveItem(item);
                }
            }
        }

        /// <summary>
        /// Returns null, registering nothing, when the URL does not parse. The model's name is its
        /// new GUID, and the selection is cloned so that later edits by the caller do not reach the
        /// model.
        /// </summary>
        private ModelItem CreateWmsModel(WmsToolOptions options, QuadriSelection targetQuery)
        {
            if (targetQuery == null)
            {
                throw new ArgumentNullException("targetQuery");
            }

            var guid = Guid.NewGuid();
            var model = new WmsModel(guid)
            {
                Name = guid.ToString(),
                SelectedLayer = options.WmsLayers,
                SelectedCRS = options.Crs,
                CachePath = CreateCachePath(),
                TargetQuery = targetQuery.Clone()
            };

            System.Uri validURI = null;
            if (CheckValidUrlString(options.WmsUrl, out validURI))
            {
                // The parameter-stripped URI becomes layer 0, which GetLayer(0) reads later for
                // logging.
                model.AddLayer(validURI);

                // Needed to be able to load layer
                if (options.CurrentModel != null)
                {
                    model.CrsData = options.CurrentModel.Project.CRS;
                    if (options.CurrentModel.Information.AreaOfInterest != null)
                    {
                        BoundingBox2D bounds = options.CurrentModel.Information.AreaOfInterest.GetBounds();
                        // The bounding box is the 2D area of interest with a thin z extent: bounds
                        // centred at (100, 200) with size (50, 30) give a box centred at (100,
                        // 200, 0) with size (50, 30, 0.1).
                        BoundingBox3D defaultBoundingBox = new BoundingBox3D(new Point3D(bounds.Center, 0), new Vec3D(bounds.Size, 0.1));
                        model.DefaultBoundingBox = defaultBoundingBox;
                    }
                }

                // The model is registered with the data manager before the item is tracked.
                _dataManager.Models.Add(model);

                var itm = new ModelItem(model);
                _items.Add(itm);

                m_Log.DebugFormat("WMS model created [{0} {1}]", model.ModelId, model.GetLayer(0));
                return itm;
            }
            else
                return null;
        }

        private void RemoveItem(ModelItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Set before the data manager removal below, so the ModelRemoved event raised there is
            // ignored.
            _updating = true;
            try
            {
                // The task is unhooked first, so its Deleted event can no longer reach an item
                // that is being removed.
                RemoveTask(item);

                _dataManager.Models.Remove(item.Model);
                _items.Remove(item);

                string url = "<Unknown Url>";
                var wmsModel = item.Model as WmsModel;
                if (wmsModel != null)
                {
                    url = wmsModel.GetLayer(0).ToString();
                    wmsModel.EnsureCorrectDispose();
                }

                m_Log.DebugFormat("WMS model removed [{0} - {1}]", item.Model.ModelId, url);
                item.Model.Dispose();
            }
            finally
            {
                // Reset even if disposing the model throws, or later ModelRemoved events would
                // stay ignored.
                _updating = false;
            }
        }

        private void RemoveTask(ModelItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            QuadriTaskDefinition task= item.Task;
            if (task != null)
            {
                m_Log.DebugFormat("WMS Task removed [Id:{0} WMS-model:{1}]", task.TaskTypeID, item.Model != null ? item.Model.Name : "null");
                task.Deleted -= TaskOnDeleted;
                item.Task = null;
            }
        }

        private ModelItem FindItem(WmsModel model)
        {
            // The static object.Equals also handles a null model.
            return _items.Find(itm => Equals(itm.Model, model));
        }

        private ModelItem FindItem(QuadriTaskDefinition task)
        {
            return _items.Find(itm => itm.Task == task);
        }

        private string CreateCachePath()
        {
            return FileCacheManager.Instance.CachePath;
        }

        /// <summary>
        /// Runs on the UI thread through Invoke in DataManagerOnModelRemoved.
        /// </summary>
        private void ExecuteDeathList(List<ModelItem> deathList)
        {
            m_Log.DebugFormat("Execute death list ({0} items)", deathList.Count);
            foreach (ModelItem item in deathList)
            {
                RemoveItem(item);
            }
            m_Log.DebugFormat("/Execute death list ({0} items)", deathList.Count);
        }

        public static bool CheckValidUrlString(string uri, out System.Uri uriResult)
        {
            uriResult = null;
            return TryCreateValidUriFromString(uri, out uriResult);
        }

        /// <summary>
        /// Removes the WMS standard "query fields" from the end of a url's query string
        /// </summary>
        public static bool TryCreateValidUriFromString(string uri, out System.Uri uriResult)
        {
            bool success = System.Uri.TryCreate(uri, UriKind.Absolute, out uriResult);
            if (success && uriResult != null)
            {
                // Not read through System.Web's HttpUtility: under Mono that puts the web configuration in place of the
                // program's (its appSettings are lost).
                string query = string.Join("&", uriResult.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(p => !new[] { "SERVICE", "REQUEST", "VERSION" }.Contains(Uri.UnescapeDataString(p.Split('=')[0]), StringComparer.OrdinalIgnoreCase)));
                // GetLeftPart(UriPartial.Path) drops the old query and fragment before the
                // filtered query is appended.
                success = System.Uri.TryCreate(uriResult.GetLeftPart(UriPartial.Path) + "?" + query, UriKind.Absolute, out uriResult);
            }
            return success;
        }

        /// <summary>
        /// Sends a HEAD request with a 5-second timeout. The result is true only for status 200.
        /// Any exception, such as a timeout, an error status that GetResponse throws for, or a
        /// non-HTTP scheme failing the cast, gives false.
        /// </summary>
        public static bool AccessibleURI(Uri uri)
        {
            bool result = false;

            try
            {
                var webRequest = (HttpWebRequest)HttpWebRequest.Create(uri);
                webRequest.Timeout = 5000; //5 seconds
                webRequest.Method = "HEAD";

                using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    result = (webResponse.StatusCode == HttpStatusCode.OK);
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }
    }
}
