using System;
using System.Collections.Generic;
using System.IO;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class AssociatedFileCollection
    {
        /// <summary>
        /// The collection's documents, each a record of its file in the repository ("Path"), the
        /// original file's name, type number, comment and when it was added.
        /// </summary>
        private unsafe List<IntPtr> Documents
        {
            get
            {
                List<IntPtr> documents = NativeRecord.Get<List<IntPtr>>(m_native, "Documents");
                if (documents == null)
                    NativeRecord.Set(m_native, "Documents", documents = new List<IntPtr>());
                return documents;
            }
        }

        /// <summary>
        /// The document at the index (from 0): its file in the repository, the original file's
        /// name, its type number (as text), its database file ("": the documents are kept as files
        /// in the repository), when it was added, and status -1 (a document kept as a file, whose
        /// comment may be changed). Returns 0, or -1 without such a document.
        /// </summary>
        public unsafe int GetDocumentAt0(int index, out string path, out string name, out string type, out string databaseFile, out string created, out int status)
        {
            path = name = type = databaseFile = created = null;
            status = -1;
            if (index < 0 || index >= Documents.Count)
                return -1;
            void* document = (void*)Documents[index];
            path = NativeRecord.Get<string>(document, "Path");
            name = NativeRecord.Get<string>(document, "Name");
            type = NativeRecord.Get<int>(document, "Type").ToString();
            databaseFile = "";
            created = NativeRecord.Get<string>(document, "Created");
            return 0;
        }

        public unsafe void SetComment(int index, string comment)
        {
            NativeRecord.Set((void*)Documents[index], "Comment", comment ?? "");
        }

        /// <summary>
        /// The file holding the document's content: its file in the repository.
        /// </summary>
        public unsafe string GetDocumentContentFile(int index)
        {
            return NativeRecord.Get<string>((void*)Documents[index], "Path");
        }

        /// <summary>
        /// Copies the file into the repository's folder of its type (Round.GetFileTypeName) and
        /// files it with the comment; storedName is its name there. 0 when added, else -1 no such
        /// file, -2 the folder cannot be made, -4 a file of that name is there already, -5 the copy
        /// failed, -6 a name a file cannot have.
        /// </summary>
        public unsafe int AddDocument(string fileName, string repository, int type, out string storedName, string comment)
        {
            storedName = Path.GetFileName(fileName ?? "");
            if (storedName == "" || storedName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return -6;
            if (!File.Exists(fileName))
                return -1;
            string folder = Path.Combine(repository, Round.GetFileTypeName(type));
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception)
            {
                return -2;
            }
            string target = Path.Combine(folder, storedName);
            if (File.Exists(target))
                return -4;
            try
            {
                File.Copy(fileName, target);
            }
            catch (Exception)
            {
                return -5;
            }
            byte* document = NativeRecord.New<byte>();
            NativeRecord.Set(document, "Path", target);
            NativeRecord.Set(document, "Name", Path.GetFileName(fileName));
            NativeRecord.Set(document, "Type", type);
            NativeRecord.Set(document, "Comment", comment ?? "");
            NativeRecord.Set(document, "Created", DateTime.Now.ToString("s"));
            Documents.Add((IntPtr)document);
            return 0;
        }

        /// <summary>
        /// Takes the document at the index out of the collection; with deleteFile its file in the
        /// repository is deleted too.
        /// </summary>
        public unsafe void RemoveDocument(int index, string repository, bool deleteFile)
        {
            if (index < 0 || index >= Documents.Count)
                return;
            IntPtr document = Documents[index];
            string path = NativeRecord.Get<string>((void*)document, "Path");
            if (deleteFile && File.Exists(path))
                File.Delete(path);
            Documents.RemoveAt(index);
            NativeHeap.Delete((void*)document);
        }

        /// <summary>
        /// Frees the native document collection once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }
    }
}
