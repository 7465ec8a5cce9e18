/*
 * Exports polygon-of-trees features to a 3D PDF target, wrapping each feature in a named group and
 * writing its attributes when the feature ends. BeginRendering resets the material and mesh caches
 * and opens a progress subprocess. It also lets the target arrange groups for the drawing rule
 * and, when the target has an occlusion filter, splices that filter into the handler's own filter
 * chain. BeginRenderObject and EndRenderObject bracket each feature with StartGroup and EndGroup.
 * EndRendering closes the progress subprocess and releases the target.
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
using Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Novapoint.Core.UI;
using Random = System.Random;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
	public class Pdf3DPolygonOfTreesRenderHandler : PolygonOfTreesRenderHandlerBase
	{
		public Pdf3DPolygonOfTreesRenderHandler()
		{
			this.m_Indexes = new List<uint>();
			this.m_Materials = new Hashtable();
			this.m_Meshes = new Hashtable();
			// The canvas is 150 by 148 pixels in 32-bit ARGB.
			this._w = 150;
			this._h = 148;
			this._rnd = new Random();
			// flag stays false if the bitmap constructor or MakeTransparent throws; the finally
			// block then disposes the base before the exception leaves the constructor.
			bool flag = false;
			try
			{
				this.m_idTransparentMat = uint.MaxValue;
				this.m_imgCanvas = new Bitmap(_w, _h, PixelFormat.Format32bppArgb);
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
			this.m_Materials.Clear();
			this.m_Meshes.Clear();
			RenderHandlerBase.m_Log.Debug("Begin Rendering PDF Render Handler for Trees");
			this.SetRenderTarget(renderTarget as Pdf3DRenderTarget);
			// The subprocess starts before the rule-node check, so after the early return below it
			// is still ended by EndSubprocess in EndRendering.
			this.m_renderTarget.ProgressItem.StartSubprocess(100);
			if (base.DrawingRuleNode == null)
			{
				RenderHandlerBase.m_Log.Error("Rule Node not found for PolygonOfTrees RenderHandler");
				return;
			}
			this.m_renderTarget.ProgressItem.SetMessage("Exporting " + base.DrawingRuleNode.Text);
			this.m_renderTarget.ManageGroups(base.DrawingRuleNode, this);
			if (this.m_renderTarget.OccFilter != null)
			{
				// Moves to the last filter in this handler's chain, appends the target's occlusion
				// filter and points that filter back at this handler. Primitives then pass through
				// the handler's filters, then the occlusion filter, and then into this handler.
				RenderFilter lastFilter = this.m_RenderFilter;
				lastFilter = ( lastFilter.Last as RenderFilter );
				lastFilter.Next = this.m_renderTarget.OccFilter;
				( ( RenderFilter ) this.m_renderTarget.OccFilter ).Next = this;
			}
		}
		public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
		{
			RenderHandlerBase.m_Log.DebugFormat("Begin primitive Point {0}", primitiveType);
			this.m_primitiveType = primitiveType;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			QuadriFeatureItem quadriFeatureItem = objectItem as QuadriFeatureItem;
			if (quadriFeatureItem != null)
			{
				Point3D boundingBox = ( quadriFeatureItem.Model.BoundingBox ).Center;
				this.m_renderTarget.Center = boundingBox;
				this.m_renderTarget.StartGroup(quadriFeatureItem.Name);
				if (this.m_renderTarget.OccFilter != null)
				{
					// The offset is zeroed for each feature, so an offset from an earlier feature
					// does not carry over.
					this.m_renderTarget.OccFilter.RenderOffset = default(Point3D);
				}
			}
			return true;
		}
		public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
		{
			RenderHandlerBase.m_Log.Debug("End RenderObject");
			if (item != null)
			{
				// The as-cast passes null to WriteAttributes when the item is not a
				// QuadriFeatureItem.
				this.m_renderTarget.WriteAttributes(item as QuadriFeatureItem);
				this.m_renderTarget.EndGroup();
			}
			// Cancellation is checked only after the current feature's group has been closed.
			if (this.m_renderTarget.ProgressItem.CancellationPending)
			{
				this.m_renderTarget.CancelExport();
			}
		}
		public override void EndRendering()
		{
			// This needs BeginRendering to have run, because it uses m_renderTarget before
			// clearing it.
			this.m_renderTarget.ProgressItem.EndSubprocess();
			this.m_renderTarget = null;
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
				return "Pdf3D Polygon Of Trees render handler";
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
		protected readonly List<uint> m_Indexes;
		protected DrawPrimitiveType m_primitiveType;
		protected readonly Hashtable m_Materials;
		protected readonly Hashtable m_Meshes;
		private uint m_idTransparentMat;
		private Bitmap m_imgCanvas;
		private unsafe byte* m_bufferCanvas;
		private int _w;
		private int _h;
		private readonly Random _rnd;
		private unsafe global::PRCmaterial* material2;
	}
}
