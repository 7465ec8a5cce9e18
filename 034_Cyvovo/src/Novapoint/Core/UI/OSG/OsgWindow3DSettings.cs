/*
 * Holds the 3D view's per-user settings through the .NET application settings system. One shared,
 * synchronized instance is reached through Default, and it has three typed properties. Each
 * property reads and writes the base class's named value store and starts from the default text in
 * its attribute. Window3D reads BackgroundColor when it is constructed.
 */
namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The settings of the 3D view (<see cref="Window3D"/>), kept for the user between sessions: its
    /// background colour, whether objects without heights are shown, and the height they are given.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed partial class OsgWindow3DSettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that calls from several threads are serialized, and
        /// every caller shares this one object.
        /// </summary>
        private static OsgWindow3DSettings defaultInstance = ((OsgWindow3DSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new OsgWindow3DSettings())));

        public static OsgWindow3DSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public global::System.Drawing.Color BackgroundColor
        {
            get
            {
                // The key must match the property name. When no user value has been saved, the
                // attribute text Black is converted to a Color.
                return ((global::System.Drawing.Color)(this["BackgroundColor"]));
            }
            set
            {
                // The new value is kept in memory until Save is called on the settings object.
                this["BackgroundColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public string ShowFeaturesWithUndefinedZ
        {
            get
            {
                // This setting is stored as text rather than a bool. With nothing saved it returns
                // the string false, so callers must compare or parse the text.
                return ((string)(this["ShowFeaturesWithUndefinedZ"]));
            }
            set
            {
                this["ShowFeaturesWithUndefinedZ"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double UndefinedZSubstitute
        {
            get
            {
                // With nothing saved, the attribute text 0 is converted and the property returns
                // 0.0.
                return ((double)(this["UndefinedZSubstitute"]));
            }
            set
            {
                this["UndefinedZSubstitute"] = value;
            }
        }
    }
}
