namespace Quadri.GeodeticParameters
{
    using System;

    /// <summary>
    /// A geodetic parameter as an item of a list box or combo box; shown as "Id: Name", an empty
    /// line when it holds no parameter.
    /// </summary>
    public class GeodeticParameter_GenericControlItem
    {
        public GeodeticParameter_GenericControlItem(GeodeticParameter_BaseClass geodeticParameter)
        {
            GeodeticParameter = geodeticParameter;
        }

        public GeodeticParameter_BaseClass GeodeticParameter { get; }

        /// <summary>
        /// Orders items by id; items without a parameter come first.
        /// </summary>
        public static readonly Comparison<GeodeticParameter_GenericControlItem> IdComparison =
            (a, b) => (a?.GeodeticParameter?.Id ?? int.MinValue).CompareTo(b?.GeodeticParameter?.Id ?? int.MinValue);

        /// <summary>
        /// Orders items by name, ignoring case, then by id.
        /// </summary>
        public static readonly Comparison<GeodeticParameter_GenericControlItem> NameComparison = (a, b) =>
        {
            int result = string.Compare(a?.GeodeticParameter?.Name, b?.GeodeticParameter?.Name, StringComparison.OrdinalIgnoreCase);
            return result != 0 ? result : IdComparison(a, b);
        };

        public override string ToString()
        {
            return GeodeticParameter == null ? string.Empty : GeodeticParameter.ToString();
        }
    }
}
