namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The settings the OSG views share, kept for the user between sessions: whether the views render
    /// asynchronously (tools that build or share the model turn it off while they run and set it back).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    public sealed partial class OsgCommonSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static OsgCommonSettings defaultInstance = ((OsgCommonSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new OsgCommonSettings())));

        public static OsgCommonSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AsynchronousRenderingEnabled
        {
            get
            {
                return ((bool)(this["AsynchronousRenderingEnabled"]));
            }
            set
            {
                this["AsynchronousRenderingEnabled"] = value;
            }
        }
    }
}
