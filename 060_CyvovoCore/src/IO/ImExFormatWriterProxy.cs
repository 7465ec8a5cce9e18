/*
 * Holds a writer class name from configuration and an enabled flag, and builds writer instances
 * from that name by reflection for the adapter base's CreateWriter.
 */
using System;

namespace Cyvovo.Core.IO
{
	#region Utility classes
	/// <summary>
	/// Holds the writer class id of an adapter and creates writer instances from it.
	/// </summary>
	internal class ImExFormatWriterProxy
	{
		public ImExFormatWriterProxy()
		{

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

		public ImExFormatWriterProxy(string classID)
		{
			ClassID = classID;
		}
		
		/// <summary>
		/// Indicates whether the exporter is available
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
		/// Writers start disabled until configuration sets Enabled.
		/// </summary>
		private bool m_Enabled = false;

		public ImExFormatWriterBase CreateWriter()
		{
			// Case-insensitive lookup that returns null instead of throwing; InvokeMember then
			// calls a parameterless constructor, and the as cast gives null for a type that is not
			// a writer.
			Type type = Type.GetType(ClassID, false, true);

			if (null != type)
			{
				return type.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as ImExFormatWriterBase;
			}
			return null;
		}

		internal ImExAdapterManager AdapterManager
		{
			get
			{
				IService service = ServiceManager.Instance.GetService(typeof(ImExAdapterManager));
				return service as ImExAdapterManager;
			}
		}
	}
	#endregion Utility classes
}
