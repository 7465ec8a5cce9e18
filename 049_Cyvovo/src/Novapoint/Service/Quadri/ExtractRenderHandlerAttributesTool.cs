/*
 * A process-wide single instance that maps drawing rule files to DrawingRuleItemCache objects and
 * converts render handlers into name/value lists. Caches are keyed by the rule file's full path
 * and created on first use, either by the CreateCache overloads or by GetRenderAttribute; later
 * calls with the same path return the existing cache unchanged. When a cache needs attributes, it
 * calls back into Convert on this instance. Convert writes four common entries, then either hands
 * off to a registered converter for the handler type or reads the DrawingAttributes properties by
 * reflection, with ToString turning each value into text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.QuadriModelObject;
using Cyvovo.Novapoint.Toolkits;
using System.Text;

namespace Cyvovo.Novapoint.Service.Quadri {
    public class ExtractRenderHandlerAttributesTool : IRenderToNameValueListManager, IDisposable {
        /// <summary>
        /// The shared instance. The constructor is protected, so other code reaches the caches
        /// through this field or a subclass.
        /// </summary>
        public static ExtractRenderHandlerAttributesTool Instance = new ExtractRenderHandlerAttributesTool();

        /// <summary>
        /// Maps a rule file's full path to its DrawingRuleItemCache.
        /// </summary>
        protected Hashtable m_caches;
        /// <summary>
        /// Maps a render type string to its converter. Convert finds a converter only when its
        /// RenderClassId equals the type string Convert builds for the handler.
        /// </summary>
        protected Hashtable m_renderConverter;

        protected ExtractRenderHandlerAttributesTool() {
            m_caches = new Hashtable();
            m_renderConverter = new Hashtable();

            IRenderToNameValueListConverter tmpConverter;
            tmpConverter = new DefaultOsgSurfaceToNameValueConverter();
            // A later converter with the same RenderClassId replaces an earlier one.
            m_renderConverter[tmpConverter.RenderClassId] = tmpConverter;

            tmpConverter = new DefaultOsgLineToNameValueConverter();
            m_renderConverter[tmpConverter.RenderClassId] = tmpConverter;

            tmpConverter = new DefaultOSGSymbolToNameValueConverter();
            m_renderConverter[tmpConverter.RenderClassId] = tmpConverter;
        }

        /// <summary>
        /// Dispose the class datamember
        /// </summary>
        /// 
        private void CleanUp() {
            IDisposable disposable;
            disposable = m_caches as IDisposable;
            disposable?.Dispose();
            disposable = m_renderConverter as IDisposable;
            disposable?.Dispose();
        }

        /// <summary>
        /// When a cache already exists for the file, model, query and edsTask are ignored.
        /// Otherwise the cache is filled from the query results, and ortophoto entries are added
        /// when task edsTask has the Ortophoto tag and has run at least once.
        /// </summary>
        public DrawingRuleItemCache CreateCache(Cyvovo.Core.Configuration.DrawingRuleItem drawingRuleItem,
            QuadriModel model, QuadriSelection query, int edsTask) {
            DrawingRuleItemCache cache;
            string fileName = drawingRuleItem.FileName.FullName;
            if (!m_caches.ContainsKey(fileName)) {
                cache = new DrawingRuleItemCache(drawingRuleItem);
                m_caches[fileName] = cache;

                IObjectSet set = model.RunQueryInMemory(query);
                // BuildCache is skipped for an empty result, leaving GetRenderAttributes to look
                // features up one at a time on demand.
                if (set.Count > 0) {
                    cache.BuildCache(set);
                }
                if(set is IDisposable dis) {
                    dis.Dispose();
                }

                var task = model.TaskRoot.TaskIndex.FindTaskDefinition(edsTask);
                if (null != task && null!=task.LastExecution 
                    && ("Ortophoto" == task.TaskTypeTag )) {
                    // The serializer is created from the tag name, not from the task definition
                    // found above.
                    GenericTaskSerializer orto = new GenericTaskSerializer("Ortophoto");
                    cache.ExtracRenderHandler(orto, model);
                }
            }
            else {
                cache = m_caches[fileName] as DrawingRuleItemCache;
            }
            return cache;
        }

        /// <summary>
        /// Same as the overload above but without the ortophoto step.
        /// </summary>
        public DrawingRuleItemCache CreateCache(Cyvovo.Core.Configuration.DrawingRuleItem drawingRuleItem,
            QuadriModel model, QuadriSelection query) {
            DrawingRuleItemCache cache;
            string fileName = drawingRuleItem.FileName.FullName;
            if (!m_caches.ContainsKey(fileName)) {
                cache = new DrawingRuleItemCache(drawingRuleItem);
                m_caches[fileName] = cache;

                IObjectSet set = model.RunQueryInMemory(query);
                if (set.Count > 0) {
                    cache.BuildCache(set);
                }
            }
            else {
                cache = m_caches[fileName] as DrawingRuleItemCache;
            }
            return cache;
        }

        /// <summary>
        /// Builds from a set the caller supplies, calling BuildCache even when the set is empty;
        /// the set is not disposed here.
        /// </summary>
        public DrawingRuleItemCache CreateCache(Cyvovo.Core.Configuration.DrawingRuleItem drawingRuleItem,
            IObjectSet objSet) {
            DrawingRuleItemCache cache;
            string fileName = drawingRuleItem.FileName.FullName;
            if (!m_caches.ContainsKey(fileName)) {
                cache = new DrawingRuleItemCache(drawingRuleItem);
                m_caches[fileName] = cache;
                cache.BuildCache(objSet);
            }
            else {
                cache = m_caches[fileName] as DrawingRuleItemCache;
            }
            return cache;

        }


        /// <summary>
        /// Get the Render Handler Attribute for the given feature
        /// </summary>
        /// <param name="model"></param>
        /// <param name="featureTypeId">The feature type id</param>
        /// <param name="relativeName">The relative name of the drawing rule</param>
        /// <param name="ruleType">The drawing rule type</param>
        /// <returns></returns>
        public List<List<KeyValuePair<string, string>>> GetRenderAttribute(
            QuadriModel model,
            int featureTypeId,
            String relativeName,
            Cyvovo.Novapoint.Core.DrawingRuleType ruleType) {
            // Resolves the rule item from the configuration by type and relative name, and returns
            // null when no item comes back.
            Cyvovo.Core.Configuration.DrawingRuleItem item =
                Cyvovo.Novapoint.Core.NovapointConfiguration.FindOrFirstDrawingRule(ruleType, relativeName);
            if (null != item) {
                return GetRenderAttribute(model, featureTypeId, item);
            }
            return null;
        }

        /// <summary>
        /// Get the Render Handler Attribute for the given feature
        /// </summary>
        /// <param name="model"></param>
        /// <param name="featureTypeId">The feature type id</param>
        /// <param name="drawingRuleItem">The drawing rule Item</param>
        /// <returns></returns>
        public List<List<KeyValuePair<string, string>>> GetRenderAttribute(
            QuadriModel model,
            int featureTypeId,
            Cyvovo.Core.Configuration.DrawingRuleItem drawingRuleItem) {
            // Unlike CreateCache, a new cache here is not built up front; GetRenderAttributes
            // fills it one feature at a time.
            DrawingRuleItemCache itemCache;
            string fileName = drawingRuleItem.FileName.FullName;
            if (!m_caches.ContainsKey(fileName)) {
                itemCache = new DrawingRuleItemCache(drawingRuleItem);
                m_caches[fileName] = itemCache;
            }
            else {
                itemCache = m_caches[fileName] as DrawingRuleItemCache;
            }
            // Passes this tool as the converter, so each handler goes through Convert below.
            return itemCache.GetRenderAttributes(model, featureTypeId, this);
        }

        /// <summary>
        /// Convert the rendera handle to name value list
        /// </summary>
        /// <param name="render"></param>
        /// <returns></returns>
        virtual public List<KeyValuePair<string, string>> Convert(IRenderHandler render) {
            var attributes = new List<KeyValuePair<string, string>>();
            string renderType;
            // A proxy reports its own type string. Other handlers use the type's full name and
            // assembly name; for example, class Foo.Bar in assembly Baz gives "Foo.Bar, Baz".
            RenderHandlerProxy proxy = render as RenderHandlerProxy;
            if(null == proxy) {
                Type type = render.GetType();
                renderType = string.Format("{0}, {1}", type.FullName, type.Assembly.GetName().Name);
            }
            else {
                renderType = proxy.Type;
            }

            var kv = new KeyValuePair<string, string>("RenderType", renderType);
            attributes.Add(kv);
            kv = new KeyValuePair<string, string>("RenderOrder", render.DrawOrder.ToString());
            attributes.Add(kv);
            kv = new KeyValuePair<string, string>("RenderName", render.Name);
            attributes.Add(kv);
            kv = new KeyValuePair<string, string>("RenderDesc", render.Description);
            attributes.Add(kv);

            // A registered converter adds its own entries to the same list. Otherwise every public
            // property of DrawingAttributes is listed.
            if (m_renderConverter.ContainsKey(renderType)) {
                (m_renderConverter[renderType] as IRenderToNameValueListConverter).Convert(render, attributes, this);
            }
            else {
                DrawingAttributes attr = render.DrawingAttributes;
                var propInfos = attr.GetType().GetProperties();
                for (int i = 0; i < propInfos.Length; ++i) {
                    var propInfo = propInfos[i];
                    string name = propInfo.Name;
                    if (null == propInfo.Name) continue;
                    try {

                        // Null property values are skipped. A getter that throws records its name
                        // with "UnknowValue", so one failing property does not stop the rest.
                        object obj = propInfo.GetValue(attr, null);
                        if (null != obj) {
                            kv = new KeyValuePair<string, string>(name, ToString(obj));
                            attributes.Add(kv);
                        }
                    }
                    catch (Exception) {
                        kv = new KeyValuePair<string, string>(name, "UnknowValue");
                        attributes.Add(kv);
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// Converts a property value to text: null gives an empty string, SpatialAttributesToUse is
        /// written as XML, and other values go through their TypeConverter.
        /// </summary>
        virtual public string ToString(object val) {
            if (null != val) {
                var spaceUsed = val as SpatialAttributesToUse;
                if(null != spaceUsed) {
                    var sb = new StringBuilder();
                    XmlWriter writer = XmlWriter.Create(sb);
                    spaceUsed.WriteToXML(writer);
                    // Closing flushes the writer, so the StringBuilder holds the complete XML
                    // before it is read.
                    writer.Close();
                    return sb.ToString();
                }
                // TypeDescriptor.GetConverter falls back to the base TypeConverter when the type
                // has no specific one, and its ConvertToString uses the object's ToString.
                TypeConverter converter = TypeDescriptor.GetConverter(val.GetType());
                if (null != converter) {
                    return converter.ConvertToString(val);
                }
                else {
                    return val.ToString();
                }
            }
            return string.Empty;
        }

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // get rid of managed resources
                CleanUp();
            }
            else {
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
