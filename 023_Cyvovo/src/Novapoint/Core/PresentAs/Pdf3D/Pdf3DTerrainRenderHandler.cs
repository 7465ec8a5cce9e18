/*
 * Collects terrain surface geometry for a 3D PDF target as patches, and accepts only objects whose
 * model is named "TerrainModel". Each primitive starts with a fresh point list in
 * beginDrawPrimitive and fills it through the vertex and index callbacks. In endDrawPrimitive that
 * list is added to m_Patches and passed to ProcessDrawPrimitive, and then its indices are cleared.
 * EndRenderObject empties the last point list and the patch list, so patches never carry over from
 * one object to the next.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
	public class Pdf3DTerrainRenderHandler : SurfaceRenderHandlerBase
	{
		public Pdf3DTerrainRenderHandler()
		{
		}
		protected override LineRenderHandlerBase getEdgeRenderHandler()
		{
			return null;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanRender(IObjectItem objectItem)
		{
			RenderHandlerBase.m_Log.DebugFormat("Model name = {0} Type {1}", ((IModelBasedObject)objectItem).Model.Name, ((IModelBasedObject)objectItem).Model.GetType().Name);
			// String equality here is ordinal and case-sensitive, so only the exact name
			// "TerrainModel" passes.
			return ((IModelBasedObject)objectItem).Model.Name == "TerrainModel";
		}
		public override void BeginRendering(IRenderTarget renderTarget)
		{
			RenderHandlerBase.m_Log.Debug("Begin Rendering PDF Terrain Render Handler");
			this.m_renderTarget = (renderTarget as Pdf3DRenderTarget);
		}
		public override void EndRendering()
		{
			this.m_renderTarget.ProgressItem.EndSubprocess();
			this.m_renderTarget = null;
		}
		public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
		{
			this.m_primitiveType = primitiveType;
			RenderHandlerBase.m_Log.DebugFormat("Begin primitive Terrain: {0}", primitiveType.GetType());
			// A new list is created instead of clearing the old one, because endDrawPrimitive
			// stores the list by reference in m_Patches; reusing it would overwrite earlier
			// patches.
			this.m_Points = new List<Point3D>();
		}
		public override void vertex2D(double x, double y)
		{
			Point3D item = new Point3D(x, y, 0.0);
			this.m_Points.Add(item);
		}
		public override void vertex3D(double x, double y, double z)
		{
			Point3D item = new Point3D(x, y, z);
			this.m_Points.Add(item);
		}
		public override void vertex3DWithUndefinedZ(double x, double y, double z)
		{
			// Undefined heights are flattened to z = 0, and the z argument is ignored.
			Point3D item = new Point3D(x, y, 0.0);
			this.m_Points.Add(item);
		}
		public override void vertex4D(double x, double y, double z, double w)
		{
			// The w component is dropped.
			Point3D item = new Point3D(x, y, z);
			this.m_Points.Add(item);
		}
		public override void index(uint i)
		{
			this.m_Indexes.Add(i);
		}
		public override void endDrawPrimitive()
		{
			// The list itself, not a copy, goes into m_Patches, so the current primitive is
			// already the last patch when ProcessDrawPrimitive runs.
			this.m_Patches.Add(this.m_Points);
			RenderHandlerBase.m_Log.DebugFormat("End primitive Terrain: numPoints = {0}", this.m_Points.Count);
			this.ProcessDrawPrimitive(this.m_primitiveType);
			// Indices are cleared after each primitive, while its points stay in m_Patches until
			// the object ends.
			this.m_Indexes.Clear();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			RenderHandlerBase.m_Log.Debug("Begin RenderObject TerrainOverlay");
			QuadriFeatureItem quadriFeatureItem = objectItem as QuadriFeatureItem;
			if (quadriFeatureItem != null)
			{
				Point3D boundingBox = ( quadriFeatureItem.Model.BoundingBox ).Center;
				this.m_renderTarget.Center = boundingBox;
				this.m_FillProcessed = false;
			}
			return true;
		}
		public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
		{
			RenderHandlerBase.m_Log.Debug("End RenderObject");
			// The current point list is also the last entry in m_Patches, so clearing it empties
			// that patch before the patch list itself is cleared.
			List<Point3D> points = this.m_Points;
			if (points != null)
			{
				points.Clear();
			}
			this.m_Patches.Clear();
		}
		protected override void Dispose(bool A_0)
		{
			// In the disposing branch, base.Dispose(true) runs from the finally block even if
			// OnDispose throws, and the return skips the finalizer path.
			if (A_0)
			{
				try
				{
					this.OnDispose();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
				this.OnFinalize();
			}
			finally
			{
				base.Dispose(false);
			}
		}
		public override string Description
		{
			get
			{
				return "Pdf3D Terrain render handler";
			}
		}
		public override SurfaceRenderHandlerBase.DrawMode Mode
		{
			get
			{
				// Patches is the draw mode this handler reports to the base class.
				return SurfaceRenderHandlerBase.DrawMode.Patches;
			}
		}
		private void OnFinalize()
		{
		}
		private void OnDispose()
		{
			this.OnFinalize();
		}
		protected string m_matName;
		protected Pdf3DRenderTarget m_renderTarget;
		protected readonly List<List<Point3D>> m_Patches = new List<List<Point3D>>();
		protected readonly List<uint> m_Indexes = new List<uint>();
		protected readonly Dictionary<string, uint> m_Textures = new Dictionary<string, uint>();
		protected DrawPrimitiveType m_primitiveType;
		protected List<Point3D> m_Points;
		private bool m_FillProcessed;
	}
}
