// Stands in for DevExpress: the texts of the bars' own menus, by id.
using System.Collections.Generic;

namespace DevExpress.XtraBars.Localization
{
    public class BarLocalizer
    {
        private readonly Dictionary<BarString, string> m_strings = new Dictionary<BarString, string>
        {
            { BarString.CustomizeButton, "Customize..." },
            { BarString.AddOrRemove, "Add or Remove Buttons" }
        };

        public static BarLocalizer Active { get; set; } = new BarLocalizer();

        public virtual string GetLocalizedString(BarString id)
        {
            return m_strings.TryGetValue(id, out var text) ? text : id.ToString();
        }
    }
}
