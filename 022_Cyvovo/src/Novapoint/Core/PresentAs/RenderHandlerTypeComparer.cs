/*
 * Sorts render handler proxies by their Type string using a fixed rank table that runs from Solid
 * first to PointSection last. Types missing from the table rank as int.MaxValue, which places them
 * after every listed type and makes them equal to one another.
 */
namespace Cyvovo.Novapoint.Core.PresentAs
{
    using System.Collections.Generic;
    using Cyvovo.Core.UI.ObjectRenderSystem;

    /// <summary>
    /// Used to sort render handlers.
    /// </summary>
    class RenderHandlerTypeComparer : IComparer<RenderHandlerProxy>
    {
        /// <summary>
        /// Static and filled by the first constructor call, so every instance shares one table.
        /// </summary>
        protected static Dictionary<string, int> m_typeOrder = null;

        public RenderHandlerTypeComparer()
        {
            if (null == m_typeOrder)
            {
                // Dfine the order for common type.
                m_typeOrder = new Dictionary<string, int>();
                m_typeOrder.Add("Solid", 0);
                m_typeOrder.Add("Surface", 1);
                m_typeOrder.Add("ColorStripe", 2);
                m_typeOrder.Add("PatternStyle", 3);
                m_typeOrder.Add("Line", 4);
                m_typeOrder.Add("LineStyle", 5);
                m_typeOrder.Add("Isolines", 6);
                m_typeOrder.Add("ContourLines", 7);
                m_typeOrder.Add("Text", 8);
                m_typeOrder.Add("TextSymbol", 9);
                m_typeOrder.Add("Point", 10);
                m_typeOrder.Add("Symbol", 11);
                m_typeOrder.Add("VectorSymbol", 12);
                m_typeOrder.Add("PointSection", 13);
            }
        }

        public virtual int Compare(RenderHandlerProxy x, RenderHandlerProxy y)
        {
            // TryGetValue sets the out value to 0 on a miss, so each failed lookup resets it to
            // int.MaxValue explicitly.
            int x_order = int.MaxValue;
            int y_order = int.MaxValue;

            // Get handler type.
            var x_type = x.Type;

            // Set x order value.
            if (!m_typeOrder.TryGetValue(x_type, out x_order))
                x_order = int.MaxValue;

            // Get handler type.
            var y_type = y.Type;

            // Set y order value.
            if (!m_typeOrder.TryGetValue(y_type, out y_order))
                y_order = int.MaxValue;

            // Example: "Line" (4) against "Text" (8) gives -1, an unknown type against "Symbol"
            // (11) gives 1, and two unknown types give 0.
            int result;
            if (x_order < y_order)
                result = -1;
            else if (x_order > y_order)
                result = 1;
            else result = 0;

            // Return comparable order value index.
            return result;
        }
    }
}
