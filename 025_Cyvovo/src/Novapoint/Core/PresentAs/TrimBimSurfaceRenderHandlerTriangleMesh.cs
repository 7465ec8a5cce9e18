/*
 * Turns the surface primitives that a render traversal emits for one object into TrimBIM
 * triangle-mesh geometry. BeginRenderObject picks a local origin and clears per-object state. The
 * vertex, index and primitive callbacks then collect points: polygons with holes are triangulated
 * when the next primitive starts or the object ends, and grid or quad-strip data is split into
 * triangles and fed back through the same TRIANGLE path. Each finished triangle batch becomes mesh
 * definitions with matching material handles, and EndRenderObject places them as instances of the
 * object's entity. BeginRendering must run first, because every step uses the render target it
 * stores.
 */
using System;
using System.Collections.Generic;

using Cyvovo.Novapoint.Core.UI;

using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;
using Cyvovo.Core.Model;
using System.Drawing;
using Cyvovo.Novapoint.Core.ModelObjects;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Math;
using Brimeto.Technology.TrimBim.Tools;
using Cyvovo.Novapoint.Core.IO.ObjectCodeIndex;

namespace Cyvovo.Novapoint.Core.PresentAs
{
	public class TrimBIMSurfaceRenderHandlerTriangleMesh : SurfaceRenderHandlerBase
	{
		public TrimBIMSurfaceRenderHandlerTriangleMesh()
		{
			RejectGeometries = RejectGeometriesT.FILLED;
		}

		/// <summary>
		/// The render target is expected to be a TrimBIMRenderTarget; the cast gives null for any
		/// other target, and the very next line then dereferences it.
		/// </summary>
		public override void BeginRendering (IRenderTarget renderTarget)
		{
			m_TrimBIM = renderTarget as TrimBIMRenderTarget;
			m_LayerHandle = m_TrimBIM.CreateLayerHandle(this);
			AppendFilter(m_TrimBIM.OcclusionRenderFilter);
        }

		private Brimeto.Technology.TrimBim.SurfaceMaterial ComputeMaterial(UInt32 textureIndex, Color color, Sidedness sidedness)
		{
			return new SurfaceMaterial(
				color, 
				textureIndex, 
				sidedness, 
				LineStyle.NONE, 
				TrimBIMRenderTarget.MetallicValue, 
				TrimBIMRenderTarget.RoughnessValue);
		}

        /// <summary>
        /// Only path and non-path object traversals are accepted; any other traversal type returns
        /// false before any per-object state is touched.
        /// </summary>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
            if ((traversalType != TraversalType.PATH_OBJECT) && (traversalType != TraversalType.NON_PATH_OBJECT))
            {
                return false;
            }

        	m_ObjectInvalid = false;
			// Falls back to the model's bounding box when the item has none, so the item must then
			// be an IModelBasedObject. Z of the origin stays 0 unless a custom origin is used, so
			// only X and Y are recentred.
			var globalBBox = objectItem.BoundingBox ?? ((IModelBasedObject)objectItem).Model.BoundingBox;
			var globalOrigin = globalBBox.Center;
			m_Origin.X = m_TrimBIM.UseCustomOrigin ? m_TrimBIM.CustomOrigin.X : globalOrigin.X;
			m_Origin.Y = m_TrimBIM.UseCustomOrigin ? m_TrimBIM.CustomOrigin.Y : globalOrigin.Y;
			m_Origin.Z = m_TrimBIM.UseCustomOrigin ? m_TrimBIM.CustomOrigin.Z : 0;

            m_Item = objectItem;

        	// These lists are rebuilt for each object, which keeps geometry from one object from
        	// being instanced under the next.
        	m_GeometryDefHandles = new List<GeometryDefinitionHandle>();
        	m_LocalPlacements = new List<AffineTransform3>();

            m_Polygon = null;
            m_CurrentHole = null;

			m_MaterialHandles = new List<SurfaceMaterialHandle>();

			reset();
			return true;
        }

		/// <summary>
		/// Exposes the base class m_RenderFilter so a wrapping handler can route primitive calls
		/// through this handler's filter.
		/// </summary>
		public RenderFilter HackRemoveMeGetRenderFilter()
		{
			return m_RenderFilter;
		}

