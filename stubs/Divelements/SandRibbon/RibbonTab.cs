// Stands in for Divelements SandRibbon: a tab of the ribbon, showing its chunks.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A ribbon tab: the control that shows its chunks side by side while it is selected.</summary>
    public class RibbonTab : WidgetHostControl
    {
        private readonly StripLayout m_Chunks = new StripLayout();

        public RibbonTab()
        {
        }

        public RibbonTab(string text)
        {
            Text = text;
        }

        /// <summary>The chunks of the tab, in order.</summary>
        public WidgetCollection Chunks
        {
            get { return m_Chunks.Items; }
        }

        /// <summary>The reference of the editing context the tab belongs to; empty for an always-shown tab.</summary>
        public string EditingContextReference { get; set; }

        internal override IEnumerable<WidgetBase> RootWidgets
        {
            get { yield return m_Chunks; }
        }

        /// <summary>A tab's shortcuts work while its ribbon shows it among its tabs, selected or not.</summary>
        internal override IEnumerable<WidgetBase> ShortcutRoots
        {
            get
            {
                if (Parent is Ribbon ribbon && ribbon.ShownTabs.Contains(this))
                    yield return m_Chunks;
            }
        }

        internal override void ArrangeWidgets(RenderingContext context, Rectangle client)
        {
            var size = m_Chunks.Measure(context);
            m_Chunks.Arrange(context, new Rectangle(client.X + 2, client.Y, size.Width, client.Height));
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            (Parent as Ribbon)?.Invalidate(true);
        }
    }
}
