// Stand-in for the native tunnel structure library: a round's collection of associated documents
// (photos, reports, drawings), as the AssociatedFileCollection wrapper in 058_structure calls it
// through structure.Module1. Each document is a NativeRecord in the collection's "Documents" list.
using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public unsafe partial class Module1
    {
        /// <summary>CAssociatedFileCollection.GetNumberOfDocuments</summary>
        public static int jua(CAssociatedFileCollection* @this)
        {
            List<IntPtr> documents = NativeRecord.Get<List<IntPtr>>(@this, "Documents");
            return documents == null ? 0 : documents.Count;
        }

        /// <summary>CAssociatedFileCollection.Transact: starts a change that Commit keeps and Rollback undoes.</summary>
        public static bool jtv(CAssociatedFileCollection* @this) => NativeRecord.Transact(@this);

        /// <summary>CAssociatedFileCollection.Commit</summary>
        public static bool jtu(CAssociatedFileCollection* @this) => NativeRecord.Commit(@this);

        /// <summary>CAssociatedFileCollection.Rollback</summary>
        public static bool jtt(CAssociatedFileCollection* @this) => NativeRecord.Rollback(@this);

        /// <summary>CAssociatedFileCollection.GetID</summary>
        public static int jts(CAssociatedFileCollection* @this) => NativeRecord.Get<int>(@this, "ID");
    }
}
