/*
 * Builds a local model from a one-type registry written into the test folder, makes plan features
 * in an empty feature set, and passes an imported feature and a list of stored ones to a
 * FeatureRules chain's Filters. Each rule narrows the candidates the rule before it left. The
 * tests expect codes and names to match regardless of case, points to match within a small shift,
 * and a MoreRules rule that matches nothing to end the chain with every candidate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The doublet check: a chain of feature rules narrows the stored features to those an imported feature doubles.
    /// </summary>
    public class DoubletCheckTests : ModelTestBase
    {
        private readonly QuadriModel m_Model;

        /// <summary>
        /// Feature type 1 carries the string attribute 101 that Plan sets, and the spatial
        /// attribute 102 that Located fills and the point rule reads.
        /// </summary>
        private const string Registry =
            "<TypeRegistry id=\"7\" name=\"Plans\" standard=\"Test\" owner=\"Qg4\" producer=\"DoubletCheckTests\">" +
            "<FeatureType id=\"1\" name=\"Plan\"><AttributeType id=\"101\" name=\"Code\" valueType=\"VALUE_STRING_T\" /><AttributeType id=\"102\" name=\"Position\" spatialType=\"1\" /></FeatureType>" +
            "</TypeRegistry>";

        public DoubletCheckTests()
        {
            string registryFile = Path.Combine(m_Folder, "Plans.xml");
            File.WriteAllText(registryFile, Registry);
            // Each test gets a new model built on this registry, so the registry file has to be
            // written before the create arguments name it.
            m_Model = QuadriModel.CreateNew(Path.Combine(m_Folder, "Plans" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local);
        }

        public override void Dispose()
        {
            m_Model.Dispose();
            base.Dispose();
        }

        private QuadriFeatureItem Plan(QuadriFeatureSet features, string name, string code)
        {
            QuadriFeatureItem plan = features.CreateNewFeature(1);
            plan.Name = name;
            plan.Attributes.CreateNewAttribute(101).SetValue(code);
            return plan;
        }

        [Fact]
        public void TheStoredFeatureWithTheSameCodeAndNameIsFoundAsTheImportedFeaturesDoublet()
        {
            QuadriFeatureSet features = m_Model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem doublet = Plan(features, "PLAN 1", "ST42");
            // The string rule keeps the two stored plans coded ST42, since they match the imported
            // st42 regardless of case; the name rule then keeps PLAN 1 against Plan 1, so Plan 2
            // and X9 drop out.
            List<QuadriFeatureItem> stored = new List<QuadriFeatureItem> { Plan(features, "Plan 2", "ST42"), doublet, Plan(features, "Plan 1", "X9") };
            QuadriFeatureItem imported = Plan(features, "Plan 1", "st42");
            FeatureRules rules = new FeatureRules { new FeatureRuleStringAttribute(RuleTypeEnum.MoreRules, 101), new FeatureRuleName() };

            List<QuadriFeatureItem> found = rules.Filters(imported, stored);

            Assert.Equal(doublet.Guid, Assert.Single(found).Guid);
        }

        [Fact]
        public void TheStoredFeatureAtTheImportedFeaturesPointIsFoundAsItsDoublet()
        {
            QuadriFeatureSet features = m_Model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem doublet = Located(features, new Point3D(100.05, 20, 5));
            // The imported point is 0.07 off in x from both stored points; the test expects that
            // shift to count as the same point and the 0.5 difference in z not to.
            List<QuadriFeatureItem> stored = new List<QuadriFeatureItem> { Located(features, new Point3D(100.05, 20, 5.5)), doublet };
            QuadriFeatureItem imported = Located(features, new Point3D(100.12, 20, 5));

            List<QuadriFeatureItem> found = new FeatureRules { new FeatureRulePointCoordinate(102) }.Filters(imported, stored);

            Assert.Equal(doublet.Guid, Assert.Single(found).Guid);
        }

        private QuadriFeatureItem Located(QuadriFeatureSet features, Point3D point)
        {
            QuadriFeatureItem plan = features.CreateNewFeature(1);
            // The registry has only one spatial attribute, Position, so index 0 is attribute 102,
            // which the point rule compares.
            new ApplyPointGeometryCommand(plan, plan.FeatureType.SpatialAttributeTypes[0], point).Execute();
            return plan;
        }

        [Fact]
        public void AMoreRulesRuleThatMatchesNothingEndsTheChainWithAllCandidates()
        {
            QuadriFeatureSet features = m_Model.Project.GetEmptyFeatureSet();
            List<QuadriFeatureItem> stored = new List<QuadriFeatureItem> { Plan(features, "Plan 1", "ST42"), Plan(features, "Plan 2", "X9") };
            QuadriFeatureItem imported = Plan(features, "Plan 1", "ZZ");
            FeatureRules rules = new FeatureRules { new FeatureRuleStringAttribute(RuleTypeEnum.MoreRules, 101), new FeatureRuleName() };

            // No stored plan has code ZZ, so the chain stops there; the name rule, which would
            // keep only Plan 1, never runs and both candidates come back.
            Assert.Equal(2, rules.Filters(imported, stored).Count);
        }
    }
}
