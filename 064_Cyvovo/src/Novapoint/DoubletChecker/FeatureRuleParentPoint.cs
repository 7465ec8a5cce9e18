/*
 * Matches candidates whose parent, reached through the given affiliation type, lies at the same
 * position as the checked feature's first parent. Positions come from the parent's 3D point
 * spatial attribute with AttributeTypeId and are compared with RulesModelHelper.EqualPoints, which
 * allows 0.1 in X and Y and 0.01 in Z. moreRules is always true, even when nothing matches.
 */
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRuleParentPoint : FeatureRule
    {
        public FeatureRuleParentPoint(QuadriAffiliationType affiliationType, int typeId = 0) : base(RuleTypeEnum.Sequencial)
        {
            AffiliationType = affiliationType;
            RuleType = RuleTypeEnum.Sequencial;
            AttributeTypeId = typeId;
        }
        public QuadriAffiliationType AffiliationType { get; set; }


        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = true;
            var result = new List<QuadriFeatureItem>();
            var featureParents = feature.GetAssociationParents(AffiliationType);
            if (featureParents == null)
            {
                return result;
            }
            List<QuadriFeatureItem> featureParentList = DoubletCheck.FeatureSetToList(featureParents);
            if (featureParentList.Count == 0)
            {
                return result;
            }
            var featureParent = featureParentList[0];
            // May throw TypeAccessException if the parent's spatial attribute with this id is not
            // a 3D point; a missing attribute ends the search with no matches.
            Point3D? featueParentPoint = featureParent.GetPoint3DFromSpatialAttribute(AttributeTypeId);
            if (!featueParentPoint.HasValue)
            {
                return result;
            }

            foreach (var existingFeature in existingFeatures)
            {
                var existingParents = existingFeature.GetAssociationParents(AffiliationType);
                if (existingParents != null)
                {
                    List<QuadriFeatureItem> existingParentList = DoubletCheck.FeatureSetToList(existingParents);
                    foreach (var existingParent in existingParentList)
                    {
                        Point3D? existingParentPoint = existingParent.GetPoint3DFromSpatialAttribute(AttributeTypeId);
                        // A candidate parent without the point gives null, which EqualPoints never
                        // treats as equal.
                        if (RulesModelHelper.EqualPoints(featueParentPoint, existingParentPoint))
                        {
                            result.Add(existingFeature);
                            // Stopping at the first matching parent adds each candidate at most
                            // once.
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
