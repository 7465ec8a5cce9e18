/*
 * Keeps orthophoto terrain models in the data manager and ties each one to at most one task, so
 * that callers can reuse or create a model from tool options. GetModel finds a model by the GUID
 * stored in the options, or creates a new one. When a model is created, its GUID and cache path
 * are written back into the options, so a later call with the same options returns the same model.
 * A model is removed when its task raises Deleted, when the model behind its task is removed from
 * the data manager, or when the manager is disposed. Every removal goes through RemoveItem.
 */
namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core;
    using TerrainModel = Cyvovo.Novapoint.Terrain.MapServiceModel;
    using Cyvovo.Novapoint.Terrain.Orthophoto;
    internal class OrthophotoModelManager : IDisposable
    {
        /// <summary>
        /// Owns the ModelRemoved subscription made in the constructor; Dispose removes it again.
        /// </summary>
        private readonly IDataManager _dataManager;
        /// <summary>
        /// Models created by this manager, each paired with its task; models added to the data
        /// manager elsewhere are never in this list.
        /// </summary>
        private readonly List<ModelItem> _items = new List<ModelItem>();
        /// <summary>
        /// Set only while RemoveItem runs, so that DataManagerOnModelRemoved ignores removals this
        /// manager makes itself.
        /// </summary>
        private bool _updating;

        public OrthophotoModelManager(IDataManager dataManager)
        {
            if (dataManager == null)
                throw new ArgumentNullException(nameof(dataManager));
            _dataManager = dataManager;
            _dataManager.ModelRemoved += DataManagerOnModelRemoved;
        }

        public TerrainModel GetModel(OrthophotoToolOptions options, QuadriTaskDefinition task, QuadriSelection targetQuery)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            ModelItem item;

            // A blank GUID always gives a new model with a fresh GUID. A filled GUID first reuses
            // a tracked model and only builds a new one under that same GUID if none is found.
            // Guid.Parse throws FormatException on text that is not a GUID.
            if (string.IsNullOrWhiteSpace(options.OrthophotoModelGuid)) {
                item = CreateOrthophotoModel(Guid.NewGuid(), options, targetQuery);
            }
            else {
                item = FindItem(Guid.Parse(options.OrthophotoModelGuid)) ?? CreateOrthophotoModel(Guid.Parse(options.OrthophotoModelGuid), options, targetQuery);
            }


            // The first task to ask keeps the model; later tasks leave the link as it is, and only
            // the first task's Deleted event is handled.
            if (task != null && item.Task == null) {
                item.Task = task;
                task.Deleted += TaskOnDeleted;
            }


            // The cast gives null when the tracked model is not a TerrainModel, and that null is
            // what the caller gets; the else branch logs only the id in that case.
            var model = item.Model as TerrainModel;
            if (model != null) {
                
                m_Log.DebugFormat("TerrainModel retrieved [ModelId:'{0}'  CachePath:'{1}'  TargetQuery:({2}) ]",
                    model.ModelId, model.CachePath, model.TargetQuery);
            }
            else {
                m_Log.DebugFormat("Terrain Model retrieved [ModelId: '{0}']", item.Model.ModelId);
            }

            return model;
        }

        public void RemoveModel(TerrainModel model)
        {
            var item = FindItem(model);
            if (item != null) {
                RemoveItem(item);
            }
        }

        public void Dispose()
        {
            _dataManager.ModelRemoved -= DataManagerOnModelRemoved;
            // Iterates over a copy because RemoveItem removes entries from _items.
            foreach (var item in _items.ToArray()) {
                RemoveItem(item);
            }
        }

        private void DataManagerOnModelRemoved(object sender, ModelEventArgs modelEventArgs)
        {
            if (_updating)
                return;
            m_Log.DebugFormat("DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);

            var deathList = new List<ModelItem>();
            // Items are matched when their task is already disposed or belongs to the removed
            // model; items without a task are kept. The matches are collected first, so _items is
            // not changed while the Where query still enumerates it.
            foreach (var item in _items.Where(itm =>
                itm.Task != null && (itm.Task.IsDisposed() || itm.Task.Model == modelEventArgs.Model))) {
                // Unhooks the task at once, so a Deleted event raised later cannot remove the item
                // a second time.
                RemoveTask(item);
                deathList.Add(item);
            }

            if (deathList.Count > 0) {
                // Control.Invoke runs the removals on the main form's UI thread and blocks until
                // they finish.
                ApplicationBase.Instance.MainForm.Invoke(new Action<List<ModelItem>>(ExecuteDeathList), deathList);
            }
            m_Log.DebugFormat("/DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
        }

        private void TaskOnDeleted(object sender, EventArgs eventArgs)
        {
            var modelTask = sender as QuadriTaskDefinition;
            if (modelTask != null) {
                var item = FindItem(modelTask);
                if (item != null) {
                    RemoveItem(item);
                }
            }
        }

        private ModelItem CreateOrthophotoModel(
            Guid guid, OrthophotoToolOptions options,
            QuadriSelection targetQuery)
        {
            // Checked before the model is built, so a null query adds nothing to the data manager
            // or to _items.
            if (targetQuery == null)
                throw new ArgumentNullException(nameof(targetQuery));

            var model = new OrthophotoModel(guid)
            {
                Name = guid.ToString(),
                CachePath = CreateCachePath(),
                TargetQuery = targetQuery.Clone()
            };
            // Writing the new GUID and cache path back into the options is what lets GetModel find
            // this model again later.
            options.CachePath = model.CachePath;
            options.OrthophotoModelGuid = model.ModelId.ToString();
            var path = FindFirstAccessiblePath(options.Paths);
            ModelItem item = null;
            // Only the top level of the first existing directory is scanned. The extension check
            // is case-sensitive, so for example "a.TIF" is skipped. If no path exists, the model
            // is still registered, with no layers.
            if (!string.IsNullOrEmpty(path)) {
                // Add all orthofofo layers from TargetPath
                try {
                    var files = Directory.GetFiles(path);
                    foreach (var file in files) {
                        var extension = Path.GetExtension(file);
                        if (!string.IsNullOrWhiteSpace(extension)) {
                            if (extension.Equals(".tiff") || extension.Equals(".tif") || extension.Equals(".ecw") ||
                                extension.Equals(".jp2") || extension.Equals(".jpg") || extension.Equals(".png")) {
                                model.AddLayer(new Uri(file));
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    // Errors while listing are only written to the console; any layers added
                    // before the error stay on the model, and it is still registered.
                    Console.WriteLine(ex);
                }
            }
            _dataManager.Models.Add(model);
            item = new ModelItem(model);
            _items.Add(item);
            m_Log.DebugFormat("Terrain model created [{0}]", model.ModelId);
            return item;
        }

        private string FindFirstAccessiblePath(IEnumerable<string> paths)
        {
            // Returns null when none of the paths is an existing directory.
            return paths.FirstOrDefault(PathIsAccessible);
        }

        private bool PathIsAccessible(string path)
        {
            return Directory.Exists(path);
        }

        private void RemoveItem(ModelItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // The finally block clears the flag even when a step throws, so later ModelRemoved
            // events are handled again.
            _updating = true;
            try {
                // The task is unhooked first. Dispose runs last, after logging, because the log
                // line still reads the model's ModelId.
                RemoveTask(item);
                _dataManager.Models.Remove(item.Model);
                _items.Remove(item);
                var terrainModel = item.Model as OrthophotoModel;
                terrainModel?.EnsureCorrectDispose();
                m_Log.DebugFormat("Terrain model removed [{0}]", item.Model.ModelId);
                item.Model.Dispose();
            }
            finally {
                _updating = false;
            }
        }

        private void RemoveTask(ModelItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            var task = item.Task;
            if (task != null) {
                m_Log.DebugFormat("Orthophoto Task removed [Id:{0} Terrain-model:{1}]", task.TaskTypeID,
                    item.Model != null ? item.Model.Name : "null");
                task.Deleted -= TaskOnDeleted;
                item.Task = null;
            }
        }

        private ModelItem FindItem(Guid modelId)
        {
            // The match is on ModelId, the same value that GetModel parses from
            // options.OrthophotoModelGuid.
            return _items.Find(itm => itm.Model.ModelId == modelId);
        }

        private ModelItem FindItem(TerrainModel model)
        {
            return _items.Find(itm => Equals(itm.Model, model));
        }

        private ModelItem FindItem(QuadriTaskDefinition task)
        {
            return _items.Find(itm => itm.Task == task);
        }

        private string CreateCachePath()
        {
            // Every model gets the same shared cache path from FileCacheManager, not a folder of
            // its own.
            return FileCacheManager.Instance.CachePath;
        }

        /// <summary>
        /// Runs on the UI thread through the Invoke call in DataManagerOnModelRemoved. The items in
        /// the list already have their tasks unhooked.
        /// </summary>
        private void ExecuteDeathList(List<ModelItem> deathList)
        {
            m_Log.DebugFormat("Execute death list ({0} items)", deathList.Count);
            foreach (var deadItem in deathList) {
                RemoveItem(deadItem);
            }
            m_Log.DebugFormat("/Execute death list ({0} items)", deathList.Count);
        }

        /// <summary>
        /// A single static logger named after the declaring type, shared by all instances.
        /// </summary>
        private static readonly log4net.ILog m_Log =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
