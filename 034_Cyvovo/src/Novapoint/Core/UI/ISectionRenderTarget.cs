using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// A render target that draws sections: the objects as the sections of its section model cut them, one
    /// section at a time.
    /// </summary>
    public interface ISectionRenderTarget : IRenderTarget
    {
        /// <summary>The sections drawn.</summary>
        ISectionModel SectionModel { get; }

        /// <summary>The index of the section being drawn.</summary>
        int CurrentSectionIndex { get; set; }
    }
}
