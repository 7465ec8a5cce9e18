// Stands in for DevExpress: the images of an ImageCollection, each with an optional key.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollectionImages : List<Image>
    {
        /// <summary>The key of each image, by the image's index (null where none is set).</summary>
        public List<string> Keys { get; } = new List<string>();

        public void SetKeyName(int index, string key)
        {
            while (Keys.Count <= index) Keys.Add(null);
            Keys[index] = key;
        }

        public Image this[string key]
        {
            get { int i = Keys.IndexOf(key); return i >= 0 && i < Count ? this[i] : null; }
        }
    }
}
