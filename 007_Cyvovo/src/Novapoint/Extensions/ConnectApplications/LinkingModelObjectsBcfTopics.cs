/*
 * Maps selections between Brimeto Connect and the active QuadriModel, whose features carry an
 * integer FeatureId and a Guid. GetSelection reports the selected FeatureIds and caches each with
 * its Guid in m_myids. ConvertToObjectIds reads only that cache, so it converts ids from the
 * latest GetSelection alone. ConvertToObjectRuntimeIds goes the other way by parsing Guids and
 * scanning every feature of the active model. SetSelection turns FeatureIds into selected items
 * and applies them on the UI thread. All methods return already completed tasks.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// About the linking with model objects
    /// </summary>
    class LinkingModelObjectsBcfTopics : ILinkingModelObjectsBcfTopics
    {
        // Get an instance of an ILog to do the logging with
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(LinkingModelObjectsBcfTopics));

        private WorkspaceApiSettings m_Settings;
        /// <summary>
        /// Pairs of FeatureId and Guid from the last GetSelection call; the list is replaced, not
        /// appended to, on each call.
        /// </summary>
        private List<KeyValuePair<int, Guid>> m_myids = new List<KeyValuePair<int, Guid>>();

        public LinkingModelObjectsBcfTopics(WorkspaceApiSettings settings)
        {
            m_Settings = settings;
        }
        /// <summary>
        /// Set selection using list of runtimeIds of model objects.
        /// </summary>
        /// <param name="selector">list of runtimeIds and modelIds</param>
        /// <param name="mode">visibility mode</param>
        /// <returns>empty</returns>
        public Task SetSelection(ObjectSelector selector, string mode)
        {
            var selectManager = SelectManager.Instance;
            var current = selectManager.CurrentSelection;

            //Only select objects on active model
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
            {
                // No active QuadriModel means nothing is selected; the completed task is returned
                // as a plain Task.
                return Task.FromResult(new List<int>());
            }

            // Merges the runtime ids of every entry into one set, dropping duplicates; the ModelId
            // of each entry is not consulted.
            HashSet<int> idshashset = new HashSet<int>();
            foreach (ModelObjectIds modelObjectIds in selector.ModelObjectIds)
            {
                if (modelObjectIds.ObjectRuntimeIds.Count > 0)
                {
                    foreach(int id in modelObjectIds.ObjectRuntimeIds)
                    {
                        idshashset.Add(id);
                    }
                }
            }

           QuadriFeatureQuery query = new QuadriFeatureQuery(model.ModelId);
           // Fetches all features of the model and checks each against the set below, so the cost
           // grows with model size rather than with the number of ids.
           QuadriFeatureSet result = (QuadriFeatureSet)model.RunQuery(query);

            List<SelectedItemBase> setOfSelectedItems = new List<SelectedItemBase>();

            for (int i = 0; i < result.Count; i++)
            {
                QuadriFeatureItem item = result.GetItem(i);
                if (idshashset.Contains(item.FeatureId))
                {
                    SelectedItemBase selitem = new SelectedItemBase(item);
                    setOfSelectedItems.Add(selitem);
                }
            }

            // Without a created handle the matched items are discarded, yet the method still
            // returns a completed task.
            if (m_Settings.UiControl != null && m_Settings.UiControl.IsHandleCreated)
            {
                // The Action overload posts the work, so the selection may be applied after this
                // method has returned.
                m_Settings.UiControl.InvokeOnUiThreadIfRequired(() =>
                {
                    // The chosen items are passed in one call between BeginUpdate and EndUpdate,
                    // combined using ItemCombinationMethod.Add.
                    selectManager.BeginUpdate();
                    selectManager.MultipleItemsChosen(setOfSelectedItems, ItemCombinationMethod.Add);
                    selectManager.EndUpdate();


                    GraphicalWindow window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
                    var window3d = window as Window3D;
                    var window2d = window as Window2D;
                    // A 2D window is tried before a 3D one; any other active window gets no zoom.
                    if (window2d != null)
                    {
                        window2d.ZoomToSelection();
                    }
                    else if (window3d != null)
                    {
                        window3d.ZoomToSelection();
                    }
                });
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Current selected objects.
        /// </summary>
        /// <returns>List of ModelObjectIds</returns>
        public Task<List<ModelObjectIds>> GetSelection()
        {
            ReadOnlySelectionSet activeSel = SelectManager.Instance.CurrentSelection;

            List<ModelObjectIds> listId = new List<ModelObjectIds>();

            // One entry with an empty ModelId holds every id. The returned list therefore always
            // has exactly one element, whose id list is empty when nothing is selected.
            ModelObjectIds id = new ModelObjectIds();
            id.ObjectRuntimeIds = new List<int>();
            id.ModelId = "";
            listId.Add(id);
            m_myids = new List<KeyValuePair<int, Guid>>();
            foreach (IObjectBase item in activeSel.AllObjectItems)
            {
                // Only QuadriFeatureItem objects count; other selected items are skipped and not
                // cached.
                var quadriItem = item as QuadriFeatureItem;
                if (quadriItem != null)
                {
                    id.ObjectRuntimeIds.Add(quadriItem.FeatureId);
                    m_myids.Add(new KeyValuePair<int, Guid>(quadriItem.FeatureId, quadriItem.Guid));
                }
            }

            return Task.FromResult(listId);
        }
        /// <summary>
        /// IDS are which are used in the file. They have to be converted to the same system as in the model.
        /// </summary>
        /// <param name="modelId">modelId</param>
        /// <param name="runtimeIds">list of runtimeIds</param>
        /// <returns>objectIds list</returns>
        public Task<List<string>> ConvertToObjectIds(string modelId, List<int> runtimeIds)
        {
            List<string> result = new List<string>();

            foreach (var id in runtimeIds)
            {
                // Find returns a default pair with Key 0 when nothing matches, so Key 0 means not
                // found. Ids absent from the cache are dropped, and the result may be shorter than
                // runtimeIds.
                KeyValuePair<int, Guid> rec = m_myids.Find(p => p.Key == id);
                if (rec.Key != 0)
                {
                    string uuid = IFCGuidConverter.Format(rec.Value);
                    result.Add(uuid);
                }
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// IDS are which are used in the file. They have to be converted to the same system as in the model.
        /// </summary>
        /// <param name="modelId">modelId</param>
        /// <param name="objectIds">list of objectIds</param>
        /// <returns>runtimeIds list</returns>
        public Task<List<int>> ConvertToObjectRuntimeIds(string modelId, List<string> objectIds)
        {
            //Get the Guid from the objectIds
            var ids = new List<Guid>();
            // Used as a flag so only the first unparsable id is logged.
            int nbr_incorrectIds = 0;

            foreach (var id in objectIds)
            {
               
                Guid guid = Guid.Empty;
                try
                {
                    // Parse failures throw and are caught below, so a bad id is skipped rather
                    // than ending the conversion.
                    guid = IFCGuidConverter.Parse(id);
                    ids.Add(guid);
                }
                catch
                {
                    if (nbr_incorrectIds == 0)
                    {
                        nbr_incorrectIds = 1;
                        m_Log.Error("The id " + id + " sent from Brimeto Connect is not a valid Guid");
                    }
                }
            }
            //Only select objects on active model
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
            {
                // Ids are parsed before this check, so bad ids are still logged even when there is
                // no active QuadriModel.
                return Task.FromResult(new List<int>());
            }

            QuadriFeatureQuery query = new QuadriFeatureQuery(model.ModelId);
            QuadriFeatureSet result = (QuadriFeatureSet)model.RunQuery(query);

            List<int> converted = new List<int>();
            for (int i = 0; i < result.Count; i++)
            {
                QuadriFeatureItem item = result.GetItem(i);
                // Find yields Guid.Empty when no id matches, which counts as no match. For
                // example, with ids A and B parsed and one feature whose Guid is B, only that
                // feature's FeatureId is added.
                if (ids.Find((Guid p) => p == item.Guid) != Guid.Empty)
                {
                    converted.Add(item.FeatureId);
                }
            }

            // The shortfall counts unparsable and unmatched ids alike: five objectIds with three
            // matches logs 2.
            if (converted.Count < objectIds.Count)
            {
                m_Log.Error(string.Format("The id corresponding Quadri feature was not found for {0} objects]", objectIds.Count - converted.Count));
            }

            return Task.FromResult(converted);
        }
    }
}
