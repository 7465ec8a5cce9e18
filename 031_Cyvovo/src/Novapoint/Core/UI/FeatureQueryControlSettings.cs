namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// The query control's grid settings (grouping, sorting, view mode, empty rows of the task and
	/// feature type pages) and its size, kept for the user between sessions.
	/// </summary>
	[System.Runtime.CompilerServices.CompilerGenerated()]
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
	internal sealed partial class FeatureQueryControlSettings : global::System.Configuration.ApplicationSettingsBase
	{
		private static FeatureQueryControlSettings defaultInstance = ((FeatureQueryControlSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FeatureQueryControlSettings())));

		public static FeatureQueryControlSettings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool TaskHideEmpty
		{
			get
			{
				return ((bool)(this["TaskHideEmpty"]));
			}
			set
			{
				this["TaskHideEmpty"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string TaskGrouping
		{
			get
			{
				return ((string)(this["TaskGrouping"]));
			}
			set
			{
				this["TaskGrouping"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool TaskGroupAscending
		{
			get
			{
				return ((bool)(this["TaskGroupAscending"]));
			}
			set
			{
				this["TaskGroupAscending"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Name:Ascending")]
		public string TaskSorting
		{
			get
			{
				return ((string)(this["TaskSorting"]));
			}
			set
			{
				this["TaskSorting"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Compact")]
		public global::Cyvovo.Novapoint.Core.UI.QueryGridViewModes TaskViewMode
		{
			get
			{
				return ((global::Cyvovo.Novapoint.Core.UI.QueryGridViewModes)(this["TaskViewMode"]));
			}
			set
			{
				this["TaskViewMode"] = value;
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

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("600")]
		public int DialogWidth
		{
			get
			{
				return ((int)(this["DialogWidth"]));
			}
			set
			{
				this["DialogWidth"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("500")]
		public int DialogHeight
		{
			get
			{
				return ((int)(this["DialogHeight"]));
			}
			set
			{
				this["DialogHeight"] = value;
			}
		}
	}
}
