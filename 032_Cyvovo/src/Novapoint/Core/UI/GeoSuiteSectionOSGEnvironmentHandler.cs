/*
 * Draws objects in a section view on an OSG render target by handing the per-pass and per-object
 * work to an OSGRenderHandlerHelper. BeginRendering must come first. It casts the incoming target,
 * keeps it in two fields, and builds the helper. BeginRenderObject, sectionIndex and EndRendering
 * then use those fields without null checks, so they need a prior BeginRendering whose target was
 * a section target of the OSG kind. The geometry, vertex and index reference wrappers live as long
 * as the handler. EndRendering clears the native pointers they hold, and Dispose releases the
 * wrappers themselves.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

using log4net;

using osg;

using Cyvovo.Core;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

using Quadri.Math;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeoSuiteSectionOSGEnvironmentHandler : SectionPointRenderHandlerBase, IDrawSectionPrimitive, Cyvovo.Novapoint.Core.UI.OSG.IOsgRenderHandler
    {
        private log4net.ILog m_Log;

        private GeoSuiteEnvironmentDrawingAttributes m_DrawingAttributes = null;
        private ISectionRenderTarget m_SectionRenderTarget;
        private Cyvovo.Novapoint.Core.UI.OSG.OsgRenderTargetBase m_OsgRenderTarget;
        private Cyvovo.Novapoint.Core.UI.OSG.LayerNodeWrapper m_SectionNode;
        private uint m_TargetSection;
        private readonly OSG.GeometryRefPtr m_Geometry;
        private readonly OSG.VertexArrayRefPtr m_Vertices;
        private readonly OSG.IndexArrayRefPtr m_Indices;
        private osg.PrimitiveSet.Mode m_PrimitiveMode;
        private Cyvovo.Novapoint.Core.UI.OSG.OsgStateSetWrapper m_Material;
        private Cyvovo.Novapoint.Core.UI.OSG.OSGRenderHandlerHelper m_renderHelper;
        private unsafe LineString2D* m_sectionBaseline;
        private Dictionary<ulong, OSG.Texture2DRefPtr> m_featureTextureMap;
        private Dictionary<int, List<OSG.GeometryRefPtr>> m_GeometriesInSection;
        private double dEPSILON;

        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
        }

        public override string Description
        {
            get { return "GeoSuite Section OSG Environment Render Handler"; }
        }
        /// <summary>
        /// The value reaches the helper before the base class, and only when a helper exists. A
        /// toggle made before the first BeginRendering therefore changes only the base state.
        /// </summary>
        public override bool Enabled
        {
            set
            {
                var helper = m_renderHelper;
                if (null != helper) helper.Enabled = value;
                base.Enabled = value;
            }
        }
        public override void BeginRendering(Cyvovo.Core.UI.ObjectRenderSystem.IRenderTarget renderTarget)
        {
            base.BeginRendering(renderTarget);

            // Both casts use "as". A target that is not an ISectionRenderTarget leaves both fields
            // null, and one that is not an OsgRenderTargetBase leaves m_OsgRenderTarget null. In
            // either case no new helper is made, and m_renderHelper keeps whatever helper an
            // earlier pass stored.
            m_SectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_OsgRenderTarget = m_SectionRenderTarget as Cyvovo.Novapoint.Core.UI.OSG.OsgRenderTargetBase;
            if (null != m_OsgRenderTarget)
            {
                Cyvovo.Novapoint.Core.UI.OSG.OSGRenderHandlerHelper helper = new OSG.OSGRenderHandlerHelper(m_OsgRenderTarget, this);
                m_renderHelper = helper;
                helper.BeginRendering();
            }
        }
        public override bool BeginRenderObject(Cyvovo.Core.Model.IObjectItem objectItem, Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args, TraversalType traversalType)
        {
            m_renderHelper.BeginRenderObject(objectItem, args);
            // A new map is made for each object, so geometries gathered for one object never carry
            // over into the next.
            m_GeometriesInSection = new Dictionary<int, List<OSG.GeometryRefPtr>>();
            return true;
        }

        public override bool sectionIndex(uint sectionIndex)
        {
            m_TargetSection = sectionIndex;
            // The uint index is pushed into the shared section target as an int. Indices above
            // int.MaxValue wrap to negative values. This throws if BeginRendering did not receive
            // an ISectionRenderTarget.
            m_SectionRenderTarget.CurrentSectionIndex = (int)sectionIndex;
            return true;
        }

        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
        }

        public override unsafe void EndRendering()
        {
            // Each of the three ref-pointer wrappers is set to a null native pointer, while the
            // wrapper objects stay alive. They are only disposed in Dispose, so the handler can
            // start another BeginRendering pass afterwards.
            m_OsgRenderTarget = null;
            m_Geometry.op_Assign(0L);
            m_Vertices.op_Assign(0L);
            m_Indices.op_Assign(0L);

            m_renderHelper.EndRendering();

        }


        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                // The default attributes are created lazily on first read. Each get also copies
                // the instance into the base field m_DrawAttrs, so base-class code sees the same
                // object the handler returns.
                if (null == m_DrawingAttributes)
                {
                    m_DrawingAttributes = new GeoSuiteEnvironmentDrawingAttributes();
                }
                m_DrawAttrs = m_DrawingAttributes;
                return m_DrawingAttributes;
            }
            set
            {
                // A value that is not a GeoSuiteEnvironmentDrawingAttributes becomes null in both
                // fields. The next get then replaces it with a fresh default instance.
                m_DrawAttrs = m_DrawingAttributes = value as GeoSuiteEnvironmentDrawingAttributes;
            }
        }

        public override string Name
        {
            get { return "Environment"; }
        }

        /// <summary>
        /// On .NET Framework this attribute lets corrupted-state exceptions raised by the native
        /// releases below reach this method's handlers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The nested try/finally chain runs every step even if an earlier one throws. The
                // steps go in this order: managed release, base dispose, then the index, vertex
                // and geometry wrappers.
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        try
                        {
                            ((IDisposable)m_Indices).Dispose();
                        }
                        finally
                        {
                            try
                            {
                                ((IDisposable)m_Vertices).Dispose();
                            }
                            finally
                            {
                                ((IDisposable)m_Geometry).Dispose();
                            }
                        }
                    }
                }
                return;
            }
            // On the finalizer path (disposing is false), only unmanaged release and the base run.
            // The ref-pointer wrappers are managed objects, so they are left to their own
            // finalization.
            try
            {
                ReleaseUnmanaged();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
