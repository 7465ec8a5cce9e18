/*
 * Renders road alignments into a 3D PDF target by passing geometry to one line handler and labels
 * to one text handler. The clothoid, straight-segment and arc initializers point at the
 * chainage-line and text handlers, so all three element kinds share those two instances.
 * BeginRendering must run first because it captures the Pdf3DRenderTarget. BeginRenderObject then
 * sets the target centre for each feature, opens a group named after the drawing rule and forwards
 * the call to both child handlers, and EndRenderObject forwards the matching end calls.
 * EndRendering drops the target reference.
 */
using log4net;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
	public class Pdf3DAlignmentRenderHandler : AlignmentRenderHandlerBase
	{
		/// <summary>
		/// Clothoids get no handler of their own; they reuse whatever ChainageLineRenderHandler
		/// returns, the same instance that line segments and arcs use.
		/// </summary>
		protected override void initializeClothoidRenderHandler()
		{
			this.m_ClothoidRenderHandler = this.ChainageLineRenderHandler;
		}
		protected override void initializeClothoidTextRenderHandler()
		{
			this.m_ClothoidTextRenderHandler = this.TextRenderHandler;
		}
		protected override void initializeLineSegmentRenderHandler()
		{
			this.m_LineSegmentRenderHandler = this.ChainageLineRenderHandler;
		}
		protected override void initializeLineSegmentTextRenderHandler()
		{
			this.m_LineSegmentTextRenderHandler = this.TextRenderHandler;
		}
		protected override void initializeArcRenderHandler()
		{
			this.m_ArcRenderHandler = this.ChainageLineRenderHandler;
		}
		protected override void initializeArcTextRenderHandler()
		{
			this.m_ArcTextRenderHandler = this.TextRenderHandler;
		}
		/// <summary>
		/// This is the only line handler constructed here; the element initializers above alias it
		/// through the ChainageLineRenderHandler property.
		/// </summary>
		protected override void initializeChainageLinesRenderHandler()
		{
			this.m_ChainageLinesRenderHandler = new Pdf3DLineRenderHandler();
		}
		protected override void initializeTextRenderHandler()
		{
			this.m_TextRenderHandler = new Pdf3DTextRenderHandler();
		}
		public Pdf3DAlignmentRenderHandler()
		{
		}
		public override void BeginRendering(IRenderTarget renderTarget)
		{
			RenderHandlerBase.m_Log.Debug("Begin Rendering PDF Render Handler for Alignment");
			// Later methods use m_renderTarget without a check, so this must run before any
			// BeginRenderObject call.
			this.m_renderTarget = ( renderTarget as Pdf3DRenderTarget );
			// A missing rule node is only logged here; BeginRenderObject then returns false for
			// every object.
			if (base.DrawingRuleNode == null)
			{
				RenderHandlerBase.m_Log.Error("Rule Node not found for Line RenderHandler");
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			RenderHandlerBase.m_Log.Debug("Begin RenderObject Alignment");
			if (base.DrawingRuleNode == null)
			{
				return false;
			}
			QuadriFeatureItem quadriFeatureItem = objectItem as QuadriFeatureItem;
			if (quadriFeatureItem != null && base.DrawingRuleNode != null)
			{
				RenderHandlerBase.m_Log.DebugFormat("PDF : Rule Node= {0} -> Feat: {1} - {2}", base.DrawingRuleNode.Text, quadriFeatureItem.FeatureTypeName, quadriFeatureItem.Name);
				// Center is reset for each feature from its model's bounding-box centre before the
				// group is opened.
				Point3D boundingBox = ( quadriFeatureItem.Model.BoundingBox ).Center;
				this.m_renderTarget.Center = boundingBox;
				this.m_renderTarget.StartGroup(base.DrawingRuleNode.Text);
			}
			// Both child handlers are started for every object that passes the rule-node check,
			// including objects that are not a QuadriFeatureItem.
			this.m_ChainageLinesRenderHandler.BeginRenderObject(objectItem, args, traversalType);
			this.m_TextRenderHandler.BeginRenderObject(objectItem, args, traversalType);
			return true;
		}
		public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
		{
			RenderHandlerBase.m_Log.Debug("End RenderObject");
			// This uses the same guard as BeginRenderObject, so child handlers get End calls under
			// the same condition as their Begin calls.
			if (base.DrawingRuleNode != null)
			{
				this.m_ChainageLinesRenderHandler.EndRenderObject(item, traversalType);
				this.m_TextRenderHandler.EndRenderObject(item, traversalType);
			}
		}
		public override void EndRendering()
		{
			this.m_renderTarget = null;
		}
		/// <summary>
		/// When A_0 is true, OnDispose runs and the finally block still calls base.Dispose(true) if
		/// it throws; the return keeps the finalizer branch from also running. When A_0 is false,
		/// only OnFinalize and base.Dispose(false) run.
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
				return "Pdf3D Alignment render handler";
			}
		}
		public override AlignmentRenderHandlerBase.RenderModeType RenderMode
		{
			get
			{
				// Full is the render mode this handler reports to the base class.
				return AlignmentRenderHandlerBase.RenderModeType.Full;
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
		private DrawPrimitiveType m_primitiveType;
	}
}