		private void reset()
		{
			m_Vertices = new List<Vector3>();
			m_Indices = new List<uint>();
		}

		/// <summary>
		/// A pending polygon is flushed before the new primitive's state replaces it, so holes must
		/// follow their POLYGON directly; a HOLE_POLYGON with no open polygon finds m_Polygon null.
		/// </summary>
		public override void beginDrawPrimitive (DrawPrimitiveType primitiveType)
		{
			if (isPolygonCompleted (m_PrimitiveType, primitiveType))
            {
				dispatchPolygon();
            }
            
            m_PrimitiveType = primitiveType;
			switch (primitiveType)
			{
				case DrawPrimitiveType.POLYGON:
                    m_Polygon = new Polygon3D();
					break;
				case DrawPrimitiveType.HOLE_POLYGON:
                    m_CurrentHole = new Cyvovo.Core.Math.LineString3D();
					m_Polygon.AppendHoleBoundary(m_CurrentHole);
					break;
				case DrawPrimitiveType.INDEXED_TRIANGLE:
				case DrawPrimitiveType.TRIANGLE:
				case DrawPrimitiveType.QUAD_STRIP:
				case DrawPrimitiveType.GRID:
					m_Indices = new List<uint>();
					m_Vertices = new List<Vector3>();
					break;
			}
        }

		/// <summary>
		/// Polygon points are stored in global coordinates and are only shifted by the origin when
		/// the triangulated result is fed back through vertex3D under TRIANGLE.
		/// </summary>
		private void dispatchPolygon()
        {
			if (m_ObjectInvalid)
			{
				return;
			}

			if (m_Polygon != null)
			{
                // The field is cleared before re-entering beginDrawPrimitive below, so that nested
                // call cannot dispatch the same polygon a second time.
                var polygon = m_Polygon;
                m_Polygon = null;
                m_CurrentHole = null;
				var tin = polygon.Triangulate3D();
				if (tin == null)
				{
					return;
				}
               
                var points = tin.GetVertices();
                var indices = tin.GetIndices();
                reset();

                // Copied from vertex-/index-code..
                beginDrawPrimitive(DrawPrimitiveType.TRIANGLE);
                foreach (var p in points)
                {
                    vertex3D(p.X, p.Y, p.Z);
                }

                foreach (var i in indices)
                {
                    index(i);
                }
                endDrawPrimitive();
            }

            reset();
        }

		public override void vertex2D (double x, double y)
		{
			// As not supported, dont try to dispatch anything in the future..
			m_ObjectInvalid = true;
		}

		public override void vertex3D (double x, double y, double z)
		{
			if(m_ObjectInvalid)
			{
				return;
			}

			// TRIANGLE and GRID take explicit indices from index(). INDEXED_TRIANGLE and
			// QUAD_STRIP number each vertex by arrival, so the third vertex gets index 2.
			// Primitive types not listed here are ignored.
			switch (m_PrimitiveType)
			{
				case DrawPrimitiveType.POLYGON:
					m_Polygon.Add(new Point3D(x, y, z));
					break;
				case DrawPrimitiveType.HOLE_POLYGON:
					m_CurrentHole.Add (new Point3D (x, y, z));
					break;
				case DrawPrimitiveType.TRIANGLE:
				case DrawPrimitiveType.GRID:
					x -= m_Origin.X;
					y -= m_Origin.Y;
					z -= m_Origin.Z;
					m_Vertices.Add(new Vector3(x,y,z));
					break;
				case DrawPrimitiveType.INDEXED_TRIANGLE:
				case DrawPrimitiveType.QUAD_STRIP:
					x -= m_Origin.X;
					y -= m_Origin.Y;
					z -= m_Origin.Z;
					m_Indices.Add((uint)m_Vertices.Count);
					m_Vertices.Add(new Vector3(x, y, z));
					break;
			}
        }

		public override void vertex3DWithUndefinedZ(double x, double y, double z)
		{
            // With the export flag set, the given z is replaced by the target's undefined-Z
            // marker; otherwise the whole object is marked invalid and EndRenderObject adds
            // nothing for it.
            if (TrimBIMRenderTarget.ExportObjectsWithUndefinedZValues)
            {
                z = TrimBIMRenderTarget.UNDEFINED_Z_VALUE;
                vertex3D(x, y, z);
            }
            else
            {
                m_ObjectInvalid = true;
            }
		}

