/*
 * Holds a file's name, size, path and last-modified time as plain strings, with no validation or
 * conversion.
 */
namespace Cyvovo.Novapoint.Core.Toolkits
{
	public class FileCompareProperties
	{
		/// <summary>
		/// Protected backing fields, so derived classes can reach them directly; each stays null
		/// until set.
		/// </summary>
		protected string m_FileName;
		protected string m_FileSize;
		protected string m_FilePath;
		protected string m_FileLastModified;

		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}

		public string FileSize
		{
			get { return m_FileSize; }
			set { m_FileSize = value; }
		}

		public string FilePath
		{
			get { return m_FilePath; }
			set { m_FilePath = value; }
		}

		public string FileLastModified
		{
			get { return m_FileLastModified; }
			set { m_FileLastModified = value; }
		}
	}
}
