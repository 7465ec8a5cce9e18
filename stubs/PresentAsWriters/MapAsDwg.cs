// Stand-in for the native DWG writer (MapAsDwg, C++/CLI over the Teigha DWG database, which cannot be built here).
// It keeps the members our C# callers use. No DWG is written: the drawing is written as plain text (a
// "dwg-text 1" header, then one line a layer and one a drawn entity) so that a result can be read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Writes what the render manager of a window or of a drawing rule draws, handler by handler, through the
    /// presenter registered for the handler's type (<see cref="IPresentRenderHandlerAsDwg.RenderHandlerClassId"/>).
    /// </summary>
    public class MapAsDwg : IDisposable
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(MapAsDwg));

        /// <summary>
        /// The presenters by the render handler type they present.
        /// </summary>
        protected Hashtable m_presenters = new Hashtable();

        private readonly List<string> m_layers = new List<string>();
        private readonly List<string> m_entities = new List<string>();
        private PresentAsDwgOptions m_options;

        public MapAsDwg()
        {
            foreach (IPresentRenderHandlerAsDwg presenter in new IPresentRenderHandlerAsDwg[]
            {
                new DefaultOSGLinePresenter(), new DefaultOSGPointPresenter(), new DefaultOSGSurfacePresenter(),
                new DefaultOSGTextPresenter(), new DefaultOSGTextSymbolPresenter(), new DefaultOSGSolidPresenter(),
                new LineStyleOSGPresenter(), new TinOSGPresenter(), new VectorSymbolOSGPresenter(),
                new ContourLinesOSGHandlerPresenter(), new ColorStripeOSGPresenter(),
                new GeoSuiteBoreholeSymbolPresenter()
            })
            {
                m_presenters[presenter.RenderHandlerClassId] = presenter;
                presenter.MapAsDWGObj = this;
            }
        }

        /// <summary>
        /// Writes the drawing of the given window (its render manager and drawing rule).
        /// </summary>
        public bool DoConvert(GraphicalWindow dataWnd, string dwgFileName, PresentAsDwgOptions options)
        {
            return DoConvert(dataWnd.RenderManager, dataWnd.CurrentDrawingRule?.FileName.FullName, dwgFileName, options ?? new PresentAsDwgOptions());
        }

        /// <summary>
        /// Writes the features and net elements as the drawing rule file draws them.
        /// </summary>
        public bool DoConvert(string drawingRuleFile, QuadriFeatureSet dataSet, QuadriNetElementSet netSet, string dwgFilename, PresentAsDwgOptions options)
        {
            var renderManager = new RenderManager();
            try
            {
                renderManager.DrawingRuleTree.ReadFromXML(drawingRuleFile, CreateRuleTreeReader(renderManager));
            }
            catch (Exception e)
            {
                m_log.Error("Error loading drawing rule", e);
                return false;
            }
            if (dataSet != null)
                renderManager.BuildDrawing(dataSet, true);
            if (netSet != null)
                renderManager.BuildDrawing(netSet, true);
            return DoConvert(renderManager, drawingRuleFile, dwgFilename, options);
        }

        /// <summary>
        /// The reading arguments of a drawing rule whose handlers this writer presents.
        /// </summary>
        public RuleTreeReadArgsBase CreateRuleTreeReader(RenderManager renderManager)
        {
            RuleTreeReadArgsBase args = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.Render);
            var readArgs = args as DrawingRuleTreeReadArgs;
            if (null != readArgs)
                readArgs.FactoryRegistry = renderManager.RenderFactoryRegistry;
            return args;
        }

        private bool DoConvert(RenderManager renderManager, string drawingRuleFile, string dwgFileName, PresentAsDwgOptions options)
        {
            m_options = options;
            // The layer names of the name schema chosen, as the drawing rule's layer table names its handlers' layers.
            var names = new Dictionary<RenderHandlerProxy, string>();
            if (!string.IsNullOrWhiteSpace(options.NameSchema) && !string.IsNullOrEmpty(drawingRuleFile))
            {
                var layerTable = new PresentAsLayerTable();
                BuildDrawingRulePresentAsInfo(renderManager.DrawingRuleTree.Root, drawingRuleFile, options.PrefixOption, options.UseGeometryTypeAsSuffix,
                    ApplicationBase.DataManager.ActiveModel as QuadriModel, layerTable);
                foreach (PresentAsLayer layer in layerTable.Layers.Where(l => l.RenderHandler != null && !string.IsNullOrEmpty(l.GetName(options.NameSchema))))
                    names[layer.RenderHandler] = layer.GetName(options.NameSchema);
            }
            m_layers.Clear();
            m_entities.Clear();
            foreach (KeyValuePair<RenderHandlerProxy, DrawingObjects> handler in renderManager.DrawingList)
            {
                var presenter = m_presenters[handler.Key.Type] as IPresentRenderHandlerAsDwg;
                if (!handler.Value.Visible || presenter == null)
                    continue;
                IObjectItem[] objects = handler.Value.ObjectsClone.Where(o => presenter.CanRender(o) && InsideBoundary(o, options)).ToArray();
                if (objects.Length == 0)
                    continue;
                string name;
                IntPtr layer = CreateLayer(names.TryGetValue(handler.Key, out name) ? name : handler.Key.DrawingRuleNode != null ? handler.Key.DrawingRuleNode.Text : handler.Key.Name);
                presenter.Renders(objects, null, handler.Key.DrawingAttributes, dwgFileName, IntPtr.Zero, layer, options);
            }
            var text = new StringBuilder("dwg-text 1\n");
            text.AppendFormat(CultureInfo.InvariantCulture, "UNITS {0} {1}\n", options.Unit, options.MeasurementName);
            foreach (string layer in m_layers)
                text.Append("LAYER ").Append(layer).Append('\n');
            foreach (string entity in m_entities)
                text.Append(entity).Append('\n');
            File.WriteAllText(dwgFileName, text.ToString(), Encoding.UTF8);
            return true;
        }

        /// <summary>
        /// Fills the layer table of the drawing rule: its layer name schemas and a layer for each of its render
        /// handlers (in the rule's order; none for a model group's own), named by default by the feature types of the
        /// rule nodes above it (as the prefix option asks), its rule node's text and, when asked, the handler's name,
        /// with the names each schema gives it and the id it keeps, as the rule's layer table file holds them (layers
        /// paired with the file's by their order). The file is written back, so a layer new to it keeps its new id.
        /// </summary>
        public bool BuildDrawingRulePresentAsInfo(IRuleNode drawingRule, string drawingRuleFile, PrefixOptionEnum prefixOpt, bool useRenderHandlerAsSuffix, QuadriModel model, PresentAsLayerTable layerTable)
        {
            string configFile = GetConfigFile(drawingRuleFile);
            var document = new XmlDocument();
            if (File.Exists(configFile))
            {
                try
                {
                    document.Load(configFile);
                }
                catch (Exception e)
                {
                    m_log.Error("Load layer table error", e);
                    document = new XmlDocument();
                }
            }
            XmlElement root = document.DocumentElement ?? (XmlElement)document.AppendChild(document.CreateElement("PresentAsDwg"));
            foreach (XmlElement schema in root.SelectNodes("NameSchemas/NameSchema"))
            {
                if (!string.IsNullOrEmpty(schema.InnerText))
                    layerTable.AddNameSchema(schema.InnerText);
            }
            XmlElement[] stored = root.SelectNodes("Layer").OfType<XmlElement>().ToArray();
            int next = 0;
            using (var config = new Configruation())
                AddLayers(drawingRule, string.Empty, prefixOpt, useRenderHandlerAsSuffix, model, config, layerTable, stored, ref next);
            return SaveDrawingRulePresentAsInfo(drawingRuleFile, layerTable);
        }

        /// <summary>
        /// Writes the layer table into the drawing rule's layer table file: its name schemas, then each layer with its
        /// id, default name and its name under each schema.
        /// </summary>
        public bool SaveDrawingRulePresentAsInfo(string drawingRuleFile, PresentAsLayerTable layerTable)
        {
            var document = new XmlDocument();
            XmlElement root = (XmlElement)document.AppendChild(document.CreateElement("PresentAsDwg"));
            XmlElement schemas = (XmlElement)root.AppendChild(document.CreateElement("NameSchemas"));
            foreach (string schema in layerTable.NameSchemas)
                schemas.AppendChild(document.CreateElement("NameSchema")).InnerText = schema;
            foreach (PresentAsLayer layer in layerTable.Layers)
            {
                XmlElement layerNode = (XmlElement)root.AppendChild(document.CreateElement("Layer"));
                layerNode.SetAttribute("id", layer.Id);
                layerNode.SetAttribute("defaultName", layer.DefaultName);
                foreach (KeyValuePair<string, string> name in layer.Schema2Name.Where(n => layerTable.NameSchemas.Contains(n.Key)))
                {
                    XmlElement nameNode = (XmlElement)layerNode.AppendChild(document.CreateElement("NameSchema"));
                    nameNode.SetAttribute("schemaName", name.Key);
                    nameNode.SetAttribute("layerName", name.Value);
                }
            }
            try
            {
                document.Save(GetConfigFile(drawingRuleFile));
                return true;
            }
            catch (Exception e)
            {
                m_log.Error("Save layer table error", e);
                return false;
            }
        }

        private static void AddLayers(IRuleNode node, string prefix, PrefixOptionEnum prefixOpt, bool useRenderHandlerAsSuffix, QuadriModel model, Configruation config, PresentAsLayerTable layerTable, XmlElement[] stored, ref int next)
        {
            ICondition condition = (node as ConditionRuleNode)?.Condition;
            var featureTypes = condition as Cyvovo.Beldalio.Core.QuadriFeatureTypeCondition;
            if (featureTypes != null && (prefixOpt & PrefixOptionEnum.OBJECT_TYPE_NAME) != 0 && model != null)
            {
                string names = string.Join("-", featureTypes.FeatureTypeIds.Where(id => model.Project.FeatureTypes.ContainsKey(id)).Select(id => model.Project.FeatureTypes[id].Name));
                prefix += names.Length > 0 ? names + "." : string.Empty;
            }
            var treeNode = node as DrawingRuleTreeNode;
            bool modelGroup = (condition as ModelTypeCondition)?.ModelType == typeof(QuadriModel);
            if (treeNode != null && !modelGroup)
            {
                foreach (RenderHandlerProxy handler in treeNode.RenderHandlers)
                {
                    Type type = handler.GetType();
                    if (config.IsIgnoreRenderHandler(type.FullName + ", " + type.Assembly.GetName().Name))
                        continue;
                    XmlElement layerNode = next < stored.Length ? stored[next] : null;
                    next++;
                    var layer = new PresentAsLayer(handler) { Id = layerNode?.GetAttribute("id") };
                    if (string.IsNullOrEmpty(layer.Id))
                        layer.Id = Guid.NewGuid().ToString();
                    layer.DefaultName = prefix + node.Text + (useRenderHandlerAsSuffix ? config.GetNameByClassId(handler.Type, null, model) : string.Empty);
                    if (layerNode != null)
                    {
                        foreach (XmlElement name in layerNode.SelectNodes("NameSchema"))
                        {
                            if (!string.IsNullOrWhiteSpace(name.GetAttribute("schemaName")))
                                layer.Schema2Name[name.GetAttribute("schemaName")] = name.GetAttribute("layerName");
                        }
                    }
                    layerTable.AddLayer(layer);
                }
            }
            foreach (IRuleNode child in node.Children)
                AddLayers(child, prefix, prefixOpt, useRenderHandlerAsSuffix, model, config, layerTable, stored, ref next);
        }

        /// <summary>
        /// The layer table file of the drawing rule, in the user's own present-as folder: the rule's file name, its
        /// "DrawingRuleTree.xml" or "DrawingRuleTheme.xml" ending made "LayerMapping.xml" or "LayerMappingTheme.xml".
        /// </summary>
        private static string GetConfigFile(string drawingRuleFile)
        {
            string filename = Path.GetFileName(drawingRuleFile);
            int index = filename.LastIndexOf("DrawingRuleTree.xml", StringComparison.OrdinalIgnoreCase);
            if (index > 0)
                filename = filename.Substring(0, index) + "LayerMapping.xml";
            else if ((index = filename.LastIndexOf("DrawingRuleTheme.xml", StringComparison.OrdinalIgnoreCase)) > 0)
                filename = filename.Substring(0, index) + "LayerMappingTheme.xml";
            string path = Path.Combine(FilePathHelper.PathPresentAsUserDefined(), "DWG");
            Directory.CreateDirectory(path);
            return Path.Combine(path, filename);
        }

        private static bool InsideBoundary(IObjectItem item, PresentAsDwgOptions options)
        {
            BoundingBox3D boundary = options.BoundaryExtent;
            BoundingBox3D box = item.BoundingBox;
            return boundary == null || box == null || !box.IsValid ||
                   (box.MinPoint.X <= boundary.MaxPoint.X && box.MaxPoint.X >= boundary.MinPoint.X &&
                    box.MinPoint.Y <= boundary.MaxPoint.Y && box.MaxPoint.Y >= boundary.MinPoint.Y);
        }

        private IntPtr CreateLayer(string name)
        {
            name = string.IsNullOrWhiteSpace(name) ? "0" : name.Trim();
            int index = m_layers.IndexOf(name);
            if (index < 0)
            {
                m_layers.Add(name);
                index = m_layers.Count - 1;
            }
            return new IntPtr(index);
        }

        /// <summary>
        /// Adds an entity (POINT, POLYLINE, TEXT, ...) of the object on the layer: its points, flattened when the
        /// drawing is not 3D, and, for a text, the text after them.
        /// </summary>
        public void AddEntity(IntPtr layer, string kind, IObjectItem item, IList<Point3D> points, string text = null)
        {
            var line = new StringBuilder(kind);
            line.Append(' ').Append(m_layers[layer.ToInt32()].Replace(' ', '_'));
            line.Append(' ').Append((item != null ? item.ToString() : string.Empty).Replace(' ', '_'));
            line.Append(' ').Append(points.Count.ToString(CultureInfo.InvariantCulture));
            foreach (Point3D point in points)
                line.AppendFormat(CultureInfo.InvariantCulture, " {0:0.###},{1:0.###},{2:0.###}", point.X, point.Y, m_options.DrawIn3D ? point.Z : 0.0);
            if (text != null)
                line.Append(' ').Append(text);
            m_entities.Add(line.ToString());
        }

        public void Dispose()
        {
            foreach (IDisposable presenter in m_presenters.Values.OfType<IDisposable>())
                presenter.Dispose();
        }
    }
}
