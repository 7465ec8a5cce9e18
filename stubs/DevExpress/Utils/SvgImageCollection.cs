// Stands in for DevExpress: a list of vector images; here each is kept as a picture.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class SvgImageCollection : Component, ISupportInitialize
    {
        public SvgImageCollection()
        {
            Images = new List<Image>();
        }

        public SvgImageCollection(IContainer container) : this()
        {
            container?.Add(this);
        }

        public List<Image> Images { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
