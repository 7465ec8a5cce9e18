using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Gives a feature what its place on the network implies, after its locations changed: the values of the
    /// reference feature it lies on, and its associations to the features of the associated types it lies on.
    /// </summary>
    public static class NetworkCreator
    {
        /// <summary>
        /// Copies to the feature the values of the attribute types it shares with the feature of
        /// <paramref name="referenceFeatureTypeId"/> (e.g. the road reference) that lies where the feature starts on
        /// the network. Nothing changes when no reference type is given or no such feature lies there.
        /// </summary>
        public static void SetAttributesFromNetwork(QuadriFeatureItem feature, int? referenceFeatureTypeId)
        {
            if (feature == null || !referenceFeatureTypeId.HasValue || feature.FeatureTypeId == referenceFeatureTypeId.Value)
                return;
            QuadriFeatureItem reference = FindOnNetwork(feature, referenceFeatureTypeId.Value);
            if (reference == null)
                return;
            QuadriAttributeTypeSet types = feature.FeatureType.AttributeTypes;
            for (int i = 0; i < types.Count; i++)
            {
                QuadriBaseAttribute from;
                if (!reference.Attributes.TryGetAttribute(types[i].Id, out from))
                    continue;
                QuadriBaseAttribute to;
                if (!feature.Attributes.TryGetAttribute(types[i].Id, out to))
                    to = feature.Attributes.CreateNewAttribute(types[i].Id);
                to.SetValue(from.GetValue());
            }
        }

        /// <summary>
        /// Points each association attribute of the feature that is not set yet at the feature of the associated type
        /// that lies where the feature starts on the network.
        /// </summary>
        public static void CreateAssociations(QuadriFeatureItem feature)
        {
            if (feature == null)
                return;
            QuadriAttributeTypeSet types = feature.FeatureType.AttributeTypes;
            for (int i = 0; i < types.Count; i++)
            {
                QuadriFeatureTypeItem associatedType = types[i].AssociatedFeatureType;
                if (associatedType == null)
                    continue;
                QuadriBaseAttribute attribute;
                if (feature.Attributes.TryGetAttribute(types[i].Id, out attribute) && attribute.GetValue() != null)
                    continue;
                QuadriFeatureItem parent = FindOnNetwork(feature, associatedType.FeatureTypeId);
                if (parent == null)
                    continue;
                if (attribute == null)
                    attribute = feature.Attributes.CreateNewAttribute(types[i].Id);
                QuadriAssociationAttribute association = attribute as QuadriAssociationAttribute;
                if (association != null)
                    association.AssociatedFeature = parent;
            }
        }

        /// <summary>
        /// A feature of <paramref name="featureTypeId"/> other than <paramref name="feature"/> whose line or point
        /// locations cover the place where the feature's first located extent starts; null when none does.
        /// </summary>
        private static QuadriFeatureItem FindOnNetwork(QuadriFeatureItem feature, int featureTypeId)
        {
            QuadriRefLink refLink;
            double position;
            if (!FirstPlace(feature, out refLink, out position))
                return null;
            QuadriFeatureSet onLink = refLink.GetAllFeatures();
            for (int i = 0; i < onLink.Count; i++)
            {
                QuadriFeatureItem candidate = onLink.GetItemFromIndex(i);
                if (candidate.FeatureTypeId != featureTypeId || candidate.FeatureId == feature.FeatureId)
                    continue;
                foreach (QuadriBaseLocationalAttribute loc in candidate.LocationalAttributes.GetThisAndSubLocationalAttributes())
                {
                    QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                    if (line != null && line.RefLink != null && line.RefLink.NetElementId == refLink.NetElementId
                        && Math.Min(line.Start, line.End) <= position && position <= Math.Max(line.Start, line.End))
                        return candidate;
                    QuadriPointExtentAttribute point = loc as QuadriPointExtentAttribute;
                    if (point != null && point.RefLink != null && point.RefLink.NetElementId == refLink.NetElementId
                        && Math.Abs(point.Location - position) < 1e-9)
                        return candidate;
                }
            }
            return null;
        }

        /// <summary>
        /// The reference link and relative position where the feature's first line or point location starts.
        /// </summary>
        private static bool FirstPlace(QuadriFeatureItem feature, out QuadriRefLink refLink, out double position)
        {
            foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line != null && line.RefLink != null)
                {
                    refLink = line.RefLink;
                    position = Math.Min(line.Start, line.End);
                    return true;
                }
                QuadriPointExtentAttribute point = loc as QuadriPointExtentAttribute;
                if (point != null && point.RefLink != null)
                {
                    refLink = point.RefLink;
                    position = point.Location;
                    return true;
                }
            }
            refLink = null;
            position = 0;
            return false;
        }
    }
}
