// Stands in for DevExpress: the texts of a dock manager's menus, by id; texts are added to it by AddString.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Docking
{
    public class DockManagerLocalizer
    {
        private readonly Dictionary<DockManagerStringId, string> m_strings = new Dictionary<DockManagerStringId, string>
        {
            { DockManagerStringId.CommandFloat, "Float" },
            { DockManagerStringId.CommandDock, "Dock" },
            { DockManagerStringId.CommandDockAsTabbedDocument, "Dock as Tabbed Document" },
            { DockManagerStringId.CommandAutoHide, "Auto Hide" },
            { DockManagerStringId.CommandHide, "Hide" },
            { DockManagerStringId.CommandClose, "Close" }
        };

        public static DockManagerLocalizer Active { get; set; } = new DockManagerLocalizer();

        /// <summary>
        /// Not virtual here, unlike DevExpress, so a derived localizer can change texts only
        /// through AddString.
        /// </summary>
        public string GetLocalizedString(DockManagerStringId id)
        {
            return m_strings.TryGetValue(id, out var text) ? text : null;
        }

        protected void AddString(DockManagerStringId id, string text)
        {
            m_strings[id] = text;
        }
    }
}
