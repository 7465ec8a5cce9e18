/*
 * Builds a string-to-integer map of cut attributes for the volume creator by passing the model and
 * two fixed ids to VolumeCreatorResultAttributesHelper.GenerateEnumAttributes.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Misc
{
    public class VolumeCreatorCutAttributesGenerator
    {
        private QuadriModel m_CurrentModel;

        //Parameters of feature query and the attribute we pick CutAttributes from.
        private int m_CutFeatureId = 121002;
        private int m_CivilEngineeringClassification = 121013;


        public VolumeCreatorCutAttributesGenerator(QuadriModel currentModel)
        {
            m_CurrentModel = currentModel;
        }

        public Dictionary<string, int> GenerateCutEnumAttributes()
        {
            // The ids never change, so every call queries the same feature and attribute against
            // the model given at construction.
            return VolumeCreatorResultAttributesHelper.GenerateEnumAttributes(m_CurrentModel, m_CutFeatureId, m_CivilEngineeringClassification);
        }
    }
}
