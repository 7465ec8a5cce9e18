/*
 * Exports point geometry to a TrimBIM model as textured billboards. One square billboard
 * definition and one textured material are built per handler, and each point becomes a geometry
 * instance placed at that point. Vertices and indices are buffered from beginDrawPrimitive through
 * the vertex calls. EndRenderObject turns them into placements relative to the object's global
 * placement and the target's custom origin, then adds one instance per placement. BeginRendering
 * must run first, since it binds the target and layer, and BeginRenderObject must run for each
 * object before its vertices arrive.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Linq;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Brimeto.Technology.TrimBim.Tools;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.IO.Export.IFC.Common;
using Cyvovo.Novapoint.Core.MultiModelSupport;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.Filters;
using Cyvovo.Novapoint.Core.UI.Markup;
using Cyvovo.Novapoint.Core.Utilities;
using Cyvovo.Novapoint.Geometry;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class TrimBIMPointRenderHandler : PointRenderHandlerBase
    {
        /// <summary>
        /// Set when a vertex with undefined Z arrives and the target does not export such objects;
        /// EndRenderObject then drops the whole object. It is reset in BeginRenderObject.
        /// </summary>
        private bool m_ObjectInvalid;
        private IObjectItem m_Item;
        /// <summary>
        /// UV corners of the billboard: the whole texture, from (0,0) to (1,1), is stretched over
        /// the square.
        /// </summary>
        private static Vector2 m_LeftUpUV = new Vector2(0.0, 0.0);
        private static Vector2 m_RightDownUV = new Vector2(1.0, 1.0);
        private GeometryDefinitionHandle m_GeometryDefHandle;
        /// <summary>
        /// UInt32.MaxValue means no texture has been added yet; BeginRendering resets it to that
        /// value.
        /// </summary>
        private uint m_TextureIndex;
        private LayerHandle m_LayerHandle;
        /// <summary>
        /// Holds one placement per output point of the current object; WritePointEntity fills it
        /// and EndRenderObject empties it.
        /// </summary>
        private List<AffineTransform3> m_LocalPlacements;
        protected TrimBIMRenderTarget m_TrimBIM;
        private List<Vector3> m_Vertices;
        private List<uint> m_Indices;
        private DrawPrimitiveType m_PrimitiveType;
        private SurfaceMaterialHandle m_MaterialHandle;

        public TrimBIMPointRenderHandler()
        {
            RejectGeometries = RejectGeometriesT.RejectMosaikSupportGeometries;
            IsInWorldUnits = false;
        }

        public bool IsInWorldUnits { get; set; }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The target is taken to be a TrimBIMRenderTarget. The layer handle is made once per
            // pass and is narrowed per object in EndRenderObject.
            m_TrimBIM = renderTarget as TrimBIMRenderTarget;
            AppendFilter(m_TrimBIM.OcclusionRenderFilter);
            m_TextureIndex = UInt32.MaxValue;
            m_LayerHandle = m_TrimBIM.CreateLayerHandle(this);
        }

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Only base traversals are rendered; any other traversal returns false and the object
            // is skipped.
            if (traversalType != TraversalType.GELEMENT_BASE && traversalType != TraversalType.SPECIAL_BASE)
                return false;

            if (m_GeometryDefHandle == null)
            {
                // The billboard is a square centred on the origin, e.g. PointSize 6 gives corners
                // (-3,3) and (3,-3). It is built only for the first object, so a later PointSize
                // change does not resize it.
                double halfWidth = DrawAttrs.PointSize / 2.0;
                Vector2 leftUp = new Vector2(-halfWidth, halfWidth);
                Vector2 rightDown = new Vector2(halfWidth, -halfWidth);
                var b = m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder;
                m_GeometryDefHandle = b.Add(new TexturedBillboard(leftUp, m_LeftUpUV, rightDown, m_RightDownUV, IsInWorldUnits));
            }

            m_ObjectInvalid = false;
            m_Item = objectItem;
            m_LocalPlacements = new List<AffineTransform3>();

            return true;
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // The type is stored even for an invalid object, because EndRenderObject switches on
            // it. Buffers are created only for the two point primitive types.
            m_PrimitiveType = primitiveType;
            if (m_ObjectInvalid) return;

            switch (primitiveType)
            {
                case DrawPrimitiveType.ePTPoints:
                case DrawPrimitiveType.ePTPointsI:
                    m_Vertices = new List<Vector3>();
                    m_Indices = new List<uint>();
                    break;
            }
        }

        public override void vertex2D(double x, double y)
        {
            // 2D vertices get the target's undefined-Z marker as their height.
            vertex3D(x, y, TrimBIMRenderTarget.UNDEFINED_Z_VALUE);
        }

        public override void vertex3D(double x, double y, double z)
        {
            if (m_ObjectInvalid) return;

            m_Vertices.Add(new Vector3(x, y, z));
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            // If the target allows such objects, the point is kept with the undefined-Z marker in
            // place of the given z; otherwise the whole object is marked invalid.
            if (TrimBIMRenderTarget.ExportObjectsWithUndefinedZValues)
                vertex3D(x, y, TrimBIMRenderTarget.UNDEFINED_Z_VALUE);
            else
                m_ObjectInvalid = true;
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            vertex3D(x, y, z);
        }

        public override void index(uint index)
        {
            m_Indices.Add(index);
        }

        public override void endDrawPrimitive()
        {
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            // Nothing is added for an invalid object or for an object whose point buffers were
            // never created.
            if (m_ObjectInvalid || m_Vertices == null) return;

            switch (m_PrimitiveType)
            {
                case DrawPrimitiveType.ePTPoints:
                    for (int i = 0; i < m_Vertices.Count; i++)
                        WritePointEntity(m_Vertices[i]);
                    break;

                // Each index picks one buffered vertex, so an index listed twice yields two
                // instances.
                case DrawPrimitiveType.ePTPointsI:
                    for (int i = 0; m_Indices != null && i < m_Indices.Count; i++)
                        WritePointEntity(m_Vertices[(int)m_Indices[i]]);
                    break;
            }

            // If no texture can be built, no instances are added, but the buffers are still
            // cleared below.
            var material = ComputeMaterial();
            if (material != null)
            {
                foreach (var localPlacement in m_LocalPlacements)
                {
                    EntityHandle entityHandle = m_TrimBIM.GetEntityHandle(m_Item);
                    // All points share the one billboard definition and material; only their
                    // placement differs.
                    m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryInstanceBuilder.Add(entityHandle, localPlacement, m_GeometryDefHandle, material, m_TrimBIM.CreateLayerHandle(m_LayerHandle, item));
                }
            }

            m_Vertices.Clear(); m_Indices.Clear();
            m_LocalPlacements.Clear();
        }

        protected virtual SurfaceMaterialHandle ComputeMaterial()
        {
            // The material is built once and cached; an already added texture index is reused.
            if (m_MaterialHandle == null)
            {
                if (m_TextureIndex == UInt32.MaxValue)
                {
                    var image = ComputeTextureBitmap();
                    if (image == null) return null;

                    m_TextureIndex = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(image).TextureIndex;
                }

                // Single-sided with no line style; the metallic and roughness values come from the
                // target.
                m_MaterialHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(new SurfaceMaterial(Color.White, m_TextureIndex, Sidedness.Single, LineStyle.None, TrimBIMRenderTarget.MetallicValue, TrimBIMRenderTarget.RoughnessValue));
            }

            return m_MaterialHandle;
        }

        protected virtual Bitmap ComputeTextureBitmap()
        {
            // Rounds to whole pixels with a minimum of 1. Math.Round rounds halves to even, so 0.4
            // becomes 0 and then 1, and 2.5 becomes 2.
            int pointSize = (int)System.Math.Round(DrawAttrs.PointSize);
            if (pointSize == 0) pointSize = 1;

            var image = new Bitmap(pointSize, pointSize, PixelFormat.Format32bppArgb);
            using (var graph = Graphics.FromImage(image))
            {
                // The transparent background means only what PaintCommon draws shows on the
                // billboard.
                graph.Clear(Color.Transparent);
                DrawAttrs.PaintCommon(graph, pointSize, pointSize);

                using (var stream = new System.IO.MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                }
            }
            return image;
        }

        private void WritePointEntity(Vector3 position)
        {
            // Makes the point relative to the object's placement and the custom origin, e.g.
            // (105,210,3) minus (100,200,0) minus (0,0,0) gives (5,10,3).
            Vector3 localPosition = position - m_TrimBIM.ComputeGlobalPlacement(m_Item) - m_TrimBIM.CustomOrigin;

            // The axes stay unrotated, so the placement only translates the billboard.
            m_LocalPlacements.Add(new AffineTransform3(Tekla.Common.Geometry.UnitVector3.UnitX, Tekla.Common.Geometry.UnitVector3.UnitY, Tekla.Common.Geometry.UnitVector3.UnitZ, localPosition));
        }

        public override void EndRendering()
        {
        }

        public override string Description
        {
            get
            {
                return "Point TrimBIM render handler";
            }
        }
    }
}
