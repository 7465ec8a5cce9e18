/*
 * Supplies the render system with the handler factories for 3D PDF output, and claims only targets
 * that are Pdf3DRenderTarget instances. The factory list is built once, on first need, in a fixed
 * order, and reused after that. Default drawing attributes are given only for the polygon-of-trees
 * handler type, which is found by its position in that list.
 */
using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;
namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;
public class Pdf3DRenderPlugin : RenderPluginBase
{
	public override bool AppliesTo(IRenderTarget target)
	{
		return target as Pdf3DRenderTarget != null;
	}

	public Pdf3DRenderPlugin()
	{
	}

	public override DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType)
	{
		ensureFactoriesInitialized();
		// Index 9 is the tenth factory added in ensureFactoriesInitialized. Reordering those Add
		// calls would make this cast fail.
		Pdf3DPolygonOfTreesRenderHandlerFactory factory = (Pdf3DPolygonOfTreesRenderHandlerFactory)m_Factories[9];
		if (factory.RenderHandlerType == renderHandlerType)
		{
			return factory.DefaultDrawingAttributes;
		}
		// Any other handler type, including null, gets null.
		return null;
	}

	protected override void ensureFactoriesInitialized()
	{
		// Any non-empty list counts as initialized, so the factories are built once. An empty list
		// is rebuilt.
		if (m_Factories != null && m_Factories.Count > 0)
		{
			return;
		}
		m_Factories = new List<IRenderHandlerFactory>();
		m_Factories.Add(new Pdf3DPointRenderHandlerFactory());
		m_Factories.Add(new Pdf3DLineRenderHandlerFactory());
		m_Factories.Add(new Pdf3DLineStyleRenderHandlerFactory());
		m_Factories.Add(new Pdf3DSurfaceRenderHandlerFactory());
		m_Factories.Add(new Pdf3DSolidRenderHandlerFactory());
		m_Factories.Add(new Pdf3DPatternRenderHandlerFactory());
		m_Factories.Add(new Pdf3DColorStripeRenderHandlerFactory());
		m_Factories.Add(new Pdf3DTextRenderHandlerFactory());
		m_Factories.Add(new Pdf3DSymbolRenderHandlerFactory());
		m_Factories.Add(new Pdf3DPolygonOfTreesRenderHandlerFactory());
		m_Factories.Add(new Pdf3DAlignmentRenderHandlerFactory());
	}
}
