using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The doublet check's parent rule: an imported feature is a doublet of the existing ones whose parent, in the
    /// association the rule names (as the feature catalogue declares it), is the imported feature's parent.
    /// </summary>
    public class DoubletCheckTests : IDisposable
    {
        private readonly bool m_Configured;

        public DoubletCheckTests()
        {
            if (!QuadriModel.IsConfigured)
            {
                QuadriModel.Configure(new QuadriConfigurationParams { ApplicationVersion = new Version(1, 0), ApplicationName = "DoubletCheckTests", MainThread = Thread.CurrentThread, TaskPerformerRegistry = new TaskPerformerRegistry() });
                m_Configured = true;
            }
        }

        public void Dispose()
        {
            if (m_Configured)
            {
                QuadriModel.Unconfigure();
            }
        }

        private const string Registry =
            "<TypeRegistry id=\"8\" name=\"Drainage\" standard=\"Test\" owner=\"Qg4\" producer=\"DoubletCheckTests\">" +
            "<FeatureType id=\"1\" name=\"Manhole\" />" +
            "<FeatureType id=\"2\" name=\"Pipe\"><AttributeType id=\"201\" name=\"Manhole\" valueType=\"VALUE_INT_T\" associatedFeatureType=\"1\" affiliation=\"Owner\" /></FeatureType>" +
            "</TypeRegistry>";

        [Fact]
        public void AFeatureIsADoubletOfThoseOwnedByItsOwner()
        {
            string folder = Path.Combine(Path.GetTempPath(), "DoubletCheckTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string registryFile = Path.Combine(folder, "Drainage.xml");
                File.WriteAllText(registryFile, Registry);
                using (QuadriModel model = QuadriModel.CreateNew(Path.Combine(folder, "Drainage" + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = registryFile }, QuadriModelCategory.Local))
                {
                    QuadriFeatureSet features = model.Project.GetEmptyFeatureSet();
                    QuadriFeatureItem manhole = features.CreateNewFeature(1);
                    QuadriFeatureItem otherManhole = features.CreateNewFeature(1);
                    QuadriFeatureItem imported = features.CreateNewFeature(2);
                    imported.Attributes.CreateNewAttribute(201).SetValue(manhole);
                    QuadriFeatureItem sameOwner = features.CreateNewFeature(2);
                    sameOwner.Attributes.CreateNewAttribute(201).SetValue(manhole);
                    QuadriFeatureItem otherOwner = features.CreateNewFeature(2);
                    otherOwner.Attributes.CreateNewAttribute(201).SetValue(otherManhole);
                    List<QuadriFeatureItem> existing = new List<QuadriFeatureItem> { sameOwner, otherOwner };

                    bool moreRules;
                    List<QuadriFeatureItem> doublets = new FeatureRuleParentFeatureGuid(QuadriAffiliationType.Owner, RuleTypeEnum.Sequencial).Filter(imported, existing, out moreRules);
                    Assert.True(moreRules);
                    Assert.Equal(new[] { sameOwner.FeatureId }, doublets.ConvertAll(f => f.FeatureId));
                    Assert.Equal(QuadriAffiliationType.Owner, ((QuadriAssociationAttribute)imported.Attributes.GetAttribute(201)).AffiliationTypeForAssociatedFeature);

                    Assert.Empty(new FeatureRuleParentFeatureGuid(QuadriAffiliationType.Reference, RuleTypeEnum.Sequencial).Filter(imported, existing, out moreRules));
                    Assert.False(moreRules);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
