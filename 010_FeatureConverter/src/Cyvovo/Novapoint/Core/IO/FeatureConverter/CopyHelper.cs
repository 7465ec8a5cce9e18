using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.IO.FeatureConverter
{
    /// <summary>
    /// Copies what places features on the network from one feature to another.
    /// </summary>
    public static class CopyHelper
    {
        /// <summary>
        /// Gives <paramref name="destination"/> the locational attributes of <paramref name="source"/> (those of the
        /// types <paramref name="locationalAttributeTypeIds"/> names, or all when null), on the net elements
        /// <paramref name="netElementIds"/> maps them to (null: the same net elements, both features lying on one
        /// network). With <paramref name="replace"/> the destination's own locations go first, else the copies are
        /// added to them; with <paramref name="firstOnly"/> only the first location is copied.
        /// </summary>
        public static void copyLocationalAttributes(QuadriFeatureItem source, QuadriFeatureItem destination, QuadriNetElementIdList netElementIds,
            List<int> locationalAttributeTypeIds, bool replace, bool firstOnly)
        {
            nvdb.FeatureData from = source.Project.NativeData.Features[source.FeatureId];
            nvdb.FeatureData to = destination.Project.NativeData.Features[destination.FeatureId];
            List<nvdb.LocationalAttributeData> locations = from.LocationalAttributes.FindAll(l => null == locationalAttributeTypeIds || locationalAttributeTypeIds.Contains(l.TypeId));
            if (firstOnly && locations.Count > 1)
            {
                locations.RemoveRange(1, locations.Count - 1);
            }
            List<nvdb.LocationalAttributeData> copies = new List<nvdb.LocationalAttributeData>();
            using (QuadriNetElementIdList sameNetElements = new QuadriNetElementIdList())
            {
                if (null == netElementIds)
                {
                    sameNetElements.AddRange(source.Project.NativeData.NetElements.Keys);
                }
                QuadriModel.CopyLocationalAttributes(locations, copies, netElementIds ?? sameNetElements);
            }
            if (replace)
            {
                to.LocationalAttributes.Clear();
            }
            to.LocationalAttributes.AddRange(copies);
            to.IsDirty = true;
        }
    }
}
