/*
 * Holds a single drawing setting, a sideways offset, which Reset sets to its default and which
 * appears in a property grid as one item through SubItemConverter.
 */
namespace Cyvovo.Novapoint.Core.UI
{
    using Cyvovo.Core.UI.ObjectRenderSystem;
    using System.ComponentModel;
    using System.Drawing.Design;

    [TypeConverter(typeof(Cyvovo.Core.UI.ObjectRenderSystem.SubItemConverter))]
    public class LocationalDrawingAttrs
    {
        /// <summary>
        /// Zero until Reset runs, since the constructor leaves it unset.
        /// </summary>
        private double m_SideOffset;
        public LocationalDrawingAttrs()
        {
        }

        public virtual void Reset()
        {
            // 0.5f widens exactly to 0.5 as a double.
            this.m_SideOffset = 0.5f;
        }

        [Cyvovo.Core.Configuration.LocalizableDescription("Desc_SideOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        [VisualHint.SmartPropertyGrid.SortedProperty(1)]
        [Cyvovo.Core.Configuration.LocalizableDisplayName("SideOffset", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        public double SideOffset
        {
            get
            {
                return this.m_SideOffset;
            }
            // Any value is stored, zero or negative included, with no range check.
            set
            {
                this.m_SideOffset = value;
            }
        }

        public override string ToString()
        {
            // Empty string instead of the inherited type name.
            return "";
        }
    }
}
