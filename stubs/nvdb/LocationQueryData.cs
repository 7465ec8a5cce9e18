// Stand-in for the native model engine (nvdb): what a LocationQuery stands for.

namespace nvdb
{
    /// <summary>
    /// Where a query looks: everywhere (SelectAllLocations) or in its location shapes (kept as our wrappers hand
    /// them in); SelectAll picks every feature regardless of the feature types chosen.
    /// </summary>
    public sealed class LocationQueryData
    {
        public bool SelectAll;
        public bool SelectAllLocations = true;
        public System.Collections.IList Shapes;
    }
}
