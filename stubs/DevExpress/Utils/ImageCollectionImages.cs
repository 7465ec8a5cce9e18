// Stands in for DevExpress: the images of an ImageCollection, each with an optional key.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<string, int> m_keys = new Dictionary<string, int>();

        public void SetKeyName(int index, string key)
        {
            m_keys[key] = index;
        }

        public Image this[string key]
        {
            get { return m_keys.TryGetValue(key, out var i) && i < Count ? this[i] : null; }
        }
    }
}
