using System.Configuration;

namespace PriveLia.Properties
{
    /// <summary>
    /// The designer's application settings: the profile library window's title (Dummy).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings s_default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return s_default; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Profile library")]
        public string Dummy
        {
            get { return (string)this["Dummy"]; }
        }
    }
}
