/*
 * Borehole symbol handler for TrimBIM. The symbol drawing is delegated to a TrimBIM symbol handler
 * from createSymbolRenderHandler, and the per-object begin and end calls do no work here.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    internal class TrimBIMBoreholeSymbolRenderHandler : BoreholeSymbolRenderHandlerBase
    {
        public override string Description
        {
            get { return "TrimBIM Borehole Symbol render handler"; }
        }

        protected override SymbolRenderHandlerBase createSymbolRenderHandler()
        {
            return new TrimBIMSymbolRenderHandler();
        }

        /// <summary>
        /// Accepts every object without storing any per-object state.
        /// </summary>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            return true;
        }

        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
        {
        }
    }
}
