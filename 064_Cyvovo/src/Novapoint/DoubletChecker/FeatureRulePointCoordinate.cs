/*
 * Matches candidates whose own 3D point spatial attribute with AttributeTypeId lies at the checked
 * feature's position, within 0.1 in X and Y and a configurable Z tolerance; moreRules is always
 * true.
 */
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class FeatureRulePointCoordinate : FeatureRule
    {
        /// <summary>
        /// Z tolerance handed to EqualPoints; it defaults to 0.01, and a value of 0 is also turned
        /// into 0.01 there.
        /// </summary>
        private double Zaccuracy
        {
            get;
            set;
        }

        public FeatureRulePointCoordinate(int typeId = 0) : base(RuleTypeEnum.Sequencial)
        {
            FeatureRules = new FeatureRules();
            AttributeTypeId = typeId;
            RuleType = RuleTypeEnum.Sequencial;
            Zaccuracy = RulesModelHelper.CM_ACCURACY;
        }

        public FeatureRulePointCoordinate(double zAccuracy, int typeId = 0) : base(RuleTypeEnum.Sequencial)
        {
            FeatureRules = new FeatureRules();
            AttributeTypeId = typeId;
            RuleType = RuleTypeEnum.Sequencial;
            Zaccuracy = zAccuracy;
        }

        public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
        {
            moreRules = true;
            List<QuadriFeatureItem> result = new List<QuadriFeatureItem>();
            Point3D? featurePoint = feature.GetPoint3DFromSpatialAttribute(AttributeTypeId);
            if (!featurePoint.HasValue)
            {
                return result;
            }
            // Candidates without the point get null and are dropped.
            foreach (var existingFeature in existingFeatures)
            {
                Point3D? existingPoint = existingFeature.GetPoint3DFromSpatialAttribute(AttributeTypeId);
                // Example with the default tolerance: Z 10.000 against 10.005 with X 5.00 against
                // 5.08 matches, while Z 10.000 against 10.02 does not.
                if (RulesModelHelper.EqualPoints(featurePoint, existingPoint, Zaccuracy))
                {
                    result.Add(existingFeature);
                }
            }
            return result;
        }
    }
}
