/*
 * At construction, collects descriptions of three layer feature types from the model's complete
 * feature type set. Each description pairs a feature type id with its name and with the legal
 * values of its purpose and material enumeration attributes. A type is kept only when the model
 * returns a non-empty name for it, so the collection can hold zero to three entries. Callers read
 * the results keyed by type id or by type name.
 */
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    public class VolumeCreatorFillAttributesGenerator
    {
        private Cyvovo.Novapoint.Core.QuadriModel m_CurrentModel;
        private Dictionary<int, FillResultFeature> m_FillFeatureTypes = new Dictionary<int, FillResultFeature>();
        /// <summary>
        /// InitializeFillFeatureTypes uses these ids in triples: feature type, purpose attribute,
        /// material attribute. If the purpose or material id does not name an enumeration attribute
        /// of that feature type, the matching dictionary stays empty.
        /// </summary>
        private int m_FillLayer_FeatureTypeId = 121001;
        private int m_FillLayer_PurposeId = 121016;
        private int m_FillLayer_MaterialId = 121001;
        private int m_StructureLayer_FeatureTypeId = 121004;
        private int m_StructureLayer_PurposeId = 121002;
        private int m_StructureLayer_MaterialId = 121001;
        private int m_EmbedmentLayer_FeatureTypeId = 171001;
        private int m_EmbedmentLayer_PurposeId = 171006;
        private int m_EmbedmentLayer_MaterialId = 171007;

        public VolumeCreatorFillAttributesGenerator(QuadriModel model)
        {
            m_CurrentModel = model;
            this.InitializeFillFeatureTypes();
        }

        private void InitializeFillFeatureTypes()
        {
            FillResultFeature fillLayerFeatureType = new FillResultFeature();
            // A failed lookup discards the partly filled object. Because the map is keyed by
            // feature type id, two triples with the same id would make Add throw.
            if (CreateFillResultFeature(ref fillLayerFeatureType, m_FillLayer_FeatureTypeId, m_FillLayer_PurposeId, m_FillLayer_MaterialId))
                m_FillFeatureTypes.Add(fillLayerFeatureType.FeatureTypeId, fillLayerFeatureType);
            FillResultFeature structureLayerFeatureType = new FillResultFeature();
            if (CreateFillResultFeature(ref structureLayerFeatureType, m_StructureLayer_FeatureTypeId, m_StructureLayer_PurposeId, m_StructureLayer_MaterialId))
                m_FillFeatureTypes.Add(structureLayerFeatureType.FeatureTypeId, structureLayerFeatureType);
            FillResultFeature embedmentLayerFeatureType = new FillResultFeature();
            if (CreateFillResultFeature(ref embedmentLayerFeatureType, m_EmbedmentLayer_FeatureTypeId, m_EmbedmentLayer_PurposeId, m_EmbedmentLayer_MaterialId))
                m_FillFeatureTypes.Add(embedmentLayerFeatureType.FeatureTypeId, embedmentLayerFeatureType);
            
        }

        /// <summary>
        /// Returns false as soon as the name lookup yields null or empty, leaving only
        /// FeatureTypeId set. Otherwise it fills the remaining fields and returns true.
        /// </summary>
        private bool CreateFillResultFeature(ref FillResultFeature fillResultFeature, int featureTypeId, int purposeId, int materialId)
        {
            fillResultFeature.FeatureTypeId = featureTypeId;
            string featureTypeName = VolumeCreatorResultAttributesHelper.GetFeatureTypeName(m_CurrentModel, fillResultFeature.FeatureTypeId);
            if (!string.IsNullOrEmpty(featureTypeName))
                fillResultFeature.FeatureTypeName = featureTypeName;
            else
                return false;

            fillResultFeature.PurposeId = purposeId;
            fillResultFeature.MaterialId = materialId;
            fillResultFeature.Purposes = VolumeCreatorResultAttributesHelper.GenerateEnumAttributes(m_CurrentModel, fillResultFeature.FeatureTypeId, fillResultFeature.PurposeId);
            fillResultFeature.Materials = VolumeCreatorResultAttributesHelper.GenerateEnumAttributes(m_CurrentModel, fillResultFeature.FeatureTypeId, fillResultFeature.MaterialId);

            return true;
        }

        /// <summary>
        /// Builds a new dictionary on every call that re-keys the same objects by feature type
        /// name. Add throws ArgumentException if two kept types share a name.
        /// </summary>
        public Dictionary<string, FillResultFeature> GetFillFeaturesWithKeyName()
        {
            Dictionary<string, FillResultFeature> fillFeaturesByKeyName = new Dictionary<string, FillResultFeature>();
            foreach (KeyValuePair<int, FillResultFeature> fillFeaturePair in m_FillFeatureTypes)
                fillFeaturesByKeyName.Add(fillFeaturePair.Value.FeatureTypeName, fillFeaturePair.Value);
            return fillFeaturesByKeyName;
        }

        /// <summary>
        /// Returns the internal dictionary itself, so any changes callers make alter this
        /// generator's state.
        /// </summary>
        public Dictionary<int, FillResultFeature> FillFeatureTyes
        {
            get { return m_FillFeatureTypes; }
        }
    }

    /// <summary>
    /// Purposes and Materials map an enumeration value's short text to its id. The constructor
    /// starts them empty, so they are not null before being filled.
    /// </summary>
    public class FillResultFeature
    {
        public FillResultFeature()
        {
            this.Purposes = new Dictionary<string, int>();
            this.Materials = new Dictionary<string, int>();
        }

        public int FeatureTypeId { get; set; }
        public string FeatureTypeName { get; set; }
        public int PurposeId { get; set; }
        public Dictionary<string, int> Purposes { get; set; }
        public int MaterialId { get; set; }
        public Dictionary<string, int> Materials { get; set; }
    }
}
