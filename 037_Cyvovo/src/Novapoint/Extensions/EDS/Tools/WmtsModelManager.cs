/*
 * Keeps a registry of WMTS raster models that it creates in the shared data manager, each wrapped
 * in a ModelItem that may be bound to one task definition. It also offers a helper that strips
 * service keys from a WMTS URL. GetModel reuses the item bound to a task or builds a new model,
 * but only when the URL passes a check and capabilities are present; otherwise, and on any
 * exception, it returns null. Every removal path ends in RemoveItem, which raises _updating so the
 * class's own ModelRemoved handler ignores removals it performs itself. Removals caused by the
 * data manager are collected and then run through the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Terrain.WMTS;
using log4net;
using System.Web;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    internal class WmtsModelManager : IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IDataManager _dataManager;
        /// <summary>
        /// Models created here and not yet removed, each possibly bound to one task; searched
        /// linearly by task or by model.
        /// </summary>
        private readonly List<ModelItem> _items = new List<ModelItem>();
        /// <summary>
        /// Set only during RemoveItem and reset in its finally block.
        /// </summary>
        private bool _updating;

        public WmtsModelManager(IDataManager dataManager)
        {
            if (dataManager == null)
            {
                throw new ArgumentNullException("dataManager");
            }

            _dataManager = dataManager;
            // Must be balanced by Dispose, which unsubscribes.
            _dataManager.ModelRemoved += DataManagerOnModelRemoved;
        }

        public WmtsModel GetModel(WmtsToolOptions options, QuadriTaskDefinition task, QuadriSelection targetQuery)
        {
            // Every exception, including the one thrown for null options, is logged and turned
            // into a null result, so callers see null instead of an exception.
            try
            {
                if (options == null)
                {
                    throw new ArgumentNullException("options");
                }

                // Without a task, a new model is attempted on every call; with a task, the bound
                // item is reused. CreateWmtsModel returns null for an unusable URL or missing
                // capabilities. It throws for a null targetQuery, and the catch below turns that
                // into null.
                ModelItem modelItem = task == null ? CreateWmtsModel(options, targetQuery) : FindItem(task) ?? CreateWmtsModel(options, targetQuery);

                if(modelItem==null)
                    return null;

                // Binding happens once per item, so Deleted gets a single handler.
                if (task != null && modelItem.Task == null)
                {
                    modelItem.Task = task;
                    task.Deleted += TaskOnDeleted;
                }

                WmtsModel wmtsModel = modelItem.Model as WmtsModel;

                if (wmtsModel != null)
                {
                    m_Log.DebugFormat(
                        "WmtsModel retrieved [ModelId:'{0}' URL:'{1}' CachePath:'{2}'   SelectedLayers:'{3}']",
                        wmtsModel.ModelId, wmtsModel.GetLayer(0), wmtsModel.CachePath, wmtsModel.SelectedLayer);
                }
                else
                {
                    m_Log.DebugFormat("WmtsModel retrieved [ModelId:'{1}']", modelItem.Model.Name, modelItem.Model.ModelId);
                }
   
                return wmtsModel;
            }
            catch (Exception ex)
            {
                m_Log.Error(ex);
            }
            
            return null;
        }

        public void RemoveModel(WmtsModel model)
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

            // A copy is iterated because RemoveItem removes each item from _items.
            foreach (var item in _items.ToArray())
            {
                RemoveItem(item);
            }
        }

        private void DataManagerOnModelRemoved(object sender, ModelEventArgs modelEventArgs)
        {
            if (_updating) return; // the updating flag means that the removal was local and did not took place via a UI interaction

            m_Log.DebugFormat("DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
            // Items are collected first because RemoveItem changes _items, which the Where query
            // below is still enumerating.
            var deathList = new List<ModelItem>();

            //check if we should remove any query as a result of the removal of the external model
            foreach (var item in _items.Where(itm => itm.Task != null && (itm.Task.IsDisposed() || ReferenceEquals(itm.Task.Model, modelEventArgs.Model))))
            {
                // Tasks are detached now, so their Deleted events stop reaching this manager
                // before the deferred removal runs.
                RemoveTask(item);
                deathList.Add(item);
            }

            if (deathList.Count > 0)
            {
                // forcefully execute remove on UI thread
                ApplicationBase.Instance.MainForm.Invoke(new Action<List<ModelItem>>(ExecuteDeathList), deathList);
            }
            m_Log.DebugFormat("/DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
        }

        private void TaskOnDeleted(object sender, EventArgs eventArgs)
        {
            // Senders that are not task definitions are ignored.
            QuadriTaskDefinition task = sender as QuadriTaskDefinition;
            if (task != null)
            {
                ModelItem removedItem = FindItem(task);
                if (removedItem != null)
                {
                    RemoveItem(removedItem);
                }
            }
        }

        private ModelItem CreateWmtsModel(WmtsToolOptions options, QuadriSelection targetQuery)
        {
            if (targetQuery == null)
            {
                throw new ArgumentNullException("targetQuery");
            }

            // The new Guid doubles as the name; the target query is cloned so later edits to the
            // caller's selection do not reach the model.
            var id = Guid.NewGuid();
            var model = new WmtsModel(id) { Name = id.ToString(), SelectedLayer = options.Layer, SelectedStyle = options.Style, SelectedCRS = options.CRS, SelectedFormat = options.Format, CachePath = CreateCachePath(), TargetQuery = targetQuery.Clone()};

            Uri result;
            // The model is registered only when the URL passes
            // WmsModelManager.CheckValidUrlString, which also yields the Uri used as its layer,
            // and capabilities are present; otherwise null is returned and the data manager never
            // sees the model.
            if ((WmsModelManager.CheckValidUrlString(options.WmtsUrl, out result)) &&
                (options.Capabilities != null))
            {
                model.AddLayer(result);

                if (options.CurrentModel != null)
                {
                    model.CrsData = options.CurrentModel.Project.CRS;
                    if (options.CurrentModel.Information.AreaOfInterest != null)
                    {
                        var bounds = options.CurrentModel.Information.AreaOfInterest.GetBounds();
                        // The box is built from the area's 2D center at height 0 and from its 2D
                        // size with a thickness of 0.1.
                        var box = new BoundingBox3D(new Point3D(bounds.Center, 0), new Vec3D(bounds.Size, 0.1));
                        model.DefaultBoundingBox = box;
                    }
                }
                _dataManager.Models.Add(model);
                var item = new ModelItem(model);
                _items.Add(item);
                m_Log.DebugFormat("WMTS model created [{0} {1}]", model.ModelId, model.GetLayer(0));
                return item;
            }
            return null;
        }

        private void RemoveItem(ModelItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Any ModelRemoved event raised by Models.Remove while this flag is set is ignored by
            // DataManagerOnModelRemoved; the finally block resets the flag even if removal throws.
            _updating = true;
            try
            {
                // Detaching the task first keeps its Deleted event from reaching this item again.
                RemoveTask(item);

                _dataManager.Models.Remove(item.Model);
                _items.Remove(item);

                string url = "<Unknown Url>";
                WmtsModel model = item.Model as WmtsModel;

                if (model != null)
                {
                    // The first layer is used only for logging; a model without one is logged as
                    // '<Unknown Url>'.
                    Uri u = model.GetLayer(0);
                    if (null != u)
                        url = u.ToString();

                    model.EnsureCorrectDispose();
                }

                m_Log.DebugFormat("WMTS model removed [{0} - {1}]", item.Model.ModelId, url);
                item.Model.Dispose();
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Unbinds the task without removing the model; DataManagerOnModelRemoved calls this alone
        /// so the model can be removed later.
        /// </summary>
        private void RemoveTask(ModelItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            QuadriTaskDefinition task = item.Task;
            if (task != null)
            {
                m_Log.DebugFormat("WMTS Task removed [Id:{0} WMTS-model:{1}]", task.TaskTypeID, item.Model != null ? item.Model.Name : "null");
                task.Deleted -= TaskOnDeleted;
                item.Task = null;
            }
        }

        private ModelItem FindItem(WmtsModel model)
        {
            return _items.Find(itm => Equals(itm.Model, model));
        }

        private ModelItem FindItem(QuadriTaskDefinition task)
        {
            return _items.Find(itm => itm.Task == task);
        }

        /// <summary>
        /// All WMTS models share the cache path of the FileCacheManager instance.
        /// </summary>
        private string CreateCachePath()
        {
            return FileCacheManager.Instance.CachePath;
        }

        /// <summary>
        /// Runs the removals deferred by DataManagerOnModelRemoved, whose items already have their
        /// tasks detached.
        /// </summary>
        private void ExecuteDeathList(List<ModelItem> deathList)
        {
            m_Log.DebugFormat("Execute death list ({0} items)", deathList.Count);
            foreach (var item in deathList)
            {
                RemoveItem(item);
            }
            m_Log.DebugFormat("/Execute death list ({0} items)", deathList.Count);
        }

        /// <summary>
        /// Tries to create a valid WMTS url string. WMTS url should exclude any existing 
        /// "SERVICE", "REQUEST", "VERSION" values in its query string.
        /// </summary>
        /// <param name="uri">The uri</param>
        /// <param name="uriResult">The new uri</param>
        /// <returns></returns>
        public static bool TryCreateValidUriFromString(string uri, out Uri uriResult)
        {
            // A string that is not an absolute URI returns false, with uriResult null.
            bool success = Uri.TryCreate(uri, UriKind.Absolute, out uriResult);

            // Each pair's key is the text before the first '=', after unescaping. It is compared
            // with SERVICE, REQUEST and VERSION ignoring case, and empty pairs produced by '&&'
            // are dropped.
            if (success && null != uriResult)
            {
                // Not read through System.Web's HttpUtility: under Mono that puts the web configuration in place of the
                // program's (its appSettings are lost).
                var queryParams = uriResult.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(p => !new[] { "SERVICE", "REQUEST", "VERSION" }.Contains(Uri.UnescapeDataString(p.Split('=')[0]), StringComparer.OrdinalIgnoreCase)).ToList();

                success = Uri.TryCreate(uriResult.GetLeftPart(UriPartial.Path) +
                     (queryParams.Count > 0 ? "?" + string.Join("&", queryParams) : ""), UriKind.Absolute,
                       out uriResult);
            }
            return success;
        }
    }
}
