using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.IO.FeatureConverter
{
    /// <summary>
    /// Carries reference link networks from one model into another for a conversion: the net elements are copied,
    /// then the features copied beside them are moved from the original net elements onto the copies.
    /// </summary>
    public static class FeatureConverterWrapper
    {
        /// <summary>
        /// Copies the net elements of <paramref name="source"/> into the project of <paramref name="destination"/> and
        /// adds them to it, listing each original id with its copy's id in <paramref name="originalIds"/>. The copy
        /// here has one way only: <paramref name="option"/>, a flag of the native converter, changes nothing.
        /// </summary>
        public static void convertNetElementSet(QuadriNetElementSet source, QuadriNetElementSet destination, QuadriNetElementIdList originalIds, bool option)
        {
            destination.CopyFrom(source, originalIds);
        }

        /// <summary>
        /// Moves the locational attributes of the features of <paramref name="features"/> from the original net
        /// elements onto their copies in <paramref name="netElements"/> (as <paramref name="originalIds"/> pairs
        /// them); a location on a net element that was not copied there is dropped.
        /// </summary>
        public static void fixLocationalAttribute(QuadriFeatureSet features, QuadriNetElementSet netElements, QuadriNetElementIdList originalIds)
        {
            HashSet<int> copies = new HashSet<int>(netElements.GetNetElementIds());
            using (QuadriNetElementIdList pairs = new QuadriNetElementIdList())
            {
                foreach (KeyValuePair<int, int> pair in originalIds.Pairs)
                {
                    if (copies.Contains(pair.Value))
                    {
                        pairs.Add(pair.Key, pair.Value);
                    }
                }
                foreach (int featureId in features.GetFeaturesIdList())
                {
                    nvdb.FeatureData feature = features.Project.NativeData.Features[featureId];
                    List<nvdb.LocationalAttributeData> moved = new List<nvdb.LocationalAttributeData>();
                    QuadriModel.CopyLocationalAttributes(feature.LocationalAttributes, moved, pairs);
                    feature.LocationalAttributes.Clear();
                    feature.LocationalAttributes.AddRange(moved);
                    feature.IsDirty = true;
                }
            }
        }
    }
}
