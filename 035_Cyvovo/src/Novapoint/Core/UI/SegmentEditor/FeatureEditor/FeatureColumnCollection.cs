/*
 * Groups attribute types into per-group column entries for a feature grid and caps how many
 * attribute columns the list overload of AddAttributeGroup admits. Settings code either hands over
 * ready-made, ordered lists through that overload or adds types one by one with AddAttribute,
 * which files each type under the entry for its group and opens a new entry when none matches.
 * Sort reorders the entries by group name, and GetAllAttrTypeIds flattens them into one id list in
 * entry order.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;


namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public class AttrGroupInfo
    {
        /// <summary>
        /// A null list becomes a fresh empty list, so AttrTypes is never null after construction. A
        /// non-null list is stored as the same reference, so later changes by the caller show up
        /// here.
        /// </summary>
        public AttrGroupInfo(List<QuadriAttributeType> atSet)
        {
            if (atSet == null) 
                AttrTypes = new List<QuadriAttributeType>();
            else AttrTypes = atSet;
        }
        public List<QuadriAttributeType> AttrTypes;
        /// <summary>
        /// GroupName and GroupId read through Group, which is null until assigned; the code in this
        /// file assigns it right after constructing each entry.
        /// </summary>
        public String GroupName
        {
            get { return this.Group.Name; }
        }
        public Int32 GroupId
        {
            get { return this.Group.ID; }
        }
        public QuadriAttributeTypeGroup Group = null;
    }


    public class FeatureColumnCollection
    {
        private const int MaxColCount = 200;
        private List<AttrGroupInfo> m_columns = new List<AttrGroupInfo>();
        /// <summary>
        /// Running total of attribute columns admitted by the list overload of AddAttributeGroup;
        /// AddAttribute only compares against it.
        /// </summary>
        private int m_colCount = 0;
       


        public List<AttrGroupInfo> Columns
        {
            get
            {
                return this.m_columns;
            }
        }

        
        /// <summary>
        /// Creates an entry with an empty list and returns that live list, so the caller
        /// (AddAttribute) fills the entry by appending to it.
        /// </summary>
        protected List<QuadriAttributeType> AddAttributeGroup(QuadriAttributeTypeGroup grp)
        {
            AttrGroupInfo attrGroup = new AttrGroupInfo(null);

            attrGroup.Group = grp;
            m_columns.Add(attrGroup);

            return attrGroup.AttrTypes;
        }

        /// <summary>
        /// Example: with m_colCount 190 and 15 types in atSet, newCount is 205, so count is 10;
        /// RemoveRange(10, 5) cuts the caller's own list down to its first 10 types and the total
        /// becomes 200. Once the total is already 200, count is 0 and the group is dropped
        /// entirely.
        /// </summary>
        public void AddAttributeGroup(QuadriAttributeTypeGroup grp, List<QuadriAttributeType> atSet)
        {
            int newCount = m_colCount + atSet.Count;

            if (newCount > MaxColCount)
            {
                int count = MaxColCount - m_colCount;
                if (count > 0)
                {
                    atSet.RemoveRange(count, atSet.Count - count);
                    m_colCount = MaxColCount;
                }
                else return; //Too many columns
            }
            else m_colCount = newCount;


            AttrGroupInfo attrGroup = new AttrGroupInfo(atSet);
            attrGroup.Group = grp;
            m_columns.Add(attrGroup);
        }

        /// <summary>
        /// Returns false for null or once the cap is reached; otherwise appends to the first entry
        /// whose group id matches, or to a new entry. at.AttributeTypeGroup must not be null.
        /// </summary>
        public bool AddAttribute(QuadriAttributeType at)
        {
            if(at == null || m_colCount >= MaxColCount)
                return false;

            QuadriAttributeTypeGroup atGroup = at.AttributeTypeGroup;

            int atGroupId = atGroup.ID;
            foreach (AttrGroupInfo grp in m_columns)
            {
                if (grp.GroupId == atGroupId)
                {
                    grp.AttrTypes.Add(at);
                    return true;
                }
            }

            List<QuadriAttributeType> attrSet = AddAttributeGroup(atGroup);
            attrSet.Add(at);

            return true;
        }

        public void Sort()
        {
            // Ordinal comparison is case-sensitive, and List.Sort is not stable, so entries with
            // equal names may change places.
            m_columns.Sort(delegate(AttrGroupInfo l, AttrGroupInfo r)
            {
                return StringComparer.Ordinal.Compare(l.GroupName, r.GroupName);
            }
                );
        }

        /// <summary>
        /// Ids follow entry order, then list order within each entry; duplicates are kept.
        /// </summary>
        public List<int> GetAllAttrTypeIds()
        {
            List<int> result = new List<int>();

            foreach (var col in m_columns)
            {
                foreach (QuadriAttributeType at in col.AttrTypes)
                {
                    result.Add(at.Id);
                }
            }

            return result;
        }
    }
}
