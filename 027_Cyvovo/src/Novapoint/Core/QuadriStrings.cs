/*
 * Returns localized UI text from the embedded Strings resources of the executing assembly. The
 * ResourceManager is created on first access and then reused. Each named property passes its own
 * key to strings, which reads the text under the culture held by ErrorMessages.
 */
namespace Cyvovo.Novapoint.Core
{
	using System.Reflection;
	using System.Globalization;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary>
	/// Resource accessor for resource file Resources/Strings.resx
	/// </summary>
	internal class QuadriStrings
	{
        #region COPY PASTE SECTION
        //READ ONLY! DO NOT TOUCH THIS CODE!
        #region CODE GENERATED STUFF
        //READ ONLY! DO NOT TOUCH THIS CODE!
		protected static global::System.Resources.ResourceManager m_manager			= null;
		protected static global::System.Globalization.CultureInfo m_resourceCulture	= null;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (m_manager == null)
				{
					// The base name must match the embedded resource's namespace-qualified name,
					// or lookups throw a missing-resource exception.
					m_manager = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", global::System.Reflection.Assembly.GetExecutingAssembly());
				}
				return m_manager;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return m_resourceCulture;
			}
			set
			{
				m_resourceCulture = value;
			}
		}
        #endregion

        internal static string strings(string index)
		{
			// GetString returns null when no entry exists under the key for the culture or its
			// fallbacks.
			return ResourceManager.GetString(index, ErrorMessages.Culture);
		}
        #endregion

        #region NON GENERATED CODE
		/// <summary>
		/// These names feed the task type definitions of the project document, document set and
		/// root serializers. Each key must match its resource entry exactly.
		/// </summary>
		internal static string ProjectDocumentTaskSerializer_NAME
		{
			get
			{
				return strings("ProjectDocumentTaskSerializer_NAME");
			}
		}

		internal static string ProjectDocumentTaskSerializer_DESCRIPTION
		{
			get
			{
				return strings("ProjectDocumentTaskSerializer_DESCRIPTION");
			}
		}

		internal static string ProjectDocumentSetTaskSerializer_NAME
		{
			get
			{
				return strings("ProjectDocumentSetTaskSerializer_NAME");
			}
		}

		internal static string ProjectDocumentSetTaskSerializer_DESCRIPTION
		{
			get
			{
				return strings("ProjectDocumentSetTaskSerializer_DESCRIPTION");
			}
		}

		internal static string ProjectDocumentRootTaskSerializer_NAME
		{
			get
			{
				return strings("ProjectDocumentRootTaskSerializer_NAME");
			}
		}

		internal static string ProjectDocumentRootTaskSerializer_DESCRIPTION
		{
			get
			{
				return strings("ProjectDocumentRootTaskSerializer_DESCRIPTION");
			}
		}
        #endregion


        #region GENERATED CODE
        #endregion
    }
}
