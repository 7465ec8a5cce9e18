using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class CurbStoneLibrary
    {
        /// <summary>
        /// A new, empty library (of no file yet).
        /// </summary>
        public CurbStoneLibrary() : this(null)
        {
        }

        /// <summary>
        /// The library of the file (the curb stones as the structure writes its objects); empty when
        /// the file does not exist or cannot be read.
        /// </summary>
        public unsafe CurbStoneLibrary(string libraryFile)
        {
            m_native = NativeRecord.New<CCurbStoneLibrary>();
            try
            {
                if (System.IO.File.Exists(libraryFile))
                    NativeXml.Read(XElement.Load(libraryFile).Element("Record"), m_native);
            }
            catch (System.Xml.XmlException)
            {
            }
        }

        /// <summary>
        /// The library's curb stones (BaseCurbStone, kept by the library), in their order.
        /// </summary>
        public unsafe ArrayList GetCurbStoneList()
        {
            ArrayList curbStones = new ArrayList();
            foreach (IntPtr curbStone in NativeRecord.Get<List<IntPtr>>(m_native, "CurbStones") ?? new List<IntPtr>())
                curbStones.Add(new BaseCurbStone((CBaseCurbStone*)curbStone));
            return curbStones;
        }

        /// <summary>
        /// The library takes copies of the curb stones (BaseCurbStone) in place of its own.
        /// </summary>
        public unsafe void SetCurbStoneList(ArrayList curbStones)
        {
            foreach (IntPtr curbStone in NativeRecord.Get<List<IntPtr>>(m_native, "CurbStones") ?? new List<IntPtr>())
                NativeHeap.Delete((void*)curbStone);
            List<IntPtr> copies = new List<IntPtr>();
            foreach (BaseCurbStone curbStone in curbStones)
                copies.Add((IntPtr)NativeRecord.Clone(curbStone.GetNative()));
            NativeRecord.Set(m_native, "CurbStones", copies);
        }

        /// <summary>
        /// The curb stone library files used last, the last used first.
        /// </summary>
        public static List<string> GetMostRecentlyUsedFileNames()
        {
            return ProfileLibrary.GetRecentFiles("RecentlyUsedCurbStoneLibraries");
        }

        public static void SetMostRecentlyUsedFileName(string libraryFile)
        {
            ProfileLibrary.SetRecentFile("RecentlyUsedCurbStoneLibraries", libraryFile);
        }

        /// <summary>
        /// Frees the native curb stone library once, and only when this wrapper owns it.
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
