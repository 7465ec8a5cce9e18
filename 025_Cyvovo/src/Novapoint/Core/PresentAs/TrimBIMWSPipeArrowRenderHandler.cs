/*
 * Exports pipe arrows of Symbol and Text traversals to TrimBIM as instanced triangle meshes. The
 * four parts of the base class's unit arrow are converted and registered as geometry definitions
 * once, on the first accepted object, and reused for every later object. Each ArrowAt call records
 * one placement for the current object, and EndRenderObject instances every definition at every
 * recorded placement with one cached material. BeginRendering must come first, as it binds the
 * render target and the layer handle.
 */
using System.Collections.Generic;
using System.Drawing;
using Tekla.Common.Geometry;
using Angle = Tekla.Common.Geometry.Angle;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Vector3 = Tekla.Common.Geometry.Vector3;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class TrimBIMWSPipeArrowRenderHandler : WSPipeArrowRenderHandlerBase
    {
        private TrimBIMRenderTarget m_TrimBIM;
        private LayerHandle m_LayerHandle;
        /// <summary>
        /// Built once on the first accepted object and shared by all later objects of this handler.
        /// </summary>
        private List<GeometryDefinitionHandle> m_GeometryDefHandles;
        private IObjectItem m_Item;
        /// <summary>
        /// Placements collected by ArrowAt for the current object; each accepted BeginRenderObject
        /// replaces it with an empty list.
        /// </summary>
        private List<AffineTransform3> m_LocalPlacements;
        private SurfaceMaterialHandle m_MaterialHandle;
        private Vector3 m_Origin;

        /// <summary>
        /// The head of the arrow as a vertex list
        /// </summary>
        private List<Vector3> m_TUnitArrowHead;
        /// <summary>
        /// The back lid of the head of the arrow as a vertex list
        /// </summary>
        private List<Vector3> m_TUnitArrowHeadBackLid;
        /// <summary>
        /// The arrow wall as a vertex list
        /// </summary>
        private List<Vector3> m_TUnitArrowWall;
        /// <summary>
        /// The arrow back lid as a vertex list
        /// </summary>
        private List<Vector3> m_TUnitArrowBackLid;

        public override string Description
        {
            get { return "TrimBIM PipeArrow render handler"; }
        }

        public override void ArrowAt(double x, double y, double z, double yRot, double zRot)
        {
            // Shifts the arrow position by the difference between the current object's m_Origin
            // and the custom origin before the placement is built.
            x -= m_Origin.X - m_TrimBIM.CustomOrigin.X;
            y -= m_Origin.Y - m_TrimBIM.CustomOrigin.Y;
            z -= m_Origin.Z - m_TrimBIM.CustomOrigin.Z;

            var rotY = Transform3Factory.CreateFromAxisAngle( UnitVector3.UnitY, Angle.FromRadians( yRot ) );
            var rotZ = Transform3Factory.CreateFromAxisAngle( UnitVector3.UnitZ, Angle.FromRadians( zRot ) );
            var trans = Transform3Factory.CreateTranslate( new Vector3( x, y, z ) );
            // Combines the rotation about Y by yRot, the rotation about Z by zRot and the
            // translation to the shifted point, in that order; both angles are read as radians.
            var local = Transform3Factory.Combine( Transform3Factory.Combine( rotY, rotZ ), trans );
            m_LocalPlacements.Add( local );
        }

        public override void BeginRendering( IRenderTarget renderTarget )
        {
            // Bound before base.BeginRendering runs; a target that is not a TrimBIMRenderTarget
            // gives null here, and the next call would throw.
            m_TrimBIM = renderTarget as TrimBIMRenderTarget;
            m_LayerHandle = m_TrimBIM.CreateLayerHandle( this );
            base.BeginRendering( renderTarget );
        }

        public override bool BeginRenderObject( IObjectItem objectItem, RenderArgs args, TraversalType traversalType )
        {
            if ( traversalType != TraversalType.Symbol && traversalType != TraversalType.Text )
            {
                return false;
            }

            // The meshes are built here, before m_Origin is assigned below, so MakeTriangleMesh
            // uses the origin left from earlier calls, or its initial value on the first object.
            if ( m_GeometryDefHandles == null )
            {
                if ( m_TUnitArrowHead == null )
                    //Convert the head of the arrow into Trimbim form
                    m_TUnitArrowHead = ToTrimbimVertices(m_unitArrowHead);

                if ( m_TUnitArrowHeadBackLid == null )
                    //Convert the back lid of the head of the arrow into Trimbim form
                    m_TUnitArrowHeadBackLid = ToTrimbimVertices(m_unitArrowHeadBackLid);

                if ( m_TUnitArrowWall == null )
                    //Convert the arrow wall into Trimbim form
                    m_TUnitArrowWall = ToTrimbimVertices(m_unitArrowWall);

                if ( m_TUnitArrowBackLid == null )
                    //Convert the arrow back lid into Trimbim form
                    m_TUnitArrowBackLid = ToTrimbimVertices( m_unitArrowBackLid );

                m_GeometryDefHandles = new List<GeometryDefinitionHandle>();

                this.MakeTriangleMesh( m_TUnitArrowHead, m_unitArrowHeadIndices );
                this.MakeTriangleMesh( m_TUnitArrowHeadBackLid, m_unitArrowHeadBackLidIndices );
                this.MakeTriangleMesh( m_TUnitArrowWall, m_unitArrowWallIndices );
                this.MakeTriangleMesh( m_TUnitArrowBackLid, m_unitArrowBackLidIndices );
            }

            // Read by ArrowAt for every arrow of this object.
            m_Origin = m_TrimBIM.ComputeGlobalPlacement( objectItem ) - m_TrimBIM.CustomOrigin;

            m_Item = objectItem;
            m_LocalPlacements = new List<AffineTransform3>();

            return true;
        }

        private void MakeTriangleMesh(List<Vector3> vertices, List<uint> indices)
        {
            // Each mesh returned for a part becomes its own definition, so the number of
            // definitions depends on what ComputeTriangleMeshes returns, not only on the four
            // parts.
            foreach (var mesh in TrimBIMSurfaceRenderHandlerTriangleMesh.ComputeTriangleMeshes(vertices,indices,m_Origin))
            {
                var handle = m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add(mesh);
                m_GeometryDefHandles.Add(handle);
            }
        }


        /// <summary>
        /// Convert 3D point list to Vector3 list
        /// </summary>
        /// <param name="vertices">The vertices which need to be converted</param>
        /// <returns>The vertices in the trimbim format (Vector3)</returns>
        private static List<Vector3> ToTrimbimVertices(List<Point3D> vertices)
        {
            List<Vector3> result = new List<Vector3>();
            foreach (var vert in vertices)
            {
                result.Add(new Vector3(vert.X, vert.Y, vert.Z));
            }
            return result;
        }

        private SurfaceMaterialHandle ComputeMaterial()
        {
            // Created once from the arrow colour with a solid line style and reused for all later
            // objects of this handler.
            if (m_MaterialHandle == null)
            {
                m_MaterialHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(
                    new SurfaceMaterial(m_DrawingAttrs.Color, 0xFFFFFFFF, Sidedness.OneSided, LineStyle.Solid, TrimBIMRenderTarget.MetallicValue, TrimBIMRenderTarget.RoughnessValue));
            }
            return m_MaterialHandle;
        }

        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
        {
            SurfaceMaterialHandle material = ComputeMaterial();
            EntityHandle handle = m_TrimBIM.GetEntityHandle(m_Item);
            // Every placement gets every definition: 3 arrows and 4 definitions give 12 instances,
            // each with the object's entity handle and a layer handle for the object.
            if (material != null)
            {
                foreach (AffineTransform3 trans in this.m_LocalPlacements)
                {
                    foreach (GeometryDefinitionHandle def in m_GeometryDefHandles)
                    {
                        m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryInstanceBuilder.Add(handle, trans, def, material, m_TrimBIM.CreateLayerHandle(m_LayerHandle, objectItem));
                    }
                }
            }
        }

        public override void EndRendering()
        {
            base.EndRendering();
        }

        /// <summary>
        /// Arrow labels are drawn in black with the arrow's font, and their size is not in world
        /// units.
        /// </summary>
        protected override TextRenderHandlerBase initTextRenderHandler()
        {
            TrimBIMTextRenderHandler textRenderHandlerBase = new TrimBIMTextRenderHandler();
            var attributes = textRenderHandlerBase.DrawAttrs;
            attributes.Color = Color.Black;
            attributes.Font = m_DrawingAttrs.Font;
            attributes.IsInWorldUnits = false;
            return textRenderHandlerBase;
        }
    }
}