		/// <summary>
		/// The w coordinate is dropped and the point is treated as an ordinary 3D vertex.
		/// </summary>
		public override void vertex4D (double x, double y, double z, double w)
		{
			vertex3D (x, y, z);
		}

		public override void index (uint index)
		{
			if (m_ObjectInvalid)
			{
				return;
			}

			m_Indices.Add(index);
        }
        
        public override void endDrawPrimitive()
        {
			if(m_ObjectInvalid)
			{
				return;
			}

            // A batch with no vertices or no indices is discarded. Either way the buffers are
            // reset, so each primitive starts empty.
            if ((m_PrimitiveType == DrawPrimitiveType.INDEXED_TRIANGLE) || (m_PrimitiveType == DrawPrimitiveType.TRIANGLE))
            {
                if ((m_Vertices.Count > 0) && (m_Indices.Count > 0))
                {
                    dispatchTIN();
                }
            }
            else if ((m_PrimitiveType == DrawPrimitiveType.GRID) || (m_PrimitiveType == DrawPrimitiveType.QUAD_STRIP))
            {
            	if ((m_Vertices.Count > 0) && (m_Indices.Count > 0))
            	{
            		dispatchGrid();
            	}
            }

            reset();
        }
	
        /// <summary>
        /// Vertices are read four indices at a time, so a quad strip of 8 vertices yields quads
        /// (0,1,2,3) and (4,5,6,7), each triangulated on its own.
        /// </summary>
        private void dispatchGrid()
        {
        	// Triangulate the "grid" and remap indices.
        	// Be sure we dont clash with the TIN..
        	var vertices = m_Vertices;
        	var indices = m_Indices;
        	reset();

        	// Re-entering the TRIANGLE path makes the closing endDrawPrimitive below send the
        	// rebuilt triangles to dispatchTIN.
        	beginDrawPrimitive(DrawPrimitiveType.TRIANGLE);
        	foreach (var p in vertices)
        	{
				vertex3D(p.X, p.Y, p.Z);
        	}

        	var reverseIndexMap = new Dictionary<uint, uint>();
        	var polygon = new Polygon3D();
        	for (int k=0; k < indices.Count; k+=4)
        	{
        		polygon.Clear();
        		var i1 = indices[k];
        		var i2 = indices[k+1];
        		var i3 = indices[k+2];
        		var i4 = indices[k+3];

        		// Triangulating a four-point polygon yields local indices 0 to 3. This map turns
        		// them back into the grid's own indices: for quad indices 7, 8, 12, 11, a local
        		// triangle (0,1,2) is emitted as 7, 8, 12.
        		reverseIndexMap[0] = i1;
        		reverseIndexMap[1] = i2;
        		reverseIndexMap[2] = i3;
        		reverseIndexMap[3] = i4;

				var v = vertices[(int)i1];
				polygon.Add(new Point3D(v.X, v.Y, v.Z));
				v = vertices[(int)i2];
				polygon.Add(new Point3D(v.X, v.Y, v.Z));
				v = vertices[(int)i3];
				polygon.Add(new Point3D(v.X, v.Y, v.Z));
				v = vertices[(int)i4];
				polygon.Add(new Point3D(v.X, v.Y, v.Z));

				var localTin = polygon.Triangulate3D();
				foreach (var i in localTin.GetIndices())
				{
					index(reverseIndexMap[i]);
				}
        	}

            endDrawPrimitive();

        }

