/*
 * Polygon filter that holds tree drawing attributes and its own random generator. Process always
 * throws, so the filter only takes part in rendering through draw calls from a preceding filter or
 * a subclass.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

internal class RandomizeTreesInPolygon2DFilter : ExtractPolygonFilter
{
    private PolygonOfTreesDrawingAttrs m_PolygonOfTreesAttrs;

	/// <summary>
	/// One generator per filter instance, shared with subclasses.
	/// </summary>
	protected Random m_Random = new Random();

	public RandomizeTreesInPolygon2DFilter() : base()
	{
	}


	public override void Process(IObjectItem objectItem, RenderArgs args)
	{
		throw new InvalidOperationException("This filter cannot be used directly. Please attach it to              " +
			"another one that provides the polygon DrawPrimitive to it              " + 
			"(e.g. QuadriToDrawPrimitiveFilter). Or, implement the data              " + 
			"filling in your subclass.");
	}

	public PolygonOfTreesDrawingAttrs DrawingAttrs 
	{
		// Plain field access: no default is created, so it stays null until set.
		get { return m_PolygonOfTreesAttrs; }
		set { m_PolygonOfTreesAttrs = value; }
	}
}
