using System;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Chooses the controls the main window is built with: the DevExpress ribbon and dock
    /// windows, or the Divelements ones. The application setting "DevExpressRibbonAndWindows"
    /// (true or false) decides; without it the Divelements controls are used.
    /// </summary>
    public static class DevExpressMigrationSwitch
    {
        private const string SettingName = "DevExpressRibbonAndWindows";
        private static bool? m_UseDevExpress;

        public static bool isDevExpressRibbonAndWindows()
        {
            if (!m_UseDevExpress.HasValue)
            {
                bool useDevExpress;
                m_UseDevExpress = bool.TryParse(System.Configuration.ConfigurationManager.AppSettings[SettingName], out useDevExpress) && useDevExpress;
            }
            return m_UseDevExpress.Value;
        }
    }
}
