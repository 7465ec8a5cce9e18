/*
 * Holds a drawing's colour stripes, each a width and a colour, and turns them into the pattern the
 * renderers draw. Every override runs the matching common step of the base class first, then
 * handles the stripes: copying them from another attribute set, resetting them to a black and
 * white pair, and writing or reading them as "ColorStripe" XML elements.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI.CadStyles;
using VisualHint.SmartPropertyGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Drawing attributes of colour stripes: the stripes drawn side by side along a line or an
    /// area's outline, each with its width and colour.
    /// </summary>
    public class ColorStripeDrawingAttrs : DrawingAttrsBase
    {
        /// <summary>
        /// The stripes, from one side to the other
        /// </summary>
        [LocalizableDisplayName("ColorStripes", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin"),
        SortedProperty(1)]
        public List<ColorStripeItem> ColorStripes { get; set; }

        /// <summary>
        /// The pattern of the stripes, as the renderers draw it
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ColorStripePattern ColorStripePattern
        {
            get
            {
                // The pattern is built anew on each read, so a change to the list shows at the
                // next read; stripes are added in list order.
                ColorStripePattern pattern = new ColorStripePattern();
                foreach (ColorStripeItem stripe in ColorStripes)
                    pattern.AddStripe(stripe.Width, stripe.Color);
                return pattern;
            }
        }

        public override void Assign(DrawingAttributes source)
        {
            AssignCommon(source);
            // A source of another attributes type gives only the common attributes, and the
            // stripes stay as they were.
            ColorStripeDrawingAttrs stripeAttrs = source as ColorStripeDrawingAttrs;
            if (stripeAttrs != null)
            {
                // A new list with new items, so adding or removing stripes in one set leaves the
                // source's list as it is.
                ColorStripes = new List<ColorStripeItem>();
                foreach (ColorStripeItem stripe in stripeAttrs.ColorStripes)
                    ColorStripes.Add(new ColorStripeItem { Width = stripe.Width, Color = stripe.Color });
            }
        }

        public override void Reset()
        {
            ResetCommon();
            // The default is two stripes, each 1.0 wide: black first, then white.
            ColorStripes = new List<ColorStripeItem>
            {
                new ColorStripeItem { Width = 1.0, Color = Color.Black },
                new ColorStripeItem { Width = 1.0, Color = Color.White }
            };
        }

        public override void WriteToXML(XmlWriter xmlWriter)
        {
            WriteToXMLCommon(xmlWriter);
            // One element per stripe, in list order, after the common attributes; ReadFromXML
            // rebuilds the list in the same order.
            foreach (ColorStripeItem stripe in ColorStripes)
            {
                xmlWriter.WriteStartElement("ColorStripe");
                WriteDouble(xmlWriter, "Width", stripe.Width);
                WriteColor(xmlWriter, "Color", stripe.Color);
                xmlWriter.WriteEndElement();
            }
        }

        public override void ReadFromXML(XmlNode xmlNode)
        {
            ReadFromXMLCommon(xmlNode);
            XmlNodeList stripes = xmlNode.SelectNodes("ColorStripe");
            // With no stripe elements the current stripes are kept (for example the Reset default)
            // rather than emptied.
            if (stripes.Count == 0)
                return;
            ColorStripes = new List<ColorStripeItem>();
            // Width is read with 1.0 passed as its default, the same width Reset uses.
            foreach (XmlNode stripe in stripes)
                ColorStripes.Add(new ColorStripeItem { Width = ReadDouble(stripe["Width"], 1.0), Color = ReadColor(stripe["Color"]) });
        }
    }
}
