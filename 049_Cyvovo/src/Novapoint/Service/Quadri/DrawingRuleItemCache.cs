/*
 * Builds a lookup, for one drawing rule file, from feature id to render handlers, and turns those
 * handlers into lists of name/value pairs for callers. The constructor loads the rule tree into a
 * private RenderManager. BuildCache, declared in another part of this partial class, fills the
 * feature-to-handlers table. GetRenderAttributes converts the stored handlers through the
 * IRenderToNameValueListManager it is given. ExtracRenderHandler adds ortophoto attribute lists to
 * a second table, which GetRenderAttributes appends after the converted handlers, so it must run
 * before any lookup that should include them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.QuadriModelObject;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Service.Quadri {
    /// <summary>
    /// This class help to build cache for each DrawingRule and get RenderAttibue
    /// Each sub class will build feature simbol attach info
    /// </summary>
    public partial class DrawingRuleItemCache : IDisposable {
        /// <summary>
        /// The extra render attributes is a relationship between the feature id and render attribute.
        /// We don't know in advance which feature needs extra render attribute, like Ortophoto
        /// The caller decide which feature needs them.
        /// For example, when we bulild the extrude feature, we will check whether extra render attribute exist for the 3D feature
        /// If exist we will add these extra render attribute to the 3D feature
        /// </summary>

        protected Hashtable m_fId2RenderAttributes;
        /// <summary>
        /// Maps a feature id to extra attribute lists. Each inner list is one render entry,
        /// appended after that feature's converted handlers.
        /// </summary>
        protected Dictionary<int, List<List<KeyValuePair<string, string>>>> m_fId2ExtraRenderAttributes;
        /// <summary>
        /// Owns the drawing rule tree read in the constructor; its factory registry creates the
        /// rule handlers.
        /// </summary>
        protected RenderManager m_renderMgr;

        /// <summary>
        /// Loads the drawing rule XML file of the given item into a fresh RenderManager and starts
        /// with empty feature tables.
        /// </summary>
        public DrawingRuleItemCache(Cyvovo.Core.Configuration.DrawingRuleItem drawingRuleItem) {
            m_fId2RenderAttributes = new Hashtable();
            m_fId2ExtraRenderAttributes = new Dictionary<int, List<List<KeyValuePair<string, string>>>>();
            // set the parameter for the read args
            DrawingRuleTreeReadArgs readArgs = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.DWG) as DrawingRuleTreeReadArgs;

            // register our render factory
            m_renderMgr = new RenderManager();
            // The read args come from an 'as' cast, so they can be null; the registry is then left
            // unset and ReadFromXML receives null args.
            if (null != readArgs) {
                // Points the reader at this manager's factory registry, so the handlers built
                // while reading belong to m_renderMgr.
                readArgs.FactoryRegistry = m_renderMgr.RenderFactoryRegistry;
            }

            // we can process the drawingrule item file only		
            m_renderMgr.DrawingRuleTree.ReadFromXML(
                drawingRuleItem.FileName.FullName,
                readArgs);
        }

        /// <summary>
        /// Dispose the class datamember
        /// </summary>
        /// 
        private void CleanUp() {
            IDisposable disposable;
            disposable = m_renderMgr as IDisposable;
            disposable?.Dispose();

            disposable = m_fId2RenderAttributes as IDisposable;
            disposable?.Dispose();

            disposable = m_fId2ExtraRenderAttributes as IDisposable;
            disposable?.Dispose();
        }

        /// <summary>
        /// Returns one name/value list per render handler of the feature, then any extra lists.
        /// Returns null when the query finds no feature or no handler list is stored.
        /// </summary>
        public List<List<KeyValuePair<string, string>>> GetRenderAttributes(
            QuadriModel model, 
            int fId, 
            IRenderToNameValueListManager toNVList) {
            List<List<KeyValuePair<string, string>>> renderAttrs = null;
            // A missing key means the feature has not been looked up yet. A stored null marks a
            // feature the query did not find, so the model is not queried again for it.
            if (!m_fId2RenderAttributes.ContainsKey(fId)) {
                IObjectSet objSet = FindFeature(model, fId);
                if (objSet.Count > 0) {
                    // If BuildCache stores nothing under fId, the Hashtable indexer below returns
                    // null for the missing key and the method returns null; the next call then
                    // queries the model again.
                    BuildCache(objSet);
                }
                else {
                    m_fId2RenderAttributes[fId] = null;
                    return null;
                }
            }
            List<IRenderHandler> handlers = m_fId2RenderAttributes[fId] as List<IRenderHandler>;
            if (null == handlers) return null;

            renderAttrs = new List<List<KeyValuePair<string, string>>>();
            foreach(IRenderHandler handle in handlers) {
                // Conversion is left to the caller's manager. Handlers it returns null for are
                // left out rather than added as empty lists.
                var oneAttrs = toNVList.Convert(handle);
                if(null != oneAttrs) {
                    renderAttrs.Add(oneAttrs);
                }
            }

            List<List<KeyValuePair<string, string>>> extraAttr;
            // Extra lists are added by reference, so callers share them with this cache and with
            // every feature that received the same ortophoto template.
            if(m_fId2ExtraRenderAttributes.TryGetValue(fId, out extraAttr)) {
                renderAttrs.AddRange(extraAttr);
            }
            return renderAttrs;
        }

        /// <summary>
        /// Reads the ortophoto task's properties, runs its model query, and gives each feature
        /// found a reference to one shared ortophoto attribute list in m_fId2ExtraRenderAttributes.
        /// </summary>
        public void ExtracRenderHandler(GenericTaskSerializer ortoTaskSerializer, QuadriModel model) {
            QuadriSelection renderQuerySelection = null;
            string ModelGuid = string.Empty;
            string CachePath = string.Empty;
            List<string> paths = null;
            // Property names are matched exactly. Properties that are not found leave the
            // selection null and the strings empty.
            foreach (TaskPropertyDefinition propDef in ortoTaskSerializer.Definition.Properties) {
                if ("ORTOPHOTOMODELQUERY" == propDef.Name) {
                    renderQuerySelection = ortoTaskSerializer.GetSelection(propDef);
                } else if ("ORTOPHOTOMODELGUID" == propDef.Name) {
                    ModelGuid = ortoTaskSerializer.GetStringProperty(propDef);
                } else if ("ORTOPHOTOCACHEPATH" == propDef.Name) {
                    CachePath = ortoTaskSerializer.GetStringProperty(propDef);
                } else if ("ORTOPHOTOPATHS" == propDef.Name) {
                    paths = ortoTaskSerializer.GetStringListProperty(propDef);
                }
            }
            // run query
            IObjectSet set = model.RunQueryInMemory(renderQuerySelection);
            int totalCount = set.Count;
            // Built on the first feature and reused for every later one.
            List<KeyValuePair<string, string>> ortoAttrsTmpl = null;
            for (int i = 0; i < totalCount; ++i) {
                QuadriFeatureItem feaItem = set.GetItem(i) as QuadriFeatureItem;
                // Items that are not QuadriFeatureItem are skipped.
                if (null != feaItem) {
                    List<List<KeyValuePair<string, string>>> rendersAttrs = null;
                    // Each call appends one entry per feature, so calling this twice for the same
                    // features gives them two ortophoto entries.
                    if (!m_fId2ExtraRenderAttributes.TryGetValue(feaItem.FeatureId, out rendersAttrs)) {
                        rendersAttrs = new List<List<KeyValuePair<string, string>>>();
                        m_fId2ExtraRenderAttributes.Add(feaItem.FeatureId, rendersAttrs);
                    }
                    if (null == ortoAttrsTmpl) {
                        ortoAttrsTmpl = new List<KeyValuePair<string, string>>();

                        KeyValuePair<string, string> kv = new KeyValuePair<string, string>("RenderType", "Ortophoto");
                        ortoAttrsTmpl.Add(kv);

                        kv = new KeyValuePair<string, string>("RenderOrder", "Ortophoto");
                        ortoAttrsTmpl.Add(kv);

                        kv = new KeyValuePair<string, string>("RenderDesc", "Ortophoto");
                        ortoAttrsTmpl.Add(kv);

                        kv = new KeyValuePair<string, string>("CachePath", CachePath);
                        ortoAttrsTmpl.Add(kv);

                        kv = new KeyValuePair<string, string>("OrtophotoModelGuid", ModelGuid);
                        ortoAttrsTmpl.Add(kv);

                        // With paths ["a","b"], this adds OrtophotoPathCount "2", OrtophotoPath0
                        // "a" and OrtophotoPath1 "b". Without paths, no count entry is written.
                        if (null != paths) {
                            int count = paths.Count;
                            kv = new KeyValuePair<string, string>("OrtophotoPathCount", count.ToString());
                            ortoAttrsTmpl.Add(kv);
                            for(int j = 0; j < count; ++j) {
                                int copy = j;
                                kv = new KeyValuePair<string, string>("OrtophotoPath" + copy.ToString(), paths[j]);
                                ortoAttrsTmpl.Add(kv);
                            }
                        }
                    }
                    // The same list instance goes to every feature.
                    rendersAttrs.Add(ortoAttrsTmpl);
                }
            }

            // The result set is disposed only when its type implements IDisposable.
            if (set is IDisposable dis) {
                dis.Dispose();
            }
        }

        /// <summary>
        /// Runs an in-memory query limited to the single feature instance fId instead of selecting
        /// everything.
        /// </summary>
        protected IObjectSet FindFeature(QuadriModel model, int fId) {
            QuadriFeatureQuery qfq = new QuadriFeatureQuery();
            qfq.SelectAll = false;
            qfq.SetFeatureInstances(new int[] { fId });
            IObjectSet set = model.RunQueryInMemory(qfq);
            return set;
        }

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // get rid of managed resources
                CleanUp();
            } else {
                // get rid of unmanaged resources
                // If disposing is false, 
                // only the following code is executed.
                CleanUp();
            }
        }

        /// <summary>
        /// This method clean our datamember
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
