/*
 * Reuses the default OSG line presenter unchanged except for the render handler id it returns,
 * which names a chainage-specific OpenGL handler.
 */
namespace Cyvovo.Beldalio.Core.PresentAs {
    using Cyvovo.Core.Math;
    using Cyvovo.Core.UI.ObjectRenderSystem;
    
    
    internal class ChainageOpenGLPresenter : DefaultOSGLinePresenter {
        
        public ChainageOpenGLPresenter() {
        }

        public override string RenderHandlerClassId {
            get {
                return "ChainageOpenGLHandler, Beldalio.Core.UI.ChainageOpenGLRenderPlugin";
            }
        }
    }
}