		/// <summary>
		/// Each call adds mesh definitions and their material handles in the same loop, so both
		/// lists stay aligned by position. Each call also adds one placement, but EndRenderObject
		/// reads only the first.
		/// </summary>
		protected virtual void dispatchTIN ()
		{
			if (m_ObjectInvalid)
			{
				return;
			}

			if(HasTexture())
			{
				foreach (TexturedTriangleMesh texturedTriangleMesh in ComputeTexturedTriangleMeshes (m_Vertices, m_Indices, m_BuiltinTexture, m_Origin, DrawAttrs.TextureResolution))
				{
					GeometryDefinitionHandle handle = m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add (texturedTriangleMesh);
					m_GeometryDefHandles.Add (handle);
					m_MaterialHandles.Add(GetMaterialHandle(m_BuiltinTexture));
				}
			}
			else
			{
				foreach(Brimeto.Technology.TrimBim.TriangleMesh triMesh in ComputeTriangleMeshes(m_Vertices, m_Indices, m_Origin))
				{
					GeometryDefinitionHandle handle = m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryDefinitionBuilder.Add(triMesh);
					m_GeometryDefHandles.Add (handle);

					m_MaterialHandles.Add(GetMaterialHandle(null));
				}
			}
			m_LocalPlacements.Add(new AffineTransform3(
				UnitVector3.UnitX,
				UnitVector3.UnitY,
				UnitVector3.UnitZ,
				m_TrimBIM.UseCustomOrigin ? Vector3.Zero : m_Origin - m_TrimBIM.ComputeGlobalPlacement(m_Item)));
		}

		/// <summary>
		/// Indices are consumed in triples, one flat-shaded triangle each, with the same normal
		/// given to all three corners.
		/// </summary>
		public static IList<Brimeto.Technology.TrimBim.TriangleMesh> ComputeTriangleMeshes (List<Vector3> vertices, List<uint> indices, Vector3 origin)
		{
			TriMeshBuilder triangleMeshBuilder = new TriMeshBuilder (8096);
			for (int i = 0; i < indices.Count; i += 3)
			{
				uint i1 = indices [i];
				uint i2 = indices [i + 1];
				uint i3 = indices [i + 2];

				// Measure normal robustly, to defend against the occurancy of collinear positions.
				Vector3 p1 = vertices [(int)i1];
				Vector3 p2 = vertices [(int)i2];
				Vector3 p3 = vertices [(int)i3];
				Vector3 t1 = p2 - p1;
				Vector3 t2 = p3 - p1;

				// UnitZ is kept when the cross product is nearly zero. For (0,0,0), (1,0,0),
				// (0,1,0) the cross product is (0,0,1), with squared length 1, which is used. For
				// the collinear points (0,0,0), (1,0,0), (2,0,0) it is zero, so UnitZ stays.
				var n = UnitVector3.UnitZ;
                try
                {
                    var cross = t1.Cross(t2);
                    if(cross.SquaredLength > 1e-06)
                    {
                        n = cross.GetNormalized();
                    }
                }
				catch (Exception exc)
				{
					m_Log.Info("Detected bad triangle data..", exc);
					// Adding the origin back logs the points in global coordinates instead of the
					// local ones the mesh holds.
					m_Log.InfoFormat("Point1({0}, {1}, {2})", p1.X + origin.X, p1.Y + origin.Y, p1.Z + origin.Z);
					m_Log.InfoFormat("Point2({0}, {1}, {2})", p2.X + origin.X, p2.Y + origin.Y, p2.Z + origin.Z);
					m_Log.InfoFormat("Point3({0}, {1}, {2})", p3.X + origin.X, p3.Y + origin.Y, p3.Z + origin.Z);
				}

				triangleMeshBuilder.AddTriangle (
					p1, n,
					p2, n,
					p3, n
				);
			}

			triangleMeshBuilder.Build ();
			return triangleMeshBuilder.TriangleMeshes;
		}

