using System.Collections.Generic;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.UI.CadStyles
{
    /// <summary>
    /// A pattern of coloured stripes side by side along a line, each with its width and colour.
    /// </summary>
    public class ColorStripePattern
    {
        private readonly List<KeyValuePair<double, Color>> m_Stripes = new List<KeyValuePair<double, Color>>();

        /// <summary>
        /// Adds a stripe at the side of the stripes added before.
        /// </summary>
        public void AddStripe(double width, Color color)
        {
            m_Stripes.Add(new KeyValuePair<double, Color>(width, color));
        }

        /// <summary>
        /// The number of stripes.
        /// </summary>
        public int StripeCount
        {
            get { return m_Stripes.Count; }
        }

        public byte GetStripeColorAlphaAt(int index)
        {
            return m_Stripes[index].Value.A;
        }

        public byte GetStripeColorRedAt(int index)
        {
            return m_Stripes[index].Value.R;
        }

        public byte GetStripeColorGreenAt(int index)
        {
            return m_Stripes[index].Value.G;
        }

        public byte GetStripeColorBlueAt(int index)
        {
            return m_Stripes[index].Value.B;
        }
    }
}
