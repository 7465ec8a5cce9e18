/*
 * Keeps a registry of TMS raster models that it creates in the shared data manager, each wrapped
 * in a ModelItem that may be bound to one task definition. GetModel either reuses the item bound
 * to a task or builds a new model from tool options and registers it. RemoveModel, a task's
 * Deleted event, the data manager's ModelRemoved event and Dispose all end in RemoveItem. While
 * RemoveItem runs, the _updating flag is raised so that removals this class performs itself are
 * ignored by its own ModelRemoved handler. Removals caused by the data manager are first
 * collected, then carried out through the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Terrain.TMS;
using log4net;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    internal class TmsModelManager: IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IDataManager _dataManager;
        /// <summary>
        /// Every model this manager has added to the data manager and not yet removed; lookups by
        /// task or by model are linear searches over this list.
        /// </summary>
        private readonly List<ModelItem> _items = new List<ModelItem>();
        /// <summary>
        /// True only while RemoveItem runs; a finally block resets it, so an exception cannot leave
        /// the ModelRemoved handler muted.
        /// </summary>
        private bool _updating;

        public TmsModelManager(IDataManager dataManager)
        {
            if (dataManager == null)
            {
                throw new ArgumentNullException("dataManager");
            }

            _dataManager = dataManager;
            // The subscription lasts until Dispose removes it, so Dispose must be called to detach
            // this manager from the data manager.
            _dataManager.ModelRemoved += DataManagerOnModelRemoved;
        }

        public TmsModel GetModel(TmsToolOptions options, QuadriTaskDefinition task, QuadriSelection targetQuery)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Without a task, every call creates and registers a new model. With a task, the item
            // already bound to it is reused, so repeated calls for the same task return the same
            // model. Only when no item is bound is a new model created, and then targetQuery must
            // not be null.
            ModelItem modelItem = task == null ? CreateTmsModel(options, targetQuery) : FindItem(task) ?? CreateTmsModel(options, targetQuery);

            // Binding happens at most once per item, so the Deleted handler is never attached
            // twice; an item found by task already holds that task.
            if (task != null && modelItem.Task == null)
            {
                modelItem.Task = task;
                task.Deleted += TaskOnDeleted;
            }

            TmsModel tmsModel = modelItem.Model as TmsModel;

            if (tmsModel != null)
            {
                m_Log.DebugFormat(
                    "TmsModel retrieved [ModelId:'{0}' URL:'{1}' CachePath:'{2}'  TargetQuery:({3}) SelectedMaps:'{4}']",
                    tmsModel.ModelId, tmsModel.GetLayer(0), tmsModel.CachePath, tmsModel.TargetQuery, tmsModel.SelectedLayer);
            }
            else
            {
                m_Log.DebugFormat("TmsModel retrieved [ModelId:'{1}']", modelItem.Model.Name, modelItem.Model.ModelId);
            }

            // Null when the item's model is not a TmsModel.
            return tmsModel;
        }

        public void RemoveModel(TmsModel model)
        {
            var item = FindItem(model);

            if (item != null)
            {
                RemoveItem(item);
            }
        }

        public void Dispose()
        {
            // Unsubscribing first keeps the removals below from re-entering the ModelRemoved
            // handler.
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
            // Matching items are gathered first because RemoveItem changes _items, which the Where
            // query below is still enumerating.
            var deathList = new List<ModelItem>();

            //check if we should remove any query as a result of the removal of the external model
            foreach (var item in _items.Where(itm => itm.Task != null && (itm.Task.IsDisposed() || ReferenceEquals(itm.Task.Model, modelEventArgs.Model))))
            {
                // The task is detached at once, so its Deleted event no longer reaches this
                // manager while the item waits for removal.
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
            // Only deletions raised with a QuadriTaskDefinition as sender are handled; other
            // senders are ignored.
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

        /// <summary>
        /// Builds the model with a fresh Guid that also serves as its name; the target query is
        /// cloned so later changes to the caller's selection do not reach the model.
        /// </summary>
        private ModelItem CreateTmsModel(TmsToolOptions options, QuadriSelection targetQuery)
        {
            if (targetQuery == null)
            {
                throw new ArgumentNullException("targetQuery");
            }

            Guid id = Guid.NewGuid();
            var model = new TmsModel(id) { Name = id.ToString(), SelectedLayer = options.TmsMap, CachePath = CreateCachePath(), TargetQuery = targetQuery.Clone()};

            // A layer is added only for a non-empty URL; a non-empty string that is not an
            // absolute URI makes the Uri constructor throw before anything is registered.
            if (!string.IsNullOrEmpty(options.TmsUrl))
            {
                model.AddLayer(new Uri(options.TmsUrl));
            }

            // Without a current model, the CRS and default bounding box stay unset.
            if (options.CurrentModel != null)
            {
                model.CrsData = options.CurrentModel.Project.CRS;
                if (options.CurrentModel.Information.AreaOfInterest != null)
                {
                    var bounds = options.CurrentModel.Information.AreaOfInterest.GetBounds();
                    // The box is built from the area's 2D center at height 0 and from its 2D size
                    // with a thickness of 0.1; for example, an area 200 by 100 gives the size
                    // vector (200, 100, 0.1).
                    var box = new BoundingBox3D(new Point3D(bounds.Center, 0), new Vec3D(bounds.Size, 0.1));
                    model.DefaultBoundingBox = box;
                }
                
            }
            // The model goes into the data manager and into _items together; RemoveItem undoes
            // both.
            _dataManager.Models.Add(model);
            var item = new ModelItem(model);
            _items.Add(item);
            m_Log.DebugFormat("Tms model created [{0} {1}]", model.ModelId, model.GetLayer(0));
            return item;
        }

        private void RemoveItem(ModelItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Any ModelRemoved event raised by Models.Remove below is ignored by
            // DataManagerOnModelRemoved while this flag is set.
            _updating = true;
            try
            {
                // The task is detached first, so a later Deleted event on it cannot reach this
                // item again.
                RemoveTask(item);

                _dataManager.Models.Remove(item.Model);
                _items.Remove(item);

                string url = "<Unknown Url>";
                TmsModel model = item.Model as TmsModel;

                if (model != null)
                {
                    // The first layer is used only for logging; a model without one is logged as
                    // '<Unknown Url>'.
                    Uri u = model.GetLayer(0);
                    if (null != u)
                        url = model.GetLayer(0).ToString();

                    // EnsureCorrectDispose runs on the typed model before the general Dispose
                    // below.
                    model.EnsureCorrectDispose();
                }

                m_Log.DebugFormat("Tms model removed [{0} - {1}]", item.Model.ModelId, url);
                item.Model.Dispose();
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Unbinds the task from the item without touching the model, which stays registered;
        /// DataManagerOnModelRemoved calls this alone so that removing the model can be deferred.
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
                m_Log.DebugFormat("Tms Task removed [Id:{0} Tms-model:{1}]", task.TaskTypeID, item.Model != null ? item.Model.Name : "null");
                task.Deleted -= TaskOnDeleted;
                item.Task = null;
            }
        }

        private ModelItem FindItem(TmsModel model)
        {
            return _items.Find(itm => Equals(itm.Model, model));
        }

        private ModelItem FindItem(QuadriTaskDefinition task)
        {
            return _items.Find(itm => itm.Task == task);
        }

        /// <summary>
        /// Every TMS model gets the same folder, RasterCache under the configured temp folder, so
        /// all their caches share one location.
        /// </summary>
        private string CreateCachePath()
        {
            return System.IO.Path.Combine(NovapointConfiguration.TempFolder, "RasterCache");
        }
        
        /// <summary>
        /// Runs the removals deferred by DataManagerOnModelRemoved; those items already have their
        /// tasks detached, so RemoveItem only unregisters and disposes the models.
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
    }
}