		private static IList<Brimeto.Technology.TrimBim.TexturedTriangleMesh> ComputeTexturedTriangleMeshes (List<Vector3> vertices, List<uint> indices, FeatureBuiltinTextureWrapper texture, Vector3 origin, double textureScale)
		{
			var texturedTriMeshBuilder = new TexturedTriMeshBuilder (8096);

			// Explicit texture coordinates are indexed with the same vertex indices as the mesh,
			// so they must cover every referenced vertex.
			List<Cyvovo.Core.Math.Point2D> texCoords = (texture != null) && (texture.Coordinates != null) ? texture.Coordinates : null;
			// A resolution of 0 is treated as 1, which keeps the division below from producing
			// infinities.
			if (textureScale == 0.0)
			{
				textureScale = 1.0;
			}

			for (int i = 0; i < indices.Count; i += 3)
			{
				uint i1 = indices [i];
				uint i2 = indices [i + 1];
				uint i3 = indices [i + 2];

				Vector3 p1 = vertices [(int)i1];
				Vector3 p2 = vertices [(int)i2];
				Vector3 p3 = vertices [(int)i3];

				Vector3 t1 = p2 - p1;
				Vector3 t2 = p3 - p1;

				var n = UnitVector3.UnitZ;
				try
				{
					var cross = t1.Cross(t2);
					if(cross.SquaredLength > 1e-06)
					{
						n = cross.GetNormalized();
					}
				}
				catch (Exception exc)
				{
					m_Log.Info("Detected bad triangle data.", exc);
					m_Log.InfoFormat("Point1({0}, {1}, {2})", p1.X + origin.X, p1.Y + origin.Y, p1.Z + origin.Z);
					m_Log.InfoFormat("Point2({0}, {1}, {2})", p2.X + origin.X, p2.Y + origin.Y, p2.Z + origin.Z);
					m_Log.InfoFormat("Point3({0}, {1}, {2})", p3.X + origin.X, p3.Y + origin.Y, p3.Z + origin.Z);
				}

				Vector2 uv1;
				Vector2 uv2;
				Vector2 uv3;
				if (texCoords != null)
				{
					Point2D tp1 = texCoords [(int)i1];
					Point2D tp2 = texCoords [(int)i2];
					Point2D tp3 = texCoords [(int)i3];

					uv1 = new Vector2(tp1.X / texture.ScaleX, tp1.Y / texture.ScaleY);
					uv2 = new Vector2(tp2.X / texture.ScaleX, tp2.Y / texture.ScaleY);
					uv3 = new Vector2(tp3.X / texture.ScaleX, tp3.Y / texture.ScaleY);
				}
				else
				{
					double u1 = 0.0;
					double v1 = 0.0;
					double u2 = 0.0;
					double v2 = 0.0;
					double u3 = 0.0;
					double v3 = 0.0;

					// Coordinates are derived from the origin-shifted positions; with a resolution
					// of 2, a computed u of 10 becomes 5.
					RenderPluginHelper.computeTextureCoords (
						p1.X, p1.Y, p1.Z,
						p2.X, p2.Y, p2.Z,
						p3.X, p3.Y, p3.Z,
						ref u1, ref v1, ref u2, ref v2, ref u3, ref v3
					);

					uv1 = new Vector2(u1, v1);
					uv2 = new Vector2(u2, v2);
					uv3 = new Vector2(u3, v3);
					uv1 /= textureScale;
					uv2 /= textureScale;
					uv3 /= textureScale;
				}

				texturedTriMeshBuilder.AddTriangle (
					p1, n, uv1,
					p2, n, uv2,
					p3, n, uv3
				);
			}

			texturedTriMeshBuilder.Build ();

			return texturedTriMeshBuilder.TriangleMeshes;
		}

		/// <summary>
		/// Without a builtin texture, one material is built on first use and then reused for every
		/// later call on this instance. Each builtin texture call adds a new material with a white
		/// base color.
		/// </summary>
		private SurfaceMaterialHandle GetMaterialHandle (FeatureBuiltinTextureWrapper builtinTexture)
		{
			if (builtinTexture == null)
			{
				if (m_MaterialHandle == null)
				{
					var compactIndex = ComputeBitmap (RenderPluginHelper.getTextureAbsolutePath (m_SurfaceAttrs.Texture));
					Color color = m_SurfaceAttrs.UseMaterial ? m_SurfaceAttrs.Material.AmbientColor : m_SurfaceAttrs.FilledColor;
					// A fully transparent material colour on a filled surface falls back to the
					// fill colour, but only if that colour is not itself fully transparent.
					if ((color.A == 0) && (m_SurfaceAttrs.Filled))
					{
						if (m_SurfaceAttrs.FilledColor.A != 0)
						{
							color = m_SurfaceAttrs.FilledColor;
						}
					}
		
					var s = ComputeMaterial (compactIndex, color, Sidedness.SOLID);
					m_MaterialHandle = m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(s);
				}
				return m_MaterialHandle;
			}

			var compactIndexBuiltin = ComputeBitmap (builtinTexture.Uri);
			var builtinTextureMaterial = ComputeMaterial(compactIndexBuiltin, Color.White, Sidedness.SOLID);
			return m_TrimBIM.ModelBuilder.GeometryBuilder.SurfaceMaterialBuilder.Add(builtinTextureMaterial);
			
		}

