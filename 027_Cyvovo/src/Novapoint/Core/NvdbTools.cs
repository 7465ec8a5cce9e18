using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.LinearReferences;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Reads the road references (the features of the road reference type, "Nvdb.RoadReference") that lie where a
    /// feature or a reference link part lies on the network.
    /// </summary>
    public static class NvdbTools
    {
        /// <summary>
        /// The name of the feature type of the road references.
        /// </summary>
        public const string RoadReferenceTypeName = "Nvdb.RoadReference";

        /// <summary>
        /// The road references that overlap the feature's line locations; an ArgumentException when the model's
        /// catalogue has no road reference type.
        /// </summary>
        public static QuadriRoadRefSet GetRoadRefs(QuadriFeatureItem feature)
        {
            List<Tuple<int, double, double>> stretches = new List<Tuple<int, double, double>>();
            foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line != null && line.RefLink != null)
                    stretches.Add(Tuple.Create(line.RefLink.NetElementId, Math.Min(line.Start, line.End), Math.Max(line.Start, line.End)));
            }
            return GetRoadRefs(feature.Model, stretches);
        }

        /// <summary>
        /// The road references that overlap the stretch of its reference link the part runs along.
        /// </summary>
        public static QuadriRoadRefSet GetRoadRefs(QuadriRefLinkPart refLinkPart)
        {
            double start = refLinkPart.StartPort.Location;
            double end = refLinkPart.EndPort.Location;
            List<Tuple<int, double, double>> stretches = new List<Tuple<int, double, double>>();
            stretches.Add(Tuple.Create(refLinkPart.RefLink.NetElementId, Math.Min(start, end), Math.Max(start, end)));
            return GetRoadRefs(refLinkPart.Model, stretches);
        }

        private static QuadriRoadRefSet GetRoadRefs(QuadriModel model, List<Tuple<int, double, double>> stretches)
        {
            LinearReferenceSystem system = LinearReferenceSystemManager.MakeLinearReferenceSystem(model.Project, RoadReferenceTypeName);
            List<LinkExtent> extents = stretches.ConvertAll(s => new LinkExtent(s.Item1, s.Item2, s.Item3));
            List<int> ids = new List<int>();
            foreach (LinearReferenceSequence sequence in system.FindLinearReferences(extents))
            {
                if (!ids.Contains(sequence.Reference.FeatureId))
                    ids.Add(sequence.Reference.FeatureId);
            }
            return QuadriRoadRefSet.Create(model, ids);
        }
    }
}
