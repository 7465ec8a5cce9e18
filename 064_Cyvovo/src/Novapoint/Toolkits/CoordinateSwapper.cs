using System.Collections.Generic;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Switches the X and Y coordinates of features and net elements, for data read with its axes in the
    /// other order. The progress item, when set, advances one step a feature and net element.
    /// </summary>
    public class CoordinateSwapper
    {
        public IProgressItem ProgressItem { get; set; }

        /// <summary>Switches X and Y of every feature of the set and every net element of the other set.</summary>
        public void SwapCoordinates(QuadriFeatureSet features, QuadriNetElementSet netElements)
        {
            var featureIds = new List<int>();
            for (int i = 0; i < features.Count; i++)
            {
                featureIds.Add(features.GetItem(i).FeatureId);
            }
            ProgressItem?.StartProcess(featureIds.Count + netElements.Count);
            Swap(features, featureIds);
            for (int i = 0; i < netElements.Count; i++)
            {
                QuadriNetElementItem netElement = netElements.GetItem(i);
                nvdb.NetElementData data;
                if (netElement.Project.NativeData.NetElements.TryGetValue(netElement.NetElementId, out data))
                {
                    SwapPoints(data.Points);
                    data.IsDirty = true;
                }
                ProgressItem?.PerformStep();
            }
        }

        /// <summary>Switches X and Y of the features of the set that <paramref name="featureIds"/> names.</summary>
        public void SwapCoordinates(QuadriFeatureSet features, List<int> featureIds)
        {
            ProgressItem?.StartProcess(featureIds.Count);
            Swap(features, featureIds);
        }

        private void Swap(QuadriFeatureSet features, List<int> featureIds)
        {
            foreach (int featureId in featureIds)
            {
                QuadriFeatureItem feature = features.GetItemFromID(featureId);
                nvdb.FeatureData data;
                if (feature != null && feature.Project.NativeData.Features.TryGetValue(featureId, out data))
                {
                    foreach (object value in data.Attributes.Values)
                    {
                        if (value is double[][][] geometry)
                        {
                            foreach (double[][] part in geometry)
                            {
                                SwapPoints(part);
                            }
                            data.IsDirty = true;
                        }
                    }
                }
                ProgressItem?.PerformStep();
            }
        }

        private static void SwapPoints(double[][] points)
        {
            foreach (double[] point in points)
            {
                double x = point[0];
                point[0] = point[1];
                point[1] = x;
            }
        }
    }
}
