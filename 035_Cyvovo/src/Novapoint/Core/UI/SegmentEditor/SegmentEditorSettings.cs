namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	/// <summary>
	/// The segment editor's settings kept for the user: how many selected objects it loads at most.
	/// </summary>
	[System.Runtime.CompilerServices.CompilerGenerated()]
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
	internal sealed partial class SegmentEditorSettings : global::System.Configuration.ApplicationSettingsBase
	{
		private static SegmentEditorSettings defaultInstance = ((SegmentEditorSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SegmentEditorSettings())));

		public static SegmentEditorSettings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("1000")]
		public int MaximumObjectToDisplay
		{
			get
			{
				return ((int)(this["MaximumObjectToDisplay"]));
			}
			set
			{
				this["MaximumObjectToDisplay"] = value;
			}
		}
	}
}
