using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The first filter of a render handler that draws features: each draw visitor registered walks the
    /// feature's geometry in the engine and hands it down the chain as drawing primitives, in the order the
    /// visitors were registered, each between its BeginDrawVisitor and EndDrawVisitor.
    /// </summary>
    public class QuadriToDrawPrimitiveFilter : RenderFilter
    {
        private readonly List<KeyValuePair<string, QuadriDrawNVDBVisitorBase>> m_Visitors = new List<KeyValuePair<string, QuadriDrawNVDBVisitorBase>>();

        /// <param name="renderHandler">The handler at the end of the chain.</param>
        public QuadriToDrawPrimitiveFilter(RenderHandlerBase renderHandler)
        {
            Next = renderHandler;
        }

        /// <summary>
        /// Whether the textures built into the features are drawn on them.
        /// </summary>
        public bool UseBuiltinTextures { get; set; }

        /// <summary>
        /// Adds a draw visitor, known down the chain by <paramref name="visitorId"/>.
        /// </summary>
        public void registerDrawVisitor(string visitorId, QuadriDrawNVDBVisitorBase visitor)
        {
            m_Visitors.Add(new KeyValuePair<string, QuadriDrawNVDBVisitorBase>(visitorId, visitor));
        }

        /// <summary>
        /// Draws a feature; other objects are not drawn here.
        /// </summary>
        public override unsafe void Process(IObjectItem objectItem, RenderArgs args)
        {
            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            if (null == feature)
                return;
            // A feature the visitors draw nothing of (a point for a line handler) is not offered: the handler is
            // made for another kind of geometry.
            if (m_Visitors.Count > 0 && !DrawsAnything(feature))
                return;
            // Each handler draws only the traversal types it is made for: the feature is offered under
            // each in turn and drawn under the first the chain takes.
            TraversalType traversalType = TraversalType.FEATURE_TRAVERSAL;
            while (!BeginRenderObject(objectItem, args, traversalType))
            {
                if (traversalType == TraversalType.flatTriangleSet)
                    return;
                traversalType++;
            }
            try
            {
                nvdb.FeatureSet* featureSet = (nvdb.FeatureSet*)feature.GetFeatureSetPtr();
                foreach (KeyValuePair<string, QuadriDrawNVDBVisitorBase> entry in m_Visitors)
                {
                    if (!BeginDrawVisitor(entry.Key))
                        continue;
                    QuadriDrawNVDBVisitorBase visitor = entry.Value;
                    nvdb.util.DrawNVDBVisitorBase.Visit(visitor.GetNativeDrawNVDBVisitor(), featureSet, feature.FeatureId,
                        (spatialType, parts) => visitor.DrawGeometry((QuadriSpatialType)(1 << spatialType), parts, this));
                    EndDrawVisitor(entry.Key);
                }
            }
            finally
            {
                EndRenderObject(objectItem, traversalType);
            }
        }

        /// <summary>
        /// Whether any visitor draws a part of the feature's geometry.
        /// </summary>
        private unsafe bool DrawsAnything(QuadriFeatureItem feature)
        {
            var probe = new DrawnProbe();
            nvdb.FeatureSet* featureSet = (nvdb.FeatureSet*)feature.GetFeatureSetPtr();
            foreach (KeyValuePair<string, QuadriDrawNVDBVisitorBase> entry in m_Visitors)
            {
                QuadriDrawNVDBVisitorBase visitor = entry.Value;
                nvdb.util.DrawNVDBVisitorBase.Visit(visitor.GetNativeDrawNVDBVisitor(), featureSet, feature.FeatureId,
                    (spatialType, parts) => visitor.DrawGeometry((QuadriSpatialType)(1 << spatialType), parts, probe));
            }
            return probe.Drawn;
        }

        /// <summary>
        /// Takes the primitives of a visit only to tell whether one is drawn.
        /// </summary>
        private sealed class DrawnProbe : RenderFilter
        {
            public bool Drawn { get; private set; }

            public override void Process(IObjectItem objectItem, RenderArgs args)
            {
            }

            public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
            {
                Drawn = true;
            }
        }
    }
}
