namespace Cyvovo.Core.IO
{
	internal class ImExXmlTags
	{
		#region Public const

		public const string TAG_ADAPTER = "Adapter";

		public const string TAG_ASSEMBLIES = "Assemblies";

		public const string TAG_FILE = "File";

		public const string TAG_READER = "Reader";
		public const string TAG_WRITER = "Writer";

		public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
		public const string TAG_ATTRIBUTE_ENABLED = "Enabled";

		public const string TAG_TYPEREGISTRY = "TypeRegistry";
		public const string TAG_ATTRIBUTE_TYPEREGISTRY_ID = "TypeRegistryID";

		public const string TAG_FEATURECOMPARISON = "FeatureComparison";


		public const string TAG_FORMATPRIORITY = "FormatPriority";
		public const string TAG_ATTRIBUTE_FORMATPRIORITYVALUE = "FormatPriorityValue";

		public const string TAG_FILESIZE_WARNING_LIMIT = "FileSizeWarningLimit";
		public const string TAG_FILESIZE_WARNING_LIMITVALUE = "FileSizeWarningLimitValue";

		public const string TAG_SUPPORTED_READER_VERSIONS = "SupportedReaderVersions";
		public const string TAG_SUPPORTED_WRITER_VERSIONS = "SupportedWriterVersions";
		public const string TAG_VERSION = "Version";
		#endregion

		#region

		/// <summary>
		/// Convert a config.xml file name to a dll name file name.
		/// </summary>
		/// <param name="configName">
		/// The file name of a Adapter config.xml file.
		/// </param>
		/// <returns>
		/// The file name of the official dll file name.
		/// </returns>
		/// <example>"FileAdapter.Config.xml" returns "FileAdapter.dll"</example>
		public static string Config2DllName(string configName)
		{
			string dllName = configName;
			// The search ignores case. The suffix is kept only when it does not start at position
			// 0, so "FileAdapter.Config.xml" becomes "FileAdapter.Config.dll".
			int index = configName.LastIndexOf("config.xml", System.StringComparison.OrdinalIgnoreCase);
			if (0 < index)
			{
				// Only the text "config.xml" is replaced. The dot in front of it and anything
				// after the match are handled by Substring.
				dllName = configName.Substring(0, index);
				dllName += "dll";
			}
			return dllName;
		}

		/// <summary>
		/// Convert an official DLL name to the name of its Adapter config.xml file.
		/// </summary>
		/// <param name="dllName">
		///  A Adapter dll file without path.
		/// </param>
		/// <returns>
		/// The file name of the Adapter config.xml file.
		/// </returns>
		/// <example>"FileAdapter.dll" returns "FileAdapter.Config.xml"</example>
		public static string Dll2ConfigName(string dllName)
		{
			string configName = dllName;
			// The search ignores case. A name with nothing before ".dll", or with no ".dll", is
			// returned unchanged.
			int index = dllName.LastIndexOf(".dll", System.StringComparison.OrdinalIgnoreCase);
			if (0 < index)
			{
				configName = dllName.Substring(0, index);
				configName += ".Config.xml";
			}
			return configName;
		}

		#endregion
	}
}
