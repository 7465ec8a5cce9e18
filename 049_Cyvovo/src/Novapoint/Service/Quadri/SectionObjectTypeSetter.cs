/*
 * Assigns object types and terrain material types to the object sections of long sections. It
 * looks up each section's source feature by object id and caches results per object id in two
 * dictionaries, so each object is resolved once until Clear is called. Material types come from a
 * rule tree that LoadConfigFile reads from XML; until that call the tree is empty. Types can be
 * set in two ways: one overload stamps a single type on every section, and the other resolves each
 * section against a feature set.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ObjectSection = Cyvovo.Novapoint.Core.ObjectSection;

namespace Cyvovo.Novapoint.Service.Quadri
{
    partial class SectionObjectTypeSetter
    {
        /// <summary>
        /// Object type per object id, filled only when SetSectionObjectTypeFromMedium resolves a
        /// type successfully.
        /// </summary>
        private Dictionary<long, ObjectSection.ObjectTypeType> m_objectTypes;
        /// <summary>
        /// Material type per object id; it stores 0 when the rule tree gives no material, so misses
        /// are cached as well.
        /// </summary>
        private Dictionary<long, int> m_objectMaterialTypes;
        /// <summary>
        /// Starts empty and is filled only by LoadConfigFile.
        /// </summary>
        private RuleTree m_ruleTree;
        private ILog m_log;

        // ------------------------------------------------------------------------
        public SectionObjectTypeSetter()
        {
            m_log = LogManager.GetLogger(typeof(SectionObjectTypeSetter));
            m_objectTypes = new Dictionary<long, ObjectSection.ObjectTypeType>();
            m_objectMaterialTypes = new Dictionary<long, int>();
            m_ruleTree = new RuleTree();
        }

        // ------------------------------------------------------------------------
        public bool LoadConfigFile()
        {
            // The current configuration folder is tried first, then the default folder, both under
            // a ProfileGenerator subfolder with the same file name.
            string path = Path.Combine(NovapointConfiguration.CurrentConfigFolder, "ProfileGenerator", "Default.ProfileGenerator.TerrainMaterialRuleTree.xml");
            if (!File.Exists(path))
            {
                path = Path.Combine(NovapointConfiguration.DefaultConfigFolder, "ProfileGenerator", "Default.ProfileGenerator.TerrainMaterialRuleTree.xml");
                if (!File.Exists(path))
                {
                    // Only the default-folder path is logged, since path has already been
                    // overwritten with it.
                    m_log.Error("Could not load " + path);
                    return false;
                }
            }
            // The rule tree is left unchanged when neither file exists and false is returned.
            m_ruleTree.ReadFromXML(path);
            return true;
        }

        // ------------------------------------------------------------------------
        public void SetSectionObjectType(ObjectSection.ObjectTypeType type, List<Section> sections)
        {
            // Every object section of every section gets the same type, and the caches are neither
            // read nor updated.
            foreach (Section section in sections)
            {
                foreach (ObjectSection objectSection in section.ObjectSections.Values)
                {
                    objectSection.ObjectType = type;
                }
            }
        }

        // ------------------------------------------------------------------------
        public void SetSectionObjectType( QuadriFeatureSet sourceFeatures, ObjectSection.ObjectTypeType defaultObjectType, List<Section> sections)
        {
            foreach (Section section in sections)
            {
                foreach (ObjectSection objectSection in section.ObjectSections.Values)
                {
                    // Each object section is resolved on its own against the feature set, with
                    // defaultObjectType passed on for that per-section overload.
                    SetSectionObjectType(objectSection, sourceFeatures, defaultObjectType);
                }
            }
        }

        // ------------------------------------------------------------------------
        public int GetMaterialType(QuadriFeatureItem feature, int objectId)
        {
            // The int id is widened to the long key that the cache uses.
            long key = objectId;
            if (!m_objectMaterialTypes.ContainsKey(key))
            {
                // The rule tree is evaluated only on the first request for an id. Later calls
                // return the cached value even if a different feature is passed with the same id.
                TerrainMaterialRuleTreeNode terrainMaterialRoot = m_ruleTree.Evaluate(feature) as TerrainMaterialRuleTreeNode;
                TerrainMaterialTypeHandler mt = null;
                if (null != terrainMaterialRoot && terrainMaterialRoot.MaterialTypes.Count > 0)
                {
                    // Only the first material type of the matching node is used; the rest are
                    // ignored.
                    mt = terrainMaterialRoot.MaterialTypes[0];
                }
                // No matching node, or a node with an empty MaterialTypes list, is stored as 0.
                m_objectMaterialTypes[key] = null != mt ? mt.MaterialType : 0;
            }
            return m_objectMaterialTypes[key];
        }

        // ------------------------------------------------------------------------
        public void Clear()
        {
            // Only the per-object caches are emptied; the loaded rule tree is kept, so
            // LoadConfigFile need not be called again.
            m_objectTypes.Clear();
            m_objectMaterialTypes.Clear();
        }

        // ------------------------------------------------------------------------
        private bool SetSectionObjectTypeFromMedium(ObjectSection objectSection, QuadriFeatureSet sourceFeatures)
        {
            // A cached type is applied straight away, without looking the feature up again.
            if (m_objectTypes.ContainsKey(objectSection.ObjectId))
            {
                objectSection.ObjectType = m_objectTypes[objectSection.ObjectId];
                return true;
            }
            // The long object id is narrowed to int for the feature lookup, so the lookup only
            // matches ids in int range.
            QuadriFeatureItem item = sourceFeatures.GetItemFromID((int)objectSection.ObjectId);
            if (null == item)
            {
                // Returns false when the feature set has no item for this id, and nothing is
                // cached.
                return false;
            }
            ObjectSection.ObjectTypeType objectType = new ObjectSection.ObjectTypeType();
            if (GetObjectTypeFromMedium(item, ref objectType))
            {
                objectSection.ObjectType = objectType;
                // Only successful resolutions are cached, so a failed id is looked up again on the
                // next call.
                m_objectTypes[objectSection.ObjectId] = objectSection.ObjectType;
                return true;
            }
            // Keeps item reachable until this point, so it cannot be garbage-collected while
            // GetObjectTypeFromMedium may still be using it.
            GC.KeepAlive(item);
            return false;
        }

        // ------------------------------------------------------------------------
        private void SetMaterialType(ObjectSection objectSection, QuadriFeatureSet sourceFeatures)
        {
            // When no feature matches the id, the section's material type and name are left as
            // they were.
            QuadriFeatureItem item = sourceFeatures.GetItemFromID((int)objectSection.ObjectId);
            if (null == item)
            {
                return;
            }
            // The material type goes through the per-id cache, while the name is always read fresh
            // from the feature's type name.
            objectSection.MaterialType = GetMaterialType(item, (int)objectSection.ObjectId);
            objectSection.MaterialName = item.FeatureTypeName;
        }

        // ------------------------------------------------------------------------
        private static bool IsFromAlignmentTask(ObjectSection objectSection, QuadriFeatureSet sourceFeatures)
        {
            // A serializer instance is created here only to read its Tag for the comparison below.
            AlignmentTaskSerializer alignTaskSerializer = new AlignmentTaskSerializer();
            // A null list of task definitions counts as not coming from an alignment task.
            List<QuadriTaskDefinition> taskDefinitions = sourceFeatures.Model.TaskTree.GetTaskDefinitions((int)objectSection.ObjectId);
            if (null == taskDefinitions)
            {
                return false;
            }
            foreach (QuadriTaskDefinition taskDefinition in taskDefinitions)
            {
                // Returns on the first task definition whose type tag matches the alignment
                // serializer's tag.
                if (taskDefinition.TaskTypeTag == alignTaskSerializer.Tag)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
