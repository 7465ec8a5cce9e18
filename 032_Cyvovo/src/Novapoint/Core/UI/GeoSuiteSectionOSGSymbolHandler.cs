/*
 * Sets up section rendering of GeoSuite borehole symbol data in OpenSceneGraph section views, with
 * the same call order as the lime-cement handler. BeginRendering builds the render helper for an
 * OSG section target, BeginRenderObject resets the per-object geometry map, sectionIndex selects
 * the section, and EndRendering clears the held pointers and closes the helper. Its drawing
 * attributes are borehole attributes. CreateStateSet turns their colour and point size into an OSG
 * state set through a material generator chosen by the helper.
 */
namespace Cyvovo.Novapoint.Core.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Novapoint.Core.UI.OSG;
    using Quadri.Math;
    using log4net;

    public partial class GeoSuiteSectionOSGSymbolHandler : SectionPointRenderHandlerBase, IDrawSectionPrimitive, IOsgRenderHandler
    {

        #region OSG render handler members

        private OsgRenderTargetBase m_OsgRenderTarget;
        private LayerNodeWrapper m_SectionNode;
        private uint m_TargetSection;

        private readonly GeometryRefPtr m_Geometry = new GeometryRefPtr();
        private readonly VertexArrayRefPtr m_Vertices = new VertexArrayRefPtr();
        private readonly IndexArrayRefPtr m_Indices = new IndexArrayRefPtr();

        private osg.PrimitiveSet.Mode m_PrimitiveMode;
        private OsgStateSetWrapper m_Material;

        private OSGRenderHandlerHelper m_renderHelper;

        #endregion // OSG render handler members
        unsafe private LineString2D* m_sectionBaseline = null;
        private Dictionary<UInt64, Texture2DRefPtr> m_featureTextureMap = null;
        private Dictionary<Int32, List<GeometryRefPtr>> m_GeometriesInSection;
        private ILog m_Log;
        /// <summary>
        /// Borehole attributes rather than a symbol-specific type; the DrawingAttributes property
        /// keeps only this type.
        /// </summary>
        private GeoSuiteBoreholeDrawingAttributes m_DrawingAttributes;
        private ISectionRenderTarget m_SectionRenderTarget;


#region DrawingAttributes

        public override string Description
        {
            get
            {
                return "GeoSuite Section OSG Symbol Render Handler";
            }
        }

        public override bool Enabled
        {
            set
            {
                // Local copy so the check and the call see the same helper; without a helper only
                // the base flag changes.
                OSGRenderHandlerHelper helper = m_renderHelper;
                if (null != helper)
                {
                    helper.Enabled = value;
                }

                base.Enabled = value;
            }
        }


        public override void BeginRendering(IRenderTarget renderTarget)
        {
            base.BeginRendering(renderTarget);
            m_SectionRenderTarget = renderTarget as ISectionRenderTarget;
            // Both fields stay null for a target that is not an OSG section target, and then no
            // helper is made for this pass.
            m_OsgRenderTarget = m_SectionRenderTarget as OsgRenderTargetBase;
            if (null != m_OsgRenderTarget)
            {
                m_renderHelper = new OSGRenderHandlerHelper(m_OsgRenderTarget, this);
                m_renderHelper.BeginRendering();
            }
        }


        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            m_renderHelper.BeginRenderObject(objectItem, args);

            // A fresh map per object keeps the geometries of one object out of the next.
            m_GeometriesInSection = new Dictionary<Int32, List<GeometryRefPtr>>();
            return true;
        }


        public override bool sectionIndex(UInt32 sectionIndex)
        {
            m_TargetSection = sectionIndex;
            // Keeps the target's current section in step with this handler.
            m_SectionRenderTarget.CurrentSectionIndex = (int)sectionIndex;
            return true;
        }

        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {

        }

        public override unsafe void EndRendering()
        {
            // Clears pointers through op_Assign(null) but keeps the holder objects for reuse;
            // Dispose frees them.
            m_OsgRenderTarget = null;
            m_Geometry.op_Assign(null);
            m_Vertices.op_Assign(null);
            m_Indices.op_Assign(null);
            m_renderHelper.EndRendering();
        }

        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                // Default attributes are created on first read, and again after the setter was
                // given null or a non-borehole attributes object.
                if (null == m_DrawingAttributes)
                {
                    m_DrawingAttributes = new GeoSuiteBoreholeDrawingAttributes();
                }
                m_DrawAttrs = m_DrawingAttributes;
                return m_DrawingAttributes;
            }
            set
            {
                // The as cast turns any other attributes type into null.
                GeoSuiteBoreholeDrawingAttributes attrs = value as GeoSuiteBoreholeDrawingAttributes;
                m_DrawingAttributes = attrs;
                m_DrawAttrs = attrs;
            }
        }

        public override string Name
        {
            get
            {
                return "BoreholeSymbol";
            }
        }

        private OsgStateSetWrapper CreateStateSet(GeoSuiteBoreholeDrawingAttributes pointAttributes)
        {
            // The generator comes from the registry by the helper's MaterialGeneratorId, so
            // BeginRendering must already have built the helper.
            OSGMaterialGenerator materialGenerator = OSGMaterialGeneratorRegistry.Instance.CreateOSGMaterialGenerator(m_renderHelper.MaterialGeneratorId);
            Color color = pointAttributes.Color;
            materialGenerator.ApplyColor(color, false);
            double pointSize;
            // Point sizes below 1.0 are raised to 1.0: 0.5 gives 1.0, while 3.0 stays 3.0.
            if (1.0 > pointAttributes.PointSize)
            {
                pointSize = 1.0;
            }
            else
            {
                pointSize = pointAttributes.PointSize;
            }
            materialGenerator.ApplyPointSize(pointSize);
            return materialGenerator.GenerateMaterial();
        }
        #endregion // DrawingAttributes

        /// <summary>
        /// Disposes base, indices, vertices and geometry in that order, each in the finally of the
        /// one before so one failure does not skip the rest; the finalizer path only informs the
        /// base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        m_Indices.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_Vertices.Dispose();
                        }
                        finally
                        {
                            m_Geometry.Dispose();
                        }
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
