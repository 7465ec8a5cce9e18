// Stands in for DevExpress: which dock guides a panel drag offers; it keeps the ones disabled.
using System.Collections.Generic;
using DevExpress.XtraBars.Docking2010.Customization;

namespace DevExpress.XtraBars.Docking
{
    public class DockGuidesConfiguration
    {
        private readonly HashSet<DockHint> m_disabled = new HashSet<DockHint>();

        public void Disable(params DockHint[] hints)
        {
            m_disabled.UnionWith(hints);
        }

        public void Enable(params DockHint[] hints)
        {
            m_disabled.ExceptWith(hints);
        }

        public bool IsEnabled(DockHint hint)
        {
            return !m_disabled.Contains(hint);
        }
    }
}
