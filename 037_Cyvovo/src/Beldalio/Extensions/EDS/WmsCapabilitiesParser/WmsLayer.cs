namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing.Imaging;
    using System.Xml.Linq;

    /// <summary>
    /// WmsLayer is a class that represents a child WMS image layer.
    /// </summary>
    public class WmsLayer
    {
        public XElement XElementLayer { get; set; }
        /// <summary>
        /// XElementLayer is not set here and must be assigned before any property is read, or they
        /// throw NullReferenceException.
        /// </summary>
        public WmsLayer(WmsLayer parent)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Gets parent of this Layer.
        /// </summary>
        /// <value>The parent.</value>
        public WmsLayer Parent { get; set; }

        /// <summary>
        /// Gets the title of this WmsLayer.
        /// </summary>
        public string Title => XElementLayer.Elements().Where(x => x.Name.LocalName == "Title").Select(x => x.Value).FirstOrDefault();

        /// <summary>
        /// Gets the name of each of this WmsLayer.
        /// </summary>
        public string Name => XElementLayer.Elements().Where(x => x.Name.LocalName == "Name").Select(x => x.Value).FirstOrDefault();

        /// <summary>
        /// Gets the WmsLayers of this WmsLayer.
        /// </summary>
        public IEnumerable<WmsLayer> WmsLayers
        {
            get 
            {
                // Only direct child Layer elements are taken, matched by local name so the
                // document's namespace does not matter.
                var child = XElementLayer.Elements().Where(x => x.Name.LocalName == "Layer");
                List<WmsLayer> lst = new List<WmsLayer>();
                foreach (var e in child)
                {
                    // Every read builds fresh wrappers, each with this instance as parent, so two
                    // reads never return the same objects.
                    WmsLayer c = new WmsLayer(this);
                    c.XElementLayer = e;
                    lst.Add(c);
                }
                return lst;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this WmsLayer is queryable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if queryable; otherwise, <c>false</c>.
        /// </value>
        public bool Queryable
        {
            get 
            {
                if (!XElementLayer.HasAttributes)
                {
                    return false;
                }
                foreach (XAttribute xattr in XElementLayer.Attributes())
                {
                    // The name is compared without a namespace. Only the exact value "1" counts as
                    // queryable, and a missing attribute gives false.
                    if (xattr.Name == "queryable")
                    {
                        return (xattr.Value == "1");
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the SRS for the WmsLayer
        /// </summary>
        public IEnumerable<string> Srs => XElementLayer.Elements().Where(x => x.Name.LocalName.ToUpper() == "SRS" || x.Name.LocalName.ToUpper() == "CRS").Select(x => x.Value);

        /// <summary>
        /// Gets the bounding boxes of the WmsLayer, each in the coordinate system it names.
        /// </summary>
        public IEnumerable<WmsBoundingBox> BoundingBoxes => XElementLayer.Elements().Where(x => x.Name.LocalName == "BoundingBox").Select(x => new WmsBoundingBox(x));
    }
}
