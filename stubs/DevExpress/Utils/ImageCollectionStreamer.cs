// Stands in for DevExpress: the images of an ImageCollection as the designer stores them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace DevExpress.Utils
{
    [Serializable]
    public class ImageCollectionStreamer : ISerializable
    {
        public ImageCollectionStreamer(IEnumerable<Image> images)
        {
            Images = new List<Image>(images);
        }

        protected ImageCollectionStreamer(SerializationInfo info, StreamingContext context)
        {
            Images = new List<Image>();
            int count = info.GetInt32("Count");
            for (int i = 0; i < count; i++)
                Images.Add((Image)info.GetValue("Image" + i, typeof(Bitmap)));
        }

        public List<Image> Images { get; private set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Count", Images.Count);
            for (int i = 0; i < Images.Count; i++)
                info.AddValue("Image" + i, new Bitmap(Images[i]));
        }
    }
}
