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
            return DoConvert(dataWnd.RenderManager, dwgFileName, options ?? new PresentAsDwgOptions());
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
            return DoConvert(renderManager, dwgFilename, options);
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

        private bool DoConvert(RenderManager renderManager, string dwgFileName, PresentAsDwgOptions options)
        {
            m_options = options;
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
                IntPtr layer = CreateLayer(handler.Key.DrawingRuleNode != null ? handler.Key.DrawingRuleNode.Text : handler.Key.Name);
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
