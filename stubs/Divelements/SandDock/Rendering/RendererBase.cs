// Stands in for Divelements SandDock (TD.SandDock): the colors the dock containers and tabs are drawn in.
using System.Drawing;

namespace TD.SandDock.Rendering
{
    /// <summary>Gives the colors of the dock containers, title bars and tabs.</summary>
    public abstract class RendererBase
    {
        public virtual Color BackgroundColor
        {
            get { return SystemColors.Control; }
        }

        public virtual Color TitleColor
        {
            get { return SystemColors.ActiveCaption; }
        }

        public virtual Color TitleTextColor
        {
            get { return SystemColors.ActiveCaptionText; }
        }
    }
}
