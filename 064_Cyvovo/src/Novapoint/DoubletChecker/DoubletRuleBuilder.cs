/*
 * Builds the full set of comparison rules for the doublet check from fixed type ids. Each rule
 * table is keyed by a feature or attribute type id. It holds rule objects for matching features,
 * rules for structured attributes, presentation levels, an ordered list of types and a list of
 * types replaced when equal. GetRules calls the five private builders and packs their results into
 * one CompareRules.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class DoubletRuleBuilder
    {
        /// <summary>
        /// Every call builds new rule objects, so two callers never share the same rule instances.
        /// </summary>
        public CompareRules GetRules()
        {
            var rules = new CompareRules
            {
                RulesPerFeatureType = BuildFeatureRules(),
                RulesPerAttributeType = BuildAttributeRules(),
                DuplicateOrderRules = BuildDuplicateOrderRules(),
                ReplaceWhenEqualType = BuildReplaceWhenEqualType(),
                PresentationRules = BuildPresentationRules()
            };
            return rules;
        }

        /// <summary>
        /// Keys are feature type ids. Dictionary.Add throws on a repeated key, so each id may
        /// appear only once in this method.
        /// </summary>
        private Dictionary<int, FeatureRules> BuildFeatureRules()
        {
            var featuresRuleSetDictionary = new Dictionary<int, FeatureRules>();

            // Stored under key 0 and holds only the Guid rule.
            FeatureRules basicRules = new FeatureRules();
            basicRules.Add(new FeatureRuleGuid());
            featuresRuleSetDictionary.Add(0, basicRules);

            FeatureRules MiscRulesInstance = new FeatureRules();
            MiscRulesInstance.Add(new FeatureRuleGuid());
            MiscRulesInstance.Add(new FeatureRuleType());
            // Both string-attribute rules ignore case, and they differ in their rule type and
            // attribute id.
            MiscRulesInstance.Add(new FeatureRuleStringAttribute(RuleTypeEnum.SkipRule, 1500105, StringComparison.OrdinalIgnoreCase));
            MiscRulesInstance.Add(new FeatureRuleStringAttribute(RuleTypeEnum.Sequencial, 2001187, StringComparison.OrdinalIgnoreCase));
            featuresRuleSetDictionary.Add(1500026, MiscRulesInstance);

            FeatureRules StructureRulesInstance = new FeatureRules();
            StructureRulesInstance.Add(new FeatureRuleGuid());
            StructureRulesInstance.Add(new FeatureRuleType());
            // Unlike the pipe set below, this point-coordinate rule gets no 0.001 argument.
            StructureRulesInstance.Add(new FeatureRulePointCoordinate(2001031));
            StructureRulesInstance.Add(new FeatureRuleMatchingChildSubType(RuleTypeEnum.Sequencial, 1500153));
            StructureRulesInstance.Add(new FeatureRuleParentFeatureGuid(QuadriAffiliationType.Reference, RuleTypeEnum.MoreRules));
            StructureRulesInstance.Add(new FeatureRuleStringAttribute(RuleTypeEnum.MoreRules, 1500351, StringComparison.OrdinalIgnoreCase));
            StructureRulesInstance.Add(new FeatureRuleStringAttribute(RuleTypeEnum.Sequencial, 2001187, StringComparison.OrdinalIgnoreCase));
            featuresRuleSetDictionary.Add(1500025, StructureRulesInstance);

            // The pipe set has no Guid or type rule. Its parent rule uses the Owner affiliation,
            // while the structure set uses Reference.
            FeatureRules PipeRulesInstance = new FeatureRules();
            PipeRulesInstance.Add(new FeatureRulePointCoordinate(0.001, 2001031));
            PipeRulesInstance.Add(new FeatureRuleEnumInt(1500129));
            PipeRulesInstance.Add(new FeatureRuleParentFeatureGuid(QuadriAffiliationType.Owner, RuleTypeEnum.MoreRules));
            PipeRulesInstance.Add(new FeatureRuleStringAttribute(RuleTypeEnum.Sequencial, 2001187, StringComparison.OrdinalIgnoreCase));
            featuresRuleSetDictionary.Add(1500028, PipeRulesInstance);


            FeatureRules TelecomCableRulesInstance = new FeatureRules();
            // This set holds a single curve-geometry rule, built from 0.001 and attribute id
            // 1500122.
            TelecomCableRulesInstance.Add(new FeatureRuleCurveGeometry(0.001, 1500122));
            featuresRuleSetDictionary.Add(1500027, TelecomCableRulesInstance);

            // Can't use parent owner on linked features. Potentially it's referring to one of those features - so cannot see itself. 
            // Preferably this should be resolved when including parent guid's in the compare (FeatureRuleParentFeatureGuid). But it means 
            // that we need to make sure all parents have passed comparesets, which they can't, but new guid's must be keept in each dataset. 
            FeatureRules PointRulesInstance = new FeatureRules();
            // Same first three rules as the structure set, without the child, parent and string
            // rules.
            PointRulesInstance.Add(new FeatureRuleGuid());
            PointRulesInstance.Add(new FeatureRuleType());
            PointRulesInstance.Add(new FeatureRulePointCoordinate(2001031));

            featuresRuleSetDictionary.Add(1500059, PointRulesInstance);


            // Clever point, use parent to get basic rules only
            FeatureRules rules = new FeatureRules();
            // This single instance is shared by all sixteen keys added below, so a rule added to
            // it changes the rules of every one of those types.
            rules.Add(new FeatureRuleGuid());
            rules.Add(new FeatureRuleType());
            rules.Add(new FeatureRuleParentPoint(QuadriAffiliationType.Owner, 2001031));

            // Include all point features that should be checked to get the values from the lines using the basic rule
            featuresRuleSetDictionary.Add(1500012, rules);
            featuresRuleSetDictionary.Add(1500011, rules);
            featuresRuleSetDictionary.Add(1500002, rules);
            featuresRuleSetDictionary.Add(1500004, rules);

            featuresRuleSetDictionary.Add(1500015, rules);
            featuresRuleSetDictionary.Add(1500010, rules);
            featuresRuleSetDictionary.Add(1500018, rules);
            featuresRuleSetDictionary.Add(1500013, rules);

            featuresRuleSetDictionary.Add(1500022, rules);
            featuresRuleSetDictionary.Add(1500021, rules);
            featuresRuleSetDictionary.Add(1500014, rules);
            featuresRuleSetDictionary.Add(1500020, rules);

            featuresRuleSetDictionary.Add(1500008, rules);
            featuresRuleSetDictionary.Add(1500019, rules);
            featuresRuleSetDictionary.Add(1500017, rules);
            featuresRuleSetDictionary.Add(1500016, rules);

            FeatureRules RegulationLinePolygonRulesInstance = new FeatureRules();
            // This set has no Guid rule and matches on type and name, ignoring case.
            RegulationLinePolygonRulesInstance.Add(new FeatureRuleType());
            RegulationLinePolygonRulesInstance.Add(new FeatureRuleName(StringComparison.OrdinalIgnoreCase));

            featuresRuleSetDictionary.Add(1500007, RegulationLinePolygonRulesInstance);

            return featuresRuleSetDictionary;
        }

        /// <summary>
        /// Keys are the attribute type ids 1500279 and 2001147. Each set's rules are built from
        /// other attribute ids; the second set also compares text ignoring case.
        /// </summary>
        private Dictionary<int, AttributeRules> BuildAttributeRules()
        {
            var attributesRuleSetDictionary = new Dictionary<int, AttributeRules>();

            AttributeRules RepairAttributesInstance = new AttributeRules();
            RepairAttributesInstance.Add(new AttributeRuleStructEnumIntByIndex(1500273));
            attributesRuleSetDictionary.Add(1500279, RepairAttributesInstance);

            AttributeRules RelationAttributesInstance = new AttributeRules();
            RelationAttributesInstance.Add(new AttributeRuleStructEnumIntByIndex(1900052));
            RelationAttributesInstance.Add(new AttributeRuleStructBlobByIndex(1900051, StringComparison.OrdinalIgnoreCase));
            attributesRuleSetDictionary.Add(2001147, RelationAttributesInstance);
            return attributesRuleSetDictionary;
        }

        /// <summary>
        /// Only three feature types get a presentation level, and every other type has no entry
        /// here.
        /// </summary>
        private Dictionary<int, PresentationLevelEnum> BuildPresentationRules()
        {
            return new Dictionary<int, PresentationLevelEnum>
            {
                {1500026, PresentationLevelEnum.Attributes},
                {1500059, PresentationLevelEnum.All},
                {1500025, PresentationLevelEnum.All}
            };
        }

        /// <summary>
        /// Lists the five types that have their own rule instances in BuildFeatureRules, in the
        /// order they are added there.
        /// </summary>
        private List<int> BuildDuplicateOrderRules()
        {
            return new List<int>
            {
                1500026, 
                1500025, 
                1500028, 
                1500027, 
                1500059
            };
        }

        /// <summary>
        /// Holds the sixteen types that share the parent-point rule set, plus 1500007, whose set
        /// matches on type and name. That makes seventeen ids, none of them repeated.
        /// </summary>
        private List<int> BuildReplaceWhenEqualType()
        {
            return new List<int>
            {
                1500012, 
                1500011, 
                1500002, 
                1500004, 
                1500015,
                1500010, 
                1500018, 
                1500013, 
                1500022,
                1500021, 
                1500014, 
                1500020, 
                1500019,
                1500017, 
                1500016, 
                1500008,
                1500007
            };
        }
    }
}
