namespace Cyvovo.Novapoint.Core.PresentAs
{
	using log4net;
    using Novapoint.Core.UI.AlignmentDrawingAttributes;
    using Novapoint.Core.UI.AlignmentOSGRenderPlugin;
    using Novapoint.Core.UI.CadStyles;
    using Novapoint.Core.UI.CorridorDrawingAttributes;
    using Novapoint.Core.UI.CutFillHeatMapDrawingAttributes;
    using Novapoint.Core.UI.OSGRenderPlugin;
    using Novapoint.Core.UI.OSGSectionWindows;
    using Novapoint.Core.UI.ObjectRenderProcessing;
    using Novapoint.Core.UI.StyleOSGRenderPlugIn;
    using Novapoint.Core.UI.SymbolsOSGRenderPlugIn;
    using Novapoint.Core.UI.ThicknessHeatMapDrawingAttributes;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Math;
    using Cyvovo.Core.UI.GraphicsSystem;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using Cyvovo.Novapoint;
}
