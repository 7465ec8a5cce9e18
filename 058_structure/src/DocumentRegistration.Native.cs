using System.Collections.Specialized;

namespace structure
{
	public partial class DocumentRegistration
	{
		/// <summary>
		/// A new document registration of the kind for the line, without documents; this wrapper
		/// owns it until the line takes it.
		/// </summary>
		public unsafe DocumentRegistration(RefLine pRefLine, DocumentEntity type)
			: this(NativeMethods.CDocumentRegistration_New((int)type, pRefLine.GetRefLineNo()), true)
		{
		}

		/// <summary>
		/// The folder the registrations' document folders lie in, beside the tunnel geometry file
		/// (as the geology editor's background image and blast file folders).
		/// </summary>
		public static string GetDocumentBaseDirectory()
		{
			return "Dokumenter";
		}

		/// <summary>
		/// The registration's documents: a file in the registration's document folder under its
		/// name (valued by its description); a linked file under "[n] name", valued by its path.
		/// </summary>
		public unsafe StringDictionary GetAllDocuments()
		{
			StringDictionary documents = new StringDictionary();
			int count = GetNumberOfDocuments();
			for (int i = 0; i < count; i++)
			{
				string file, link, description;
				int share;
				GetDocumentAt(i, out file, out link, out description, out share);
				if (link.Length > 0)
					documents.Add("[" + i + "] " + System.IO.Path.GetFileName(link), link);
				else
					documents.Add(file, description);
			}
			return documents;
		}

		/// <summary>
		/// The document at the index: its file name, the file it links to ("" for a file of its
		/// own), its description and whether it is shared (1) or not (0).
		/// </summary>
		public unsafe void GetDocumentAt(int index, out string file, out string link, out string description, out int share)
		{
			NativeMethods.CDocumentRegistration_GetDocumentAt(m_native, index, out file, out link, out description, out share);
		}

		/// <summary>
		/// The file that holds the document's content (the linked file for a link).
		/// </summary>
		public unsafe string GetDocumentContentFile(int index)
		{
			string file, link, description;
			int share;
			GetDocumentAt(index, out file, out link, out description, out share);
			return link.Length > 0 ? link : file;
		}

		/// <summary>
		/// Registers a document: a file of the registration's folder (by name), or a link to a file.
		/// </summary>
		public unsafe void AddDocument(string file, string link, string description, int share)
		{
			NativeMethods.CDocumentRegistration_AddDocument(m_native, file ?? "", link ?? "", description ?? "", share);
		}

		/// <summary>
		/// How many points place the registration on the plan drawing (1 once it has its position).
		/// </summary>
		public unsafe short NumberOfPoints()
		{
			return (short)NativeMethods.CDocumentRegistration_NumberOfPoints(m_native);
		}
	}
}
