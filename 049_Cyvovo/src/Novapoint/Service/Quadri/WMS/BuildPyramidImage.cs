using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI.OSG;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri.WMS
{
    /// <summary>
    /// Builds the map image of a plan presentation (the answer to a WMS GetMap request): the objects of the
    /// draw list go through the graphical window's drawing rule into a plan render target that draws on the
    /// image, as the plan view renders its data. The plan renderer is the OSG stand-in, which draws nothing,
    /// so the image comes back with the size asked for and nothing drawn on it.
    /// </summary>
    public class BuildPyramidImage
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(BuildPyramidImage));

        private readonly List<SourceDisplayDataPair> m_drawList;
        private readonly string m_drawingRuleFile;

        /// <param name="drawList">The data drawn.</param>
        /// <param name="drawingRuleFile">The drawing rule file of the graphical window the data is drawn with.</param>
        public BuildPyramidImage(List<SourceDisplayDataPair> drawList, string drawingRuleFile)
        {
            m_drawList = drawList;
            m_drawingRuleFile = drawingRuleFile;
        }

        /// <summary>
        /// Draws the data within <paramref name="mapArea"/> on an image of <paramref name="width"/> by
        /// <paramref name="height"/> pixels.
        /// </summary>
        public Bitmap CreateMap(int width, int height, BoundingBox3D mapArea)
        {
            var image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            using (var renderManager = new RenderManager())
            {
                var readArgs = new DrawingRuleTreeReadArgs { FactoryRegistry = renderManager.RenderFactoryRegistry };
                renderManager.DrawingRuleTree.ReadFromXML(m_drawingRuleFile, readArgs);

                renderManager.PrepareRendering(true);
                List<IObjectSet> objectSets = m_drawList.Select(ObjectSetOf).Where(set => set != null).ToList();
                for (int i = 0; i < objectSets.Count; i++)
                {
                    renderManager.BuildDrawing(objectSets[i], i == objectSets.Count - 1);
                }

                var target = new Osg2DRenderTarget
                {
                    DrawingArea = new DrawingArea(width, height, DrawingAreaType.Bitmap, graphics),
                    EnableHUD = false
                };
                renderManager.Render(target);
                m_log.DebugFormat("Map of {0} object sets drawn with {1} for {2} - {3}", objectSets.Count, m_drawingRuleFile, mapArea.MinPoint, mapArea.MaxPoint);
            }
            return image;
        }

        /// <summary>The object set drawn for the data pair: the objects it was handed (its display set, else its source's), its query run when it holds none.</summary>
        private static IObjectSet ObjectSetOf(SourceDisplayDataPair pair)
        {
            QueryObjectSetPair data = pair.Display ?? pair.Source;
            if (data.ObjectSet == null)
            {
                data.EnsureData();
            }
            return data.ObjectSet;
        }
    }
}
