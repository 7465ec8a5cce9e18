/*
 * Keeps template items, templates and folders alike, in a list sorted at insertion time, with a
 * get-only indexer. Add places each item by binary search with the nested comparer, so enumeration
 * and indexing follow sort index, then natural name order, then source file. Position is fixed
 * once an item is inserted, so later changes to its SortIndex or Name do not reorder the list.
 * AllTemplates flattens the tree by descending into each folder's own collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Core.Utils;


namespace Cyvovo.Core.Templates
{
    public class TemplateCollection : ICollection<TemplateItemBase>, IReadOnlyList<TemplateItemBase>, ICollection
    {
        private readonly List<TemplateItemBase> m_List = new List<TemplateItemBase>();
        private readonly TemplateComparer m_Comparer = new TemplateComparer();

        public IEnumerator<TemplateItemBase> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		/// <summary>
		/// Yields templates depth-first in collection order: a folder's templates appear where the
		/// folder sits, recursing through nested folders, and folders themselves are never yielded.
		/// </summary>
		public IEnumerable<Template> AllTemplates
		{
			get
			{
				foreach (TemplateItemBase item in this)
				{
					if (item is Template template)
						yield return template;

					if (!(item is TemplateFolder folder))
						continue;

					foreach (Template fTemplate in folder.Templates.AllTemplates)
						yield return fTemplate;
				}
			}
		}

		#region TemplateComparer stuff
		private class TemplateComparer : IComparer<TemplateItemBase>
        {
            private readonly NaturalStringComparer m_StringComparer = new NaturalStringComparer();
            /// <summary>
            /// Null sorts before any item. Ties on SortIndex fall back to NaturalStringComparer on
            /// Name, then to an ordinal source-file comparison, so two items with equal index and
            /// name still order by file.
            /// </summary>
            public int Compare(TemplateItemBase x, TemplateItemBase y)
            {
                if (x == null)
                {
                    if (y == null)
                        return 0;
                    else
                        return -1;
                }


                if (y == null)
                    return 1;

                int result = x.SortIndex.CompareTo(y.SortIndex);

                if (result == 0)
                {
                    result = m_StringComparer.Compare(x.Name, y.Name);
                    if (result == 0)
                    {
                        result = string.CompareOrdinal(x.SourceFile, y.SourceFile);
                    }
                }
                return result;
            }
        }
        #endregion

        public void Add(TemplateItemBase template)
        {
            if (template == null)
                throw new ArgumentNullException(nameof(template));

            // BinarySearch returns either the index of a match or the complement of the insertion
            // point: with sort indexes [1, 3], adding 2 yields ~1 = -2, and ~(-2) = 1 puts it
            // between them. When an equal item is found, the new one goes directly after that
            // match.
            int index = m_List.BinarySearch(template, m_Comparer);

            if (index < 0)
            {
                m_List.Insert(~index, template);
                return;
            }

            m_List.Insert(index + 1, template);
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public bool Contains(TemplateItemBase template)
        {
            return m_List.Contains(template);
        }

        public void CopyTo(TemplateItemBase[] array, int arrayIndex)
        {
            m_List.CopyTo(array, arrayIndex);
        }

        public bool Remove(TemplateItemBase template)
        {
            return m_List.Remove(template);
        }

        object ICollection.SyncRoot => ((ICollection)m_List).SyncRoot;

        bool ICollection.IsSynchronized => ((ICollection)m_List).IsSynchronized;

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)m_List).CopyTo(array, index);
        }

        bool ICollection<TemplateItemBase>.IsReadOnly => false;

        public int Count => m_List.Count;

        public TemplateItemBase this[int index]
        {
            get => m_List[index];
        }
    }
}
