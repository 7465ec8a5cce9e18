// Stands in for DevExpress: a list of images shared by controls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
            Images = new ImageCollectionImages();
            ImageSize = new Size(16, 16);
        }

        public ImageCollection(IContainer container) : this()
        {
            container?.Add(this);
        }

        public ImageCollectionImages Images { get; private set; }

        public Size ImageSize { get; set; }

        /// <summary>Images stored by the designer; taking them adds them to the list.</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(Images); }
            set
            {
                if (value != null) Images.AddRange(value.Images);
            }
        }

        public void AddImage(Image image)
        {
            Images.Add(image);
        }

        public void AddImage(Image image, string key)
        {
            Images.Add(image);
            Images.SetKeyName(Images.Count - 1, key);
        }

        /// <summary>The same images as a Windows Forms list, for controls that take one.</summary>
        public ImageList ToImageList()
        {
            var list = new ImageList { ImageSize = ImageSize, ColorDepth = ColorDepth.Depth32Bit };
            foreach (var image in Images) list.Images.Add(image);
            return list;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
