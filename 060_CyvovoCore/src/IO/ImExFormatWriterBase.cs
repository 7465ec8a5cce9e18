using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.IO
{
	public abstract class ImExFormatWriterBase : IDisposable
	{
		#region Methods
		
		/// <summary>
		/// Implements the dispose functionality, needed to support the IDisposable pattern.
		/// </summary>
		/// <remarks>
		/// Accessibility is public to force all derived classes to connect to the IDisposable and IService pattern.
		/// </remarks>
		public abstract void Dispose();

		/// <summary>
		/// OnWrite is public here, unlike the protected OnRead in the reader base, so callers can
		/// skip Write.
		/// </summary>
		public abstract bool OnWrite(ImExFormatAdapterOptionsBase options);

		public bool Write(ImExFormatAdapterOptionsBase options){
			return OnWrite(options);
		}

		#endregion
		#region IImExFormatAdapter pipeline methods and properties

		
		private ObjectModel m_Model;

		public ObjectModel Model {
			get {
				return m_Model;
			}
			set {
				m_Model = value;
			}
		}
		
		#endregion
	}
}
