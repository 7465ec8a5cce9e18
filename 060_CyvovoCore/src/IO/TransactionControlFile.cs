using System.IO;

namespace Cyvovo.Core.IO
{
	/// <summary>
	/// A file that marks a save in progress: Begin writes it with a text telling what is being done, End removes it.
	/// While it is there (IsActive) the save has not finished, and what it guards may be incomplete.
	/// </summary>
	public class TransactionControlFile
	{
		private readonly string m_FileName;

		public TransactionControlFile(string fileName)
		{
			m_FileName = fileName;
		}

		/// <summary>
		/// True while a transaction is in progress (or was broken off).
		/// </summary>
		public bool IsActive
		{
			get { return File.Exists(m_FileName); }
		}

		/// <summary>
		/// Starts a transaction, telling what it does.
		/// </summary>
		public void Begin(string statusText)
		{
			File.WriteAllText(m_FileName, statusText ?? string.Empty);
		}

		/// <summary>
		/// Ends the transaction.
		/// </summary>
		public void End()
		{
			if (File.Exists(m_FileName))
			{
				File.Delete(m_FileName);
			}
		}

		/// <summary>
		/// The text the transaction was started with, or empty when none is in progress.
		/// </summary>
		public string GetStatusText()
		{
			return IsActive ? File.ReadAllText(m_FileName) : string.Empty;
		}
	}
}
