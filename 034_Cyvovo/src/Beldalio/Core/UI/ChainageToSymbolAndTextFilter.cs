/*
 * Mirrors text annotations as symbols. Every draw call goes on to TextRH as a text primitive,
 * while the vertex positions of the whole object are buffered. When the object ends, the buffer is
 * replayed to SymbolRH as one POINTS primitive, using the render args and visitor id captured
 * earlier, so each text position also gets a symbol.
 */
using Beldalio.Core.QuadriModel;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    /// This filter is mostly used to "duplicate" a text like
    /// a (chainage) annotation to also a symbol. In other words,
    /// the filter renders a symbol at each position of the text.
    ///
    /// The filter also renders the text.
    internal class ChainageToSymbolAndTextFilter : RenderFilter
	{
		/// <summary>
		/// Receives the replayed POINTS primitive once per object; when null, no symbols are drawn,
		/// and a null TextRH likewise skips the text.
		/// </summary>
		public SymbolRenderHandlerBase SymbolRH;
		public TextRenderHandlerBase TextRH;

		/// <summary>
		/// Captured in BeginRenderObject because EndRenderObject gets no args but must pass them to
		/// SymbolRH.BeginRenderObject.
		/// </summary>
		private RenderArgs m_Args;

		/// <summary>
		/// Holds every vertex of the current object across all primitives and visitors; it is
		/// cleared only at the start of each object.
		/// </summary>
		private readonly List<Point3D> m_Vertices = new List<Point3D>();

		/// <summary>
		/// Only the most recent visitor id is kept, so with several visitors per object the symbols
		/// are replayed under the last one.
		/// </summary>
		private string m_VisitorId;
		private DrawPrimitiveType m_PrimitiveType;

		/// Not to be used directly!
		public override void Process(IObjectItem objectItem, RenderArgs args)
		{
			// The filter works only when an upstream filter drives it through the draw calls
			// below.
			throw new System.Exception("Cant be called directly");
		}		

		#region QuadriDraw API ...

		public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			if (null != TextRH)
				TextRH.BeginRenderObject(objectItem, args, traversalType);

			m_Args = args;
			// Without this clear, the previous object's positions would receive symbols again.
			m_Vertices.Clear();

			return true;
		}

		public override bool BeginDrawVisitor(string visitorId)
		{
			if (null != TextRH)
				TextRH.BeginDrawVisitor(visitorId);

			m_VisitorId = visitorId;

			return true;
		}

		public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
		{
			m_PrimitiveType = primitiveType;

			if (null != TextRH)
				TextRH.beginDrawPrimitive(DrawPrimitiveType.TEXT);
		}

		public override void vertex3D(double x, double y, double z)
		{
			if (null != TextRH)
				TextRH.vertex3D(x, y, z);

			Point3D pt = new Point3D(x, y, z);
			m_Vertices.Add(pt);
		}
		
		public override void textString(string text)
		{
			if (null != TextRH)
				TextRH.textString(text);
		}

		public override void endDrawPrimitive()
		{
			if (null != TextRH)
				TextRH.endDrawPrimitive();

			if (null != SymbolRH)
				SymbolRH.endDrawPrimitive();
		}

		public override void EndDrawVisitor(string visitorId)
		{
			if (null != SymbolRH)
				SymbolRH.EndDrawVisitor(visitorId);

			if (null != TextRH)
				TextRH.EndDrawVisitor(visitorId);
		}

		/// <summary>
		/// Example: two annotations at A and B give m_Vertices {A, B}. SymbolRH then gets begin
		/// object, begin visitor, POINTS with A and B, and the matching ends, which draws two
		/// symbols. The symbols are finished before the text handler's object is ended.
		/// </summary>
		public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
		{
			if (null != SymbolRH)
			{
				SymbolRH.BeginRenderObject(objectItem, m_Args, traversalType);
				SymbolRH.BeginDrawVisitor(m_VisitorId);
				SymbolRH.beginDrawPrimitive(DrawPrimitiveType.POINTS);
				
				foreach (Point3D pt in m_Vertices){
					SymbolRH.vertex3D(pt.X, pt.Y, pt.Z);
				}

				SymbolRH.endDrawPrimitive();
				SymbolRH.EndDrawVisitor(m_VisitorId);
				SymbolRH.EndRenderObject(objectItem, traversalType);
			}

			if (null != TextRH)
				TextRH.EndRenderObject(objectItem, traversalType);
		}

		#endregion		
	}
}
