namespace Cyvovo.Novapoint.Core.UI
{
	[System.Runtime.CompilerServices.CompilerGenerated()]
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
	internal sealed partial class ServerFeatureQueryControlSettings : global::System.Configuration.ApplicationSettingsBase
	{
		private static ServerFeatureQueryControlSettings defaultInstance = ((ServerFeatureQueryControlSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ServerFeatureQueryControlSettings())));

		public static ServerFeatureQueryControlSettings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool FeatureTypeHideEmpty
		{
			get
			{
				return ((bool)(this["FeatureTypeHideEmpty"]));
			}
			set
			{
				this["FeatureTypeHideEmpty"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("FeatureTypeGroup")]
		public string FeatureTypeGrouping
		{
			get
			{
				return ((string)(this["FeatureTypeGrouping"]));
			}
			set
			{
				this["FeatureTypeGrouping"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool FeatureTypeGroupAscending
		{
			get
			{
				return ((bool)(this["FeatureTypeGroupAscending"]));
			}
			set
			{
				this["FeatureTypeGroupAscending"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Name:Ascending")]
		public string FeatureTypeSorting
		{
			get
			{
				return ((string)(this["FeatureTypeSorting"]));
			}
			set
			{
				this["FeatureTypeSorting"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Compact")]
		public global::Cyvovo.Novapoint.Core.UI.QueryGridViewModes FeatureTypeViewMode
		{
			get
			{
				return ((global::Cyvovo.Novapoint.Core.UI.QueryGridViewModes)(this["FeatureTypeViewMode"]));
			}
			set
			{
				this["FeatureTypeViewMode"] = value;
			}
		}
	}
}
