/*
 * Loads bitmap icons by name from the embedded Images resources of the executing assembly. The
 * ResourceManager is created on first access and then reused. Each named property passes its own
 * fixed key to ImagesProp, which fetches the object under Culture and casts it to Bitmap.
 */
namespace Cyvovo.Novapoint.Core
{
	using System.Drawing;

	/// <summary>
	/// Resource accessor for resource file DotNet/Resources/Images.resx
	/// </summary>
	internal class Images
	{
        #region COPY PASTE SECTION
        //READ ONLY! DO NOT TOUCH THIS CODE!
        #region CODE GENERATED STUFF
        //READ ONLY! DO NOT TOUCH THIS CODE!
		protected static global::System.Resources.ResourceManager	m_manager			= null;
		/// <summary>
		/// While this stays null, the ResourceManager looks resources up under the current UI
		/// culture.
		/// </summary>
		protected static global::System.Globalization.CultureInfo	m_resourceCulture	= null;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (m_manager == null)
				{
					m_manager = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.Resources.Images", global::System.Reflection.Assembly.GetExecutingAssembly());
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

		internal static global::System.Drawing.Bitmap ImagesProp(string index)
		{
			// A missing key gives null from GetObject, so the result is null. A resource that is
			// not a bitmap makes the cast throw.
			return ((global::System.Drawing.Bitmap)ResourceManager.GetObject(index, Culture));
		}
        #endregion

        #region NON GENERATED CODE
		/// <summary>
		/// The key must match the resource entry name exactly, or the property returns null.
		/// </summary>
		internal static global::System.Drawing.Bitmap TaskType_Default_16
        {
            get
            {
				return ImagesProp("TaskType_Default_16");
            }
        }

		internal static global::System.Drawing.Bitmap TaskType_ProjectDocument_16
		{
			get
			{
				return ImagesProp("TaskType_ProjectDocument_16");
			}
		}

		internal static global::System.Drawing.Bitmap TaskType_ProjectDocumentSet_16
		{
			get
			{
				return ImagesProp("TaskType_ProjectDocumentSet_16");
			}
		}

		internal static global::System.Drawing.Bitmap TaskType_ProjectDocumentRoot_16
		{
			get
			{
				return ImagesProp("TaskType_ProjectDocumentRoot_16");
			}
		}
        #endregion


        #region GENERATED CODE
        #endregion
    }
}
