using System.Collections.Generic;
using System;



namespace PriveLia.RockSupport
{
    /// <summary>
    /// Base class for code lists presentation in GeologyEdittingForm.
    /// </summary>
    public class CodeList : Dictionary<int, string>
    {
        protected int iDefaultKey;

        /// <summary>
        /// Derived classes fill their entries through the virtual SetToDefault, which is called
        /// from this base constructor before their own constructors run.
        /// </summary>
        public CodeList()
        {
            SetToDefault();
        }


        /// <summary>
        /// This overload leaves the dictionary empty, so DefaultValue throws until the entries are
        /// filled.
        /// </summary>
        public CodeList(string fname)
        {

        }

        /// <summary>
        /// Set content and properties of current dictionary to default values.
        /// </summary>
        public virtual void SetToDefault()
        {
            // Key 0 is also the default key unless iDefaultKey is changed.
            this[0] = ("undefined");
        }

        /// <summary>
        /// Returns default key which has to be used when converter unable to define current value
        /// </summary>
        public int DefaultKey
        {
            get
            {
                return iDefaultKey;
            }
        }

        /// <summary>
        /// Returns default value when converter unable to define current value
        /// </summary>
        public string DefaultValue
        {
            get
            {
                // Throws KeyNotFoundException if the default key has no entry.
                return this[DefaultKey];
            }
        }

        /// <summary>
        /// Returns key which corresponds to given value text and "true" as a return value. 
        /// Returns false if there is no matching text found in codelist
        /// </summary>
        public bool FindValue(string value, out int key)
        {
            // On failure the key is left at the default key, so callers may use it even when false
            // is returned.
            key = DefaultKey;
            // ContainsValue is case-sensitive, so the case-insensitive loop below can only match
            // texts that already match exactly; a text differing only in case returns false.
            if (!ContainsValue(value)) { return false; }

            foreach (KeyValuePair<int, string> item in this)
            {
                if (item.Value.ToUpper() == value.ToUpper())
                {
                    key = item.Key;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the items of the current CodeList to a new instance of List
        /// </summary>
        public List<string> ToList()
        {
            List<string> clist = new List<string>();
            // Order follows dictionary enumeration, which is not promised to be key order.
            foreach (KeyValuePair<int, string> pair in this)
            {
                clist.Add(pair.Value);
            }
            return clist;
        }

        /// <summary>
        ///  Copies the items of the current CodeList to a new instance of traditional array
        /// </summary>
        public string[] ToArray()
        {
            return ToList().ToArray();
        }

    }
}
