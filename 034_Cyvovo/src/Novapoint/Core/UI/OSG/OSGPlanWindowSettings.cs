/*
 * User-scoped settings of the plan view, reached through one shared instance; they hold the view's
 * background colour, which defaults to White.
 */
namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The settings of the plan view (<see cref="Window2D"/>), kept for the user between sessions:
    /// its background colour.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed partial class OSGPlanWindowSettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that calls from several threads go through a
        /// lock.
        /// </summary>
        private static OSGPlanWindowSettings defaultInstance = ((OSGPlanWindowSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new OSGPlanWindowSettings())));

        public static OSGPlanWindowSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color BackgroundColor
        {
            get
            {
                // A user with no saved value gets White from the default value attribute.
                return ((global::System.Drawing.Color)(this["BackgroundColor"]));
            }
            set
            {
                // The new value stays in memory and is kept between sessions only once Save is
                // called.
                this["BackgroundColor"] = value;
            }
        }
    }
}
