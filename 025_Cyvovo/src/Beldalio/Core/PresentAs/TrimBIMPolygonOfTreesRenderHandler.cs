/*
 * Draws trees as textured TrimBIM point symbols, sharing one symbol handler per size bucket. A
 * handler is begun once when its size is first seen and ended in EndRendering. For each object, a
 * handler's point primitive is opened on its first tree and closed in EndRenderObject, so trees of
 * one size within an object share one primitive. BeginRenderObject must run before RenderTree,
 * because the stored object item is the per-object key.
 */
using System.Collections.Generic;
using Tekla.Common.Geometry;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMPolygonOfTreesRenderHandler : PolygonOfTreesRenderHandlerBase
	{
		private IObjectItem m_ObjectItem;
		private RenderArgs m_Args;
		private TraversalType m_TraversalType;
		private IRenderTarget m_RenderTarget;
		/// <summary>
		/// Size key to symbol handler; an entry lives for the whole rendering pass.
		/// </summary>
		private Dictionary<int, TrimBIMSymbolRenderHandler> m_SymbolHandlersBySize = new Dictionary<int, TrimBIMSymbolRenderHandler>();
		/// <summary>
		/// Object to the handlers whose point primitive is open for it; an entry is removed in
		/// EndRenderObject.
		/// </summary>
		private Dictionary<IObjectItem, List<TrimBIMSymbolRenderHandler>> m_SymbolHandlersByObject = new Dictionary<IObjectItem, List<TrimBIMSymbolRenderHandler>>();

		public TrimBIMPolygonOfTreesRenderHandler() : base() {}

		public override string Description
		{
			get { return "PolygonOfTrees render handler for TrimBIM"; }
		}

		public override void BeginRendering(IRenderTarget renderTarget)
		{
			m_RenderTarget = renderTarget;
		}

		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			m_ObjectItem = objectItem;
			m_Args = args;
			m_TraversalType = traversalType;
			return true;
		}

		protected override void RenderTree(Point3D treeLocation, double treeWidth, double treeHeight)
		{
			// The larger dimension in tenths, truncated: width 3.2 and height 5.47 give key 54.
			// Any tree whose larger side also truncates to 54 reuses this handler, along with the
			// first tree's width and height.
			var key = (int)(System.Math.Max(treeWidth, treeHeight) * 10); // cheap proxy for hash with very small, but non zero, risk of collision
			if (!m_SymbolHandlersBySize.ContainsKey(key))
			{
				var handler = new TrimBIMSymbolRenderHandler();
				handler.DrawingRuleNode = this.DrawingRuleNode;
				m_SymbolHandlersBySize[key] = handler;

				handler.DrawAttrs.TextureFile = this.DrawAttrs.TexturePath;
				handler.DrawAttrs.IsInWorldUnits = true;
				handler.DrawAttrs.AbsoluteHeight = treeHeight;
				handler.DrawAttrs.AbsoluteWidth = treeWidth;

				handler.BeginRendering(m_RenderTarget);
			}

			var symbolHandler = m_SymbolHandlersBySize[key];

			// Called for every tree, not once per object; if it returns false, the tree is
			// skipped.
			if (!symbolHandler.BeginRenderObject(m_ObjectItem, m_Args, m_TraversalType))
				return;

			if (!m_SymbolHandlersByObject.ContainsKey(m_ObjectItem))
			{
				var list = new List<TrimBIMSymbolRenderHandler>();
				m_SymbolHandlersByObject[m_ObjectItem] = list;
			}

			var usedSymbolHandlers = m_SymbolHandlersByObject[m_ObjectItem];

			// Opens the point primitive only on this handler's first tree for the object; later
			// trees just add vertices to it.
			if (!usedSymbolHandlers.Contains(symbolHandler))
			{
				symbolHandler.beginDrawPrimitive(DrawPrimitiveType.ePoints);
				usedSymbolHandlers.Add(symbolHandler);
			}

			symbolHandler.vertex3D(treeLocation.X, treeLocation.Y, treeLocation.Z);
		}

		public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
		{
			// Objects that produced no trees have nothing to close.
			if (!m_SymbolHandlersByObject.ContainsKey(objectItem))
				return;

			foreach (var handler in m_SymbolHandlersByObject[objectItem])
			{
				handler.endDrawPrimitive();
				handler.EndRenderObject(m_ObjectItem, m_TraversalType);
			}

			m_SymbolHandlersByObject.Remove(objectItem);
		}

		/// <summary>
		/// Ends each size handler exactly once, after every object's primitives have been closed.
		/// </summary>
		public override void EndRendering()
		{
			foreach (var handler in m_SymbolHandlersBySize.Values)
			{
				handler.EndRendering();
			}
		}
	}
}
