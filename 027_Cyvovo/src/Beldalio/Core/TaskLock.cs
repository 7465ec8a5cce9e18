/*
 * Pairs a task GUID with a client number as an immutable value; two locks are equal when both
 * parts match, and the hash combines both parts so equal locks hash alike.
 */
using System;
using Cyvovo.Novapoint.Core;


namespace Cyvovo.Beldalio.Core
{
	/// <summary>
	/// A simple class for locking a task to a specific client.
	/// </summary>
	public class TaskLock
	{

		private Guid m_Guid;
		private long m_Client;

		public TaskLock(Guid guid, long client)
		{
			m_Guid = guid;
			m_Client = client;
		}

		public long Client
		{
			get { return m_Client; }
		}
		
		public Guid Guid
		{
			get { return m_Guid; }
		}

		public override bool Equals(object obj)
		{
			TaskLock tLock = obj as TaskLock;
			return (null != tLock && tLock.Guid == this.Guid && tLock.Client == this.Client);
		}

		public override int GetHashCode()
		{
			return m_Guid.GetHashCode() ^ m_Client.GetHashCode();
		}
	}
}
