// Stands in for Divelements SandRibbon: what the ribbon, its tabs and the status bar share.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>The form the ribbon belongs to and the renderer every ribbon control draws with.</summary>
    public class RibbonManager : Component
    {
        private readonly List<WidgetHostControl> m_Hosts = new List<WidgetHostControl>();
        private RibbonRenderer m_Renderer = new Office2007Renderer();
        private Form m_OwnerForm;

        /// <summary>The form of the ribbon; the shortcut keys of the widgets work in it.</summary>
        public Form OwnerForm
        {
            get { return m_OwnerForm; }
            set
            {
                if (m_OwnerForm != null)
                    m_OwnerForm.KeyDown -= OwnerFormKeyDown;
                m_OwnerForm = value;
                if (value != null)
                {
                    value.KeyPreview = true;
                    value.KeyDown += OwnerFormKeyDown;
                }
            }
        }

        internal void Register(WidgetHostControl host)
        {
            if (!m_Hosts.Contains(host))
                m_Hosts.Add(host);
        }

        internal void Unregister(WidgetHostControl host)
        {
            m_Hosts.Remove(host);
        }

        /// <summary>Activates the enabled widget whose shortcut was pressed.</summary>
        private void OwnerFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.None || e.Handled)
                return;
            foreach (var host in m_Hosts.ToList())
            {
                var widget = Flatten(host.ShortcutRoots).FirstOrDefault(w => w.Shortcut == e.KeyData && w.Enabled && w.Visible);
                if (widget == null)
                    continue;
                widget.PerformActivate();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
        }

        private static IEnumerable<WidgetBase> Flatten(IEnumerable<WidgetBase> roots)
        {
            var pending = new Stack<WidgetBase>(roots);
            var seen = new HashSet<WidgetBase>();
            while (pending.Count > 0)
            {
                var widget = pending.Pop();
                if (widget == null || !seen.Add(widget))
                    continue;
                yield return widget;
                if (widget is ParentWidgetBase parent)
                    foreach (var child in parent.Items)
                        pending.Push(child);
                if (widget is Button button && button.PopupWidget != null)
                    pending.Push(button.PopupWidget);
            }
        }

        public RibbonRenderer Renderer
        {
            get { return m_Renderer; }
            set { m_Renderer = value ?? new Office2007Renderer(); OwnerForm?.Invalidate(true); }
        }

        /// <summary>
        /// Stored only: nothing in this stub reads it, so the quick access tool bar offers no
        /// customization menu, unlike SandRibbon, where this value turns that customization on.
        /// </summary>
        public RibbonCustomizationType Customization { get; set; }
    }
}
