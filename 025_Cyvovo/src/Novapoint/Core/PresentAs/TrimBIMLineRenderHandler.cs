/*
 * Turns the line drawing of Symbol and Text traversals into TrimBIM line geometry. For each
 * accepted object, BeginRenderObject fixes an origin and a local placement, and vertex3D buffers
 * origin-relative points. endDrawPrimitive turns each buffer into Segment3 containers registered
 * as geometry definitions, and EndRenderObject instances all of them with one shared material. A
 * 2D vertex, or an undefined Z when such values are not exported, marks the object invalid so none
 * of its geometry is instanced. BeginRendering must run first, since it binds the render target
 * and the layer handle used by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Vector3 = Tekla.Common.Geometry.Vector3;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// A line render handler that can be used when rendering scenes via the TrimBIM render target
    /// </summary>
    public class TrimBIMLineRenderHandler : LineRenderHandlerBase
    {
        private TrimBIMRenderTarget m_TrimBIM;
        private LayerHandle m_LayerHandle;
        private Vector3 m_Origin;
        private DrawPrimitiveType m_PrimitiveType;
        private List<Vector3> m_Vertices;
        private SurfaceMaterialHandle m_MaterialHandle;
        private IObjectItem m_Item;
        private List<GeometryDefinitionHandle> m_GeometryDefHandles;
        /// <summary>
        /// Translation-only placement given to every instance of the current object; without a
        /// custom origin it moves origin-relative vertices to offsets from the object's global
        /// placement, and with one it is zero.
        /// </summary>
        private AffineTransform3 m_LocalPlacement;
        /// <summary>
        /// Set by 2D vertices or by undefined Z values that are not exported; once set, later
        /// vertices and primitives of the object are ignored and EndRenderObject creates no
        /// instances. Cleared at the start of each accepted object.
        /// </summary>
        private bool m_ObjectInvalid;

        /// <summary>
        /// Constructor taking no parameters
        /// </summary>
        public TrimBIMLineRenderHandler()
        {
            this.RejectGeometries = RejectGeometriesT.All;
        }

        /// <summary>
        /// Called by the object render system before the rendering begins. Default implementation does nothing.
        /// </summary>
        /// <param name="renderTarget">The current render target</param>
        public override void BeginRendering( IRenderTarget renderTarget )
        {
            base.BeginRendering( renderTarget );
            // The target must be a TrimBIMRenderTarget; for any other target the cast gives null
            // and the following call fails with a NullReferenceException.
            m_TrimBIM = renderTarget as TrimBIMRenderTarget;
            m_LayerHandle = m_TrimBIM.CreateLayerHandle( this );
            
            AppendFilter(m_TrimBIM.OcclusionRenderFilter);
        }

        public override LineStyleRenderPolicy LineStylePolicy
        {
            get { return LineStyleRenderPolicy.Viewer; }
        }

        /// <summary>
        /// Called by the object render system at the beginning of the traversal of an individual object. Every 
        /// derived class must override this method. If overriden then the overriden method is responsible for 
        /// setting the render state of the render target to the drawing attributes of this render handler.
        /// </summary>
        /// <param name="objectItem">The current object item that is currently being traversed</param>
        /// <param name="args">Render hints describing the current render process. Rarely used</param>
        /// <param name="traversalType">The current traversal type</param>
        /// <returns>True if this type of object should be rendered according to the render object hints
        /// encapsulated in the render hints structure, false otherwise</returns>
        public override bool BeginRenderObject( IObjectItem objectItem, RenderArgs args, TraversalType traversalType )
        {
            // Only Symbol and Text traversals are accepted; any other type returns before
            // per-object state is touched, so the fields keep the previous object's values.
            if ( traversalType != TraversalType.Symbol && traversalType != TraversalType.Text )
            {
                return false;
            }

            base.BeginRenderObject( objectItem, args, traversalType );

            Point3D center = objectItem.BoundingBox.Center;
            // Without a custom origin, the origin is the bounding-box centre in X and Y, with Z
            // fixed at 0; with one, all three coordinates come from the custom origin.
            m_Origin.X = ( m_TrimBIM.UseCustomOrigin ? m_TrimBIM.CustomOrigin.X : center.X );
            m_Origin.Y = ( m_TrimBIM.UseCustomOrigin ? m_TrimBIM.CustomOrigin.Y : center.Y );
            m_Origin.Z = ( m_TrimBIM.UseCustomOrigin ? m_TrimBIM.CustomOrigin.Z : 0 );

            m_GeometryDefHandles = new List<GeometryDefinitionHandle>();
            // Example without a custom origin: a centre of (100, 200) gives origin (100, 200, 0).
            // With a global placement of (90, 190, 0) the translation is (10, 10, 0), so a vertex
            // at (105, 200, 3) is stored as (5, 0, 3) and placed at (15, 10, 3).
            m_LocalPlacement = new AffineTransform3( UnitVector3.UnitX, UnitVector3.UnitY, UnitVector3.UnitZ, ( m_TrimBIM.UseCustomOrigin ? Vector3.Zero : m_Origin - m_TrimBIM.ComputeGlobalPlacement( objectItem ) ) );

            m_Item = objectItem;
            this.reset();
            m_ObjectInvalid = false;
            return true;
        }

        /// <summary>
        /// Resets all state
        /// </summary>
        private void reset()
        {
            m_Vertices = new List<Vector3>();
        }

        /// <summary>
        /// This will be called when we start to render a primitive during the rendering. 
        /// </summary>
        /// <param name="primitiveType">The type of primitive that is going to be rendered.</param>
        public override void beginDrawPrimitive( DrawPrimitiveType primitiveType )
        {
            if ( m_ObjectInvalid )
            {
                return;
            }

            // Stored so vertex3D and endDrawPrimitive know how to treat the buffer; for types
            // other than the four below the current buffer is kept, and vertex3D ignores their
            // vertices.
            m_PrimitiveType = primitiveType;
            switch ( primitiveType )
            {
                case DrawPrimitiveType.PointList:
                case DrawPrimitiveType.LineList:
                case DrawPrimitiveType.LineStrip:
                case DrawPrimitiveType.LineLoop:
                    m_Vertices = new List<Vector3>();
                    break;
            }
        }

        public override void vertex2D( double x, double y )
        {
            // Any 2D vertex invalidates the whole object, so nothing of it is exported.
            m_ObjectInvalid = true;
        }

        public override void vertex3D( double x, double y, double z )
        {
            if ( m_ObjectInvalid )
            {
                return;
            }

            // Only point lists and line strips collect vertices; LineList and LineLoop vertices
            // are dropped.
            switch ( m_PrimitiveType )
            {
                case DrawPrimitiveType.PointList:
                case DrawPrimitiveType.LineStrip:
                    // A full buffer is flushed as its own primitive, and a new one of the same
                    // type starts with the last point repeated, so a strip continues without a
                    // gap. Example with a limit of 4: p1 to p4 are buffered, then p5 flushes them
                    // and starts a buffer holding p4 and p5.
                    if ( ( UInt32 ) m_Vertices.Count == TrimBIMRenderTarget.MaxVertexCount )
                    {
                        var existingType = m_PrimitiveType;
                        var lastExisting = m_Vertices[ m_Vertices.Count - 1 ];

                        this.endDrawPrimitive();
                        this.beginDrawPrimitive( existingType );

                        m_Vertices.Add( lastExisting );
                    }
                    // Stored relative to m_Origin; the object's local placement supplies the
                    // remaining offset.
                    m_Vertices.Add( new Vector3( x - m_Origin.X, y - m_Origin.Y, z - m_Origin.Z ) );
                    break;
            }
        }

        public override void vertex3DWithUndefinedZ( double x, double y, double z )
        {
            // An undefined Z is either replaced by the target's UNDEFINED_Z_VALUE or makes the
            // object invalid, depending on a static switch of the render target.
            if ( TrimBIMRenderTarget.ExportObjectsWithUndefinedZValues )
            {
                this.vertex3D( x, y, TrimBIMRenderTarget.UNDEFINED_Z_VALUE );
            }
            else
            {
                m_ObjectInvalid = true;
            }
        }

        public override void vertex4D( double x, double y, double z, double w )
        {
            this.vertex3D( x, y, z );
        }

        public override void index( UInt32 index )
        {
        }

        public override void endDrawPrimitive()
        {
            // An invalid object emits nothing, and its buffer is not reset.
            if ( m_ObjectInvalid )
            {
                return;
            }

            List<Vector3> vertices = m_Vertices;

            switch ( m_PrimitiveType )
            {
                case DrawPrimitiveType.PointList:
                    // Consecutive points are paired into one-segment containers, each its own
                    // geometry definition; with an odd count the last point is dropped, so 5
                    // points give segments (0,1) and (2,3).
                    for ( int i = 0; i < vertices.Count; i += 2 )
                    {
                        if ( i < ( vertices.Count - 1 ) )
                        {
                            // Pairs of points are lines.
                            var segments = new List<Segment3>();
                            segments.Add( new Segment3( vertices[ i ], vertices[ i + 1 ] ) );
                            m_GeometryDefHandles.Add( m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add( new GraphicsContainer( segments, new List<Arc3>() ) ) );
                        }
                    }
                    break;
                case DrawPrimitiveType.LineList:
                    // Line lists and loops emit no geometry and return before reset; the buffer is
                    // replaced at the next beginDrawPrimitive.
                    return;
                case DrawPrimitiveType.LineStrip:
                    var s = new List<Segment3>();

                    var maxVertexCount = TrimBIMRenderTarget.MaxVertexCount;

                    // Each vertex after the first forms a segment with its predecessor. When the
                    // index is a multiple of MaxVertexCount, the collected segments become one
                    // definition and the next container starts with the last segment repeated.
                    // Fewer than 2 vertices give no segment and no definition.
                    for ( int i = 1; i < vertices.Count; i++ )
                    {
                        if ( ( UInt32 ) i % maxVertexCount == 0 )
                        {
                            m_GeometryDefHandles.Add( m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add( new GraphicsContainer( s, new List<Arc3>() ) ) );

                            var sLast = s[ s.Count - 1 ];
                            s = new List<Segment3>();
                            s.Add( sLast );
                        }
                        s.Add( new Segment3( vertices[ i - 1 ], vertices[ i ] ) );
                    }
                    if ( s.Count > 0 )
                    {
                        m_GeometryDefHandles.Add( m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add( new GraphicsContainer( s, new List<Arc3>() ) ) );
                    }
                    break;
                case DrawPrimitiveType.LineLoop:
                    return;
            }
            this.reset();
        }

        public override void EndRenderObject( IObjectItem item, TraversalType traversalType )
        {
            base.EndRenderObject( item, traversalType );

            // An invalidated object gets no instances, even for definitions that earlier
            // endDrawPrimitive calls already added to the builder.
            if ( m_ObjectInvalid )
            {
                return;
            }

            // Built once per handler from the line colour and the draw attributes' line type, then
            // reused for all later objects, so attribute changes after the first exported object
            // do not reach the material.
            if ( m_MaterialHandle == null )
            {
                m_MaterialHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add( new SurfaceMaterial(
                    this.m_LineAttributes.Color,
                    0xFFFFFFFF,
                    Sidedness.OneSided,
                    TrimBIMRenderTarget.ToLineStyle( base.DrawAttrs.LineType ),
                    TrimBIMRenderTarget.MetallicValue,
                    TrimBIMRenderTarget.RoughnessValue ) );
            }

            if ( m_GeometryDefHandles != null )
            {
                // Each definition becomes one instance for the object's entity, sharing the local
                // placement, the material and a layer handle derived from this handler's layer and
                // the item.
                for ( int index = 0; index < m_GeometryDefHandles.Count; index++ )
                {
                    EntityHandle handle = m_TrimBIM.GetEntityHandle( m_Item );
                    m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryInstanceBuilder.Add( handle,
                                                                                        m_LocalPlacement,
                                                                                        m_GeometryDefHandles[ index ],
                                                                                        m_MaterialHandle,
                                                                                        m_TrimBIM.CreateLayerHandle( m_LayerHandle, item ) );
                }
            }
        }

        public override void EndRendering()
        {
            base.EndRendering();
        }

        /// <summary>
        /// Symbols and texts reached through this line handler are drawn by the TrimBIM handlers
        /// for those kinds.
        /// </summary>
        protected override SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler()
        {
            return new TrimBIMSymbolRenderHandler();
        }

        protected override TextRenderHandlerBase createNewInstanceOfTextRenderHandler()
        {
            return new TrimBIMTextRenderHandler();
        }

        public override string Description
        {
            get { return "TrimBIM Line render handler"; }
        }
    }
}
