/*
 * Holds a reader class name from configuration and an enabled flag, and builds reader instances
 * from that name by reflection; the adapter base's CreateReader goes through this proxy.
 */
using System;
using System.Linq;

namespace Cyvovo.Core.IO
{
	#region Utility classes
	/// <summary>
	/// Holds the reader class id of an adapter and creates reader instances from it.
	/// </summary>
	internal class ImExFormatReaderProxy
	{
		public ImExFormatReaderProxy()
		{

		}
		
		public ImExFormatReaderProxy(string classID)
		{
			ClassID = classID;
		}
		
		#region Member variables

		private string m_ClassID = "";
		
		#endregion Member variables
		#region Accessor methods

		public string ClassID
		{
			get
			{
				return m_ClassID;
			}
			set
			{
				m_ClassID = value;
			}
		}
		#endregion Accessor methods

		/// <summary>
		/// Indicates whether the importer is available
		/// </summary>
		public bool Enabled
		{
			get
			{
				return (m_Enabled);
			}
			set
			{
				m_Enabled = value;
			}
		}

		/// <summary>
		/// Readers start disabled until configuration sets Enabled.
		/// </summary>
		private bool m_Enabled = false;

		public ImExFormatReaderBase CreateReader()
		{
			// Looked up case-insensitively without throwing, so an unknown name gives null; a type
			// that is not a reader also ends as null through the as cast.
			Type type = Type.GetType(ClassID, false, true);

			if (null != type)
			{
				return type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as ImExFormatReaderBase;
			}
			return null;
		}

		internal ImExAdapterManager AdapterManager
		{
			get
			{
				// Resolved from the service manager on each access; the as cast gives null for a
				// service of another type.
				IService service = ServiceManager.Instance.GetService(typeof(ImExAdapterManager));
				return service as ImExAdapterManager;
			}
		}
	}
	#endregion Utility classes
}
