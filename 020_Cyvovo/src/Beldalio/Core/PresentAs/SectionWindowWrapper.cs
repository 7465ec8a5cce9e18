using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// A section window (cross or long section) of the DWG export: a graphical window that renders sections.
    /// </summary>
    public class SectionWindowWrapper
    {
        private SectionWindowWrapper(ISectionRenderTarget window)
        {
            Window = window;
        }

        /// <summary>The window as the section render target it is.</summary>
        public ISectionRenderTarget Window { get; }

        /// <summary>The number of sections the window shows.</summary>
        public int NumSections
        {
            get { return Window.SectionModel != null ? (int)Window.SectionModel.NumSections() : 0; }
        }

        /// <summary>The wrapper of a section window; null for any other window.</summary>
        public static SectionWindowWrapper Create(UiWindowBase window)
        {
            var section = window as ISectionRenderTarget;
            return section == null ? null : new SectionWindowWrapper(section);
        }

        /// <summary>Whether the window shows cross sections.</summary>
        public static bool IsCrossSection(GraphicalWindow window)
        {
            return window is ISectionRenderTarget && window.GetType().Name.Contains("CrossSection");
        }

        /// <summary>Whether the window shows a long section.</summary>
        public static bool IsLongSection(GraphicalWindow window)
        {
            return window is ISectionRenderTarget && window.GetType().Name.Contains("LongSection");
        }
    }
}
