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
    }
}
