/*
 * Exports point symbol features to a 3D PDF target. BeginRendering stores the target, clears the
 * material and mesh caches and opens a progress subprocess. If the target has an occlusion filter,
 * it also installs a QuadriToDrawPrimitiveFilter that feeds into that filter. Vertex callbacks
 * append points to m_Points as 3D points. BeginRenderObject and EndRenderObject open and close a
 * group for each feature, writing its attributes on close. EndRendering ends the subprocess and
 * clears the target.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Random = System.Random;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
	public class Pdf3DSymbolRenderHandler : SymbolRenderHandlerBase
	{
		public Pdf3DSymbolRenderHandler()
		{
			this.m_Points = new List<Point3D>();
			this.CanvasWidth = 200;
			this.CanvasHeight = 200;
			this._rnd = new Random();
			this.m_Materials = new Hashtable();
			this.m_Meshes = new Hashtable();
			bool flag = false;
			try
			{
				// A 200 by 200 ARGB bitmap is made transparent; if that fails, the finally block
				// disposes the base before the exception propagates.
				this.m_imgCanvas = new Bitmap(CanvasWidth, CanvasHeight, PixelFormat.Format32bppArgb);
				this.m_imgCanvas.MakeTransparent();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}
		public void SetRenderTarget(Pdf3DRenderTarget renderTarget)
		{
			this.m_renderTarget = renderTarget;
		}
		public override void BeginRendering(IRenderTarget renderTarget)
		{
			// The target is stored first because every later step goes through m_renderTarget.
			this.m_renderTarget = ( renderTarget as Pdf3DRenderTarget );
			this.m_Materials.Clear();
			this.m_Meshes.Clear();
			// The subprocess starts before the rule-node check, so EndSubprocess in EndRendering
			// has a match even after the early return.
			this.m_renderTarget.ProgressItem.StartSubprocess(100);
			if (base.DrawingRuleNode == null)
			{
				RenderHandlerBase.m_Log.Error("Rule Node not found for Symbol RenderHandler");
				return;
			}
			this.m_renderTarget.ProgressItem.SetMessage("Exporting " + base.DrawingRuleNode.Text);
			this.m_renderTarget.ManageGroups(base.DrawingRuleNode, this);
			if (this.m_renderTarget.OccFilter != null)
			{
				// The new filter wraps this handler and has a points visitor registered under the
				// symbol visitor key. It forwards to the occlusion filter and replaces the
				// handler's filter through setFilter. Without an occlusion filter, the existing
				// filter is kept.
				QuadriToDrawPrimitiveFilter quadriToDrawPrimitiveFilter = new QuadriToDrawPrimitiveFilter(this);
				quadriToDrawPrimitiveFilter.registerDrawVisitor("QuadriDrawSymbolNVDBVisitor", new QuadriDrawPointsNVDBVisitor());
				quadriToDrawPrimitiveFilter.Next = this.m_renderTarget.OccFilter;
				this.setFilter(quadriToDrawPrimitiveFilter);
			}
		}
		public override void EndRendering()
		{
			this.m_renderTarget.ProgressItem.EndSubprocess();
			this.m_renderTarget = null;
		}
		public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
		{
			RenderHandlerBase.m_Log.DebugFormat("Begin primitive Point {0}", primitiveType);
			this.m_primitiveType = primitiveType;
		}
		public override void vertex2D(double x, double y)
		{
			// 2D vertices are stored with z = 0.
			Point3D item = new Point3D(x, y, 0.0);
			this.m_Points.Add(item);
		}
		public override void vertex3D(double x, double y, double z)
		{
			Point3D item = new Point3D(x, y, z);
			this.m_Points.Add(item);
		}
		/// <summary>
		/// Vertices with an undefined Z are not recorded.
		/// </summary>
		public override void vertex3DWithUndefinedZ(double x, double y, double z)
		{
		}
		public override void vertex4D(double x, double y, double z, double w)
		{
			// The w component is dropped; only x, y and z are kept.
			Point3D item = new Point3D(x, y, z);
			this.m_Points.Add(item);
		}
		/// <summary>
		/// Indices are ignored, so points are collected only in the order the vertices arrive.
		/// </summary>
		public override void index(uint i)
		{
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			RenderHandlerBase.m_Log.Debug("Begin RenderObject SYMBOL");
			QuadriFeatureItem quadriFeatureItem = objectItem as QuadriFeatureItem;
			if (quadriFeatureItem != null)
			{
				Point3D boundingBox = ( quadriFeatureItem.Model.BoundingBox ).Center;
				this.m_renderTarget.Center = boundingBox;
				// This reads DrawingRuleNode.Text, so it requires BeginRendering to have found a
				// rule node.
				RenderHandlerBase.m_Log.DebugFormat("PDF : Rule Node= {0} -> Feat: {1} - {2}", base.DrawingRuleNode.Text, quadriFeatureItem.FeatureTypeName, quadriFeatureItem.Name);
				this.m_renderTarget.StartGroup(quadriFeatureItem.Name);
			}
			return true;
		}
		public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
		{
			// The feature's attributes are written before its group is closed, so they end up
			// inside that group.
			this.m_renderTarget.WriteAttributes(item as QuadriFeatureItem);
			this.m_renderTarget.EndGroup();
		}
		/// <summary>
		/// In the disposing branch, base.Dispose(true) runs from the finally block even if
		/// OnDispose throws, and the return skips the finalizer path.
		/// </summary>
		protected override void Dispose(bool A_0)
		{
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
				return "Pdf3D Text render handler";
			}
		}
		private void OnFinalize()
		{
		}
		private void OnDispose()
		{
			this.OnFinalize();
		}
		protected Pdf3DRenderTarget m_renderTarget;
		protected DrawPrimitiveType m_primitiveType;
		protected readonly List<Point3D> m_Points;
		protected int CanvasWidth;
		protected int CanvasHeight;
		protected Bitmap m_imgCanvas;
		protected unsafe byte* m_bufferCanvas;
		protected readonly Random _rnd;
		protected readonly Hashtable m_Materials;
		protected readonly Hashtable m_Meshes;
	}
}
