// Stand-in for the native model engine (nvdb): the attribute values an AttributeSet stands for.

namespace nvdb
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The attribute values of one feature (or of one struct attribute): the values by attribute type id, the
    /// attribute types they may hold, and the attribute the set currently points at, and the feature that owns them (null for a struct attribute).
    /// </summary>
    public sealed class AttributeSetData : ICollection
    {
        public SortedDictionary<int, object> Values;
        public SortedDictionary<int, AttributeTypeData> Types;
        public int Current;
        public FeatureData Feature;

        public AttributeSetData(SortedDictionary<int, object> values, SortedDictionary<int, AttributeTypeData> types)
        {
            Values = values;
            Types = types;
        }

        /// <summary>The number of attributes that hold a value.</summary>
        public int Count
        {
            get { return Values.Count; }
        }

        public object SyncRoot
        {
            get { return Values; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public void CopyTo(System.Array array, int index)
        {
            ((ICollection)Values.Keys).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return Values.Keys.GetEnumerator();
        }
    }
}