		/// <summary>
		/// The texture stays active for every TIN dispatched until endTexture, because HasTexture
		/// is checked at dispatch time.
		/// </summary>
		public override void beginTexture(FeatureBuiltinTextureWrapper builtinTexture)
		{
			m_BuiltinTexture = builtinTexture;
			m_BuiltinTextureFile = builtinTexture?.Uri;
		}

		public override void endTexture()
		{
			m_BuiltinTexture = null;
		}
        
		/// <summary>
		/// An invalid object adds no instances at all, including geometry dispatched before it
		/// became invalid.
		/// </summary>
		public override void EndRenderObject (IObjectItem item, TraversalType traversalType)
		{
			if (m_ObjectInvalid)
			{
				return;
			}

            // Flushes a polygon that was still open when the object ended; it would otherwise be
            // lost.
            dispatchPolygon();

			// Some features returns instances as composites..
			for (int i = 0; i < m_GeometryDefHandles.Count; i++)
			{
				var entityHandle = m_TrimBIM.GetEntityHandle(m_Item);
				m_TrimBIM.ModelBuilder.GeometryBuilder.GeometryInstanceBuilder.Add(
					entityHandle,
					m_LocalPlacements[0],
					m_GeometryDefHandles[i],
					m_MaterialHandles[i],
					m_TrimBIM.CreateLayerHandle(m_LayerHandle, item));
			}

			m_TrimBIM.SetIfcMaterialPropertySet(item, m_SurfaceAttrs.Texture);
        }

        private bool HasTexture()
        {
            // A texture path on the surface attributes also selects the textured mesh path, with
            // coordinates computed from positions.
            return (m_BuiltinTexture != null) || !String.IsNullOrEmpty (m_SurfaceAttrs.Texture);
        }

		private UInt32 ComputeBitmap (string textureFile)
		{
			// A missing texture path yields UInt32.MaxValue as the texture index, without asking
			// the render target.
			if (String.IsNullOrEmpty (textureFile))
			{
				return UInt32.MaxValue;
			}

			return m_TrimBIM.GetTexture (textureFile);
		}

		/// <summary>
		/// After this the target is dropped, so BeginRendering must run again before the next
		/// object.
		/// </summary>
		public override void EndRendering ()
		{
			base.EndRendering ();
			m_TrimBIM = null;
		}

		protected override LineRenderHandlerBase getEdgeRenderHandler ()
		{
			return new TrimBIMLineRenderHandler ();
        }

		public override string Description
		{
			get {
				return "TrimBIM surface render handler";
			}
		}

		// Always draw border.
		public override SurfaceRenderHandlerBase.DrawMode Mode
		{
			get {
				return SurfaceRenderHandlerBase.DrawMode.EDGE_FILLED;
			}
		}

        private Polygon3D m_Polygon;
		private DrawPrimitiveType m_PrimitiveType;
		private TrimBIMRenderTarget m_TrimBIM;
		protected List<Vector3> m_Vertices;
		protected List<uint> m_Indices;
		private LayerHandle m_LayerHandle;
		private FeatureBuiltinTextureWrapper m_BuiltinTexture;
		private string m_BuiltinTextureFile;
		private SurfaceMaterialHandle m_MaterialHandle;
		private List<SurfaceMaterialHandle> m_MaterialHandles;
		/// <summary>
		/// Local origin subtracted from all triangle vertices of the current object; its Z is 0
		/// unless a custom origin is set.
		/// </summary>
		private Vector3 m_Origin;
		private LineString3D m_CurrentHole = null;
        private IObjectItem m_Item;
        private List<GeometryDefinitionHandle> m_GeometryDefHandles;
        private List<AffineTransform3> m_LocalPlacements;
        /// <summary>
        /// Set by unsupported vertex input; once set, every later callback for the object returns
        /// early until BeginRenderObject clears it.
        /// </summary>
        private bool m_ObjectInvalid;
	}

}
