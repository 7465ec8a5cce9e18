/*
 * Loads a JSON classification configuration, caches it per feature catalogue, and uses it to write
 * classification codes and running numbers into feature attributes. GetConfig looks for the file
 * in the current configuration folder and then the default one, fills in empty location lists, and
 * checks the result against the model. The ApplyNode overloads pick attribute lookup functions and
 * then walk a classification node's parent chain, sharing one set of already written attribute ids
 * across the whole walk. The options and ribbon classes let the user pick a reference link in the
 * current model, store it as a one-item net element set, and show the count on the ribbon button.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.CoClass;

using G = Cyvovo.Novapoint.Core.UI.ClassificationPresentation.Model.GenericClassificationNodeCategory;
using Cyvovo.Novapoint.Tools;


namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// This holds the classification configurations. This is read from a JSON file in the configuration folder.
    /// </summary>
    public class ClassificationConfig
    {
        /// <summary>
        /// Static cache shared by every caller, keyed by the feature catalogue's PersistentId. A
        /// stored null means a configuration was read but did not fit that catalogue, so the file
        /// is not read again for it.
        /// </summary>
        private static Dictionary<int, ClassificationConfig> m_indexedConfigs = new Dictionary<int, ClassificationConfig>();

        /// <summary>
        /// Returns the file in the current configuration folder if it exists, otherwise the one in
        /// the default folder, otherwise null.
        /// </summary>
        private static string GetConfigFile()
        {
            var configFile = System.IO.Path.Combine(NovapointConfiguration.CurrentConfigFolder, "ClassificationConfig.json");
            if (System.IO.File.Exists(configFile))
            {
                return configFile;
            }

            configFile = System.IO.Path.Combine(NovapointConfiguration.DefaultConfigFolder, "ClassificationConfig.json");
            if (System.IO.File.Exists(configFile))
            {
                return configFile;
            }

            return null;
        }

        /// <summary>
        /// Goes through GetConfig, so the first call for a catalogue may read the file and fill the
        /// cache.
        /// </summary>
        public static bool HasConfig(QuadriModel model)
        {
            return GetConfig(model) != null;
        }

        /// <summary>
        /// Only reports to the user log. Callers still have to check GetConfig or HasConfig before
        /// they use a configuration.
        /// </summary>
        public static void CheckForConfig(QuadriModel model)
        {
            if (!HasConfig(model))
            {
                ILog log = Cyvovo.Core.Log.UserLogManager.GetLogger(typeof(ClassificationConfig));
                log.Error(Resources.NotCompatibleCoClassConfig);
            }
        }

        /// <summary>
        /// Returns null for a null model. A missing file, an empty deserialization or an exception
        /// also return null, but those cases are not cached, so a later call tries the file again.
        /// </summary>
        public static ClassificationConfig GetConfig(QuadriModel model)
        {
            if (model == null)
            {
                return null;
            }

            ClassificationConfig config = null;
            int fId = model.Project.FeatureCatalogue.PersistentId;
            // A cache hit can hand back a stored null, which then goes straight out as the result.
            if (!m_indexedConfigs.TryGetValue(fId, out config))
            {
                string configFile = GetConfigFile();
                if (configFile != null)
                {
                    try
                    {
                        using (System.IO.StreamReader reader = System.IO.File.OpenText(configFile))
                        {
                            config = JsonConvert.DeserializeObject<ClassificationConfig>(reader.ReadToEnd());
                            if(config != null)
                            {
                                // Empty lists stand in for sections the JSON leaves out, so
                                // FindLocationFeature, GetCoClassLocInfo and the mapped-id lookups
                                // can call Find on these two lists without a null check.
                                if (config.LocationFeatures == null)
                                {
                                    config.LocationFeatures = new List<ClassificationLocationFeature>();
                                }

                                if (config.LocationFeatureWithStructCats == null)
                                {
                                    config.LocationFeatureWithStructCats = new List<ClassificationLocationFeatureWithStructCat>();
                                }

                                // An incompatible configuration is cached as null under this
                                // catalogue id, so later calls get null without reading the file
                                // again.
                                if (!config.IsCompatible(model))
                                {
                                    config = null;
                                }

                                // Add cannot clash here, because TryGetValue has just shown the
                                // key is absent.
                                m_indexedConfigs.Add(fId, config);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error goes to the log4net developer log, not the user log. The early
                        // return skips caching.
                        ILog log = LogManager.GetLogger(typeof(ClassificationConfig));
                        log.Error(ex.Message, ex);

                        return null;
                    }
                }
            }

            return config;
        }

        /// <summary>
        /// Builds a configuration in code instead of reading JSON. Because ModelInfos stays null,
        /// IsCompatible accepts it for any model. It is not put into the cache.
        /// </summary>
        public static ClassificationConfig MakeDefaultConfig()
        {
            ClassificationConfig config = new ClassificationConfig
            {
                ClassificationPsetGrpId = 181301,
                ClassificationTag = 181316,
                CategoriesDivider = ".",
                TypeAndRunningNumberDivider = "_",
                LocalisationIndication = "++",
                ProductIndication = "-",
                ClassificationAspectSetsDivider = "/",
                LocationFeatures = new List<ClassificationLocationFeature>()
            };
            config.LocationFeatures.Add(new ClassificationLocationFeature { FeatureTypeId = 102000057, CodeAttrTypeId = 181500, CodeRunningNumberAttrTypeId = 0, NumberOfDigitsOnRunningNumber = 0, MappedCodeAttrTypeId = 181302, MappedCodeRunningNumberAttrTypeId = 0, DefaultRN = "", CanOverlapped = false });
            config.LocationFeatures.Add(new ClassificationLocationFeature { FeatureTypeId = 102000049, CodeAttrTypeId = 181500, CodeRunningNumberAttrTypeId = 0, NumberOfDigitsOnRunningNumber = 0, MappedCodeAttrTypeId = 181303, MappedCodeRunningNumberAttrTypeId = 0, DefaultRN = "", CanOverlapped = false });
            config.LocationFeatures.Add(new ClassificationLocationFeature { FeatureTypeId = 102000050, CodeAttrTypeId = 181501, CodeRunningNumberAttrTypeId = 0, NumberOfDigitsOnRunningNumber = 0, MappedCodeAttrTypeId = 181304, MappedCodeRunningNumberAttrTypeId = 0, DefaultRN = "", CanOverlapped = false });
            config.LocationFeatures.Add(new ClassificationLocationFeature { FeatureTypeId = 102000051, CodeAttrTypeId = 181502, CodeRunningNumberAttrTypeId = 0, NumberOfDigitsOnRunningNumber = 0, MappedCodeAttrTypeId = 181305, MappedCodeRunningNumberAttrTypeId = 0, DefaultRN = "", CanOverlapped = false });

            config.LocationFeatureWithStructCats = new List<ClassificationLocationFeatureWithStructCat>();
            // Entries with a structural category also carry a CategoryId, which
            // FindMappedCodeAttrTypeId matches against a node's categoryIdentifier. The
            // running-number digit counts match the length of the DefaultRN placeholder: 2 for
            // "##" and 3 for "###".
            config.LocationFeatureWithStructCats.Add(new ClassificationLocationFeatureWithStructCat { FeatureTypeId = 102000052, CodeAttrTypeId = 181503, CodeRunningNumberAttrTypeId = 181508, NumberOfDigitsOnRunningNumber = 2, MappedCodeAttrTypeId = 181306, MappedCodeRunningNumberAttrTypeId = 181307, DefaultRN = "##", CategoryId = "140", CanOverlapped = false });
            config.LocationFeatureWithStructCats.Add(new ClassificationLocationFeatureWithStructCat { FeatureTypeId = 102000053, CodeAttrTypeId = 181505, CodeRunningNumberAttrTypeId = 181509, NumberOfDigitsOnRunningNumber = 3, MappedCodeAttrTypeId = 181308, MappedCodeRunningNumberAttrTypeId = 181309, DefaultRN = "###", CategoryId = "119", CanOverlapped = true });

            config.FunctionalClassificationCodes = new List<FunctionalClassificationCode>();
            // Functional codes are keyed by CatId. NumDigitInType and NumDigitInRunningNumber
            // match the lengths of DefaultType and DefaultRN.
            config.FunctionalClassificationCodes.Add(new FunctionalClassificationCode { CatId = "121", NumDigitInType = 2, NumDigitInRunningNumber = 2, MappedCodeATypeId = 181310, MappedRNATypeId = 181311, DefaultType = "##", DefaultRN = "##" });
            config.FunctionalClassificationCodes.Add(new FunctionalClassificationCode { CatId = "143", NumDigitInType = 2, NumDigitInRunningNumber = 2, MappedCodeATypeId = 181312, MappedRNATypeId = 181313, DefaultType = "##", DefaultRN = "##" });
            config.FunctionalClassificationCodes.Add(new FunctionalClassificationCode { CatId = "145", NumDigitInType = 2, NumDigitInRunningNumber = 3, MappedCodeATypeId = 181314, MappedRNATypeId = 181315, DefaultType = "##", DefaultRN = "###" });
            return config;
        }

        /// <summary>
        /// Inside this class, instances come only from GetConfig and MakeDefaultConfig.
        /// </summary>
        private ClassificationConfig()
        { }

        /// <summary>
        /// A null list means no restriction, so IsCompatible returns true for every model.
        /// </summary>
        public List<ClassificationModelInfo> ModelInfos { get; set; }

        public int ClassificationPsetGrpId { get; set; }
        public int ClassificationTag { get; set; }

        public string CategoriesDivider { get; set; }
        public string LocalisationIndication { get; set; }
        public string ProductIndication { get; set; }
        public string ClassificationAspectSetsDivider { get; set; }
        public string TypeAndRunningNumberDivider { get; set; }
        public int CoClassFeatureTypeId { get; set; }

        public List<ClassificationLocationFeature> LocationFeatures { get; set; }
        public List<ClassificationLocationFeatureWithStructCat> LocationFeatureWithStructCats { get; set; }
        public List<FunctionalClassificationCode> FunctionalClassificationCodes { get; set; }

        /// <summary>
        /// Searches the plain location features first. The structural-category list, whose items
        /// derive from ClassificationLocationFeature, is searched only when includeWithCat is true.
        /// </summary>
        public ClassificationLocationFeature FindLocationFeature(int fTypeId, bool includeWithCat = false)
        {
            if (LocationFeatures == null)
            {
                return null;
            }

            var feature = LocationFeatures.Find(x => x.FeatureTypeId == fTypeId);
            if(feature != null)
            {
                return feature;
            }

            if(includeWithCat)
            {
                return LocationFeatureWithStructCats.Find(x => x.FeatureTypeId == fTypeId);
            }

            return null;
        }

        /// <summary>
        /// Converts the category enum to its string identifier. An empty identifier means no
        /// functional code, and null is returned.
        /// </summary>
        public FunctionalClassificationCode FindFunctionalClassificationCode(G catEnum)
        {
            var catId = GenericClassificationNode.EnumToCategoryIdentifier(catEnum);
            if (string.IsNullOrEmpty(catId))
            {
                return null;
            }

            return FunctionalClassificationCodes.Find(x => x.CatId == catId);
        }

        /// <summary>
        /// Returns true when the feature type must not overlap, meaning its CanOverlapped is false.
        /// Unknown types return false. A type found in the plain list never reaches the
        /// structural-category list.
        /// </summary>
        public bool IsLocationFeatureNeedCheckOverlap(int fTypeId)
        {
            if(LocationFeatures == null)
            {
                return false;
            }

            var feature = LocationFeatures.Find(x => x.FeatureTypeId == fTypeId);
            if(feature != null)
            {
                return !feature.CanOverlapped;
            }

            feature = LocationFeatureWithStructCats.Find(x => x.FeatureTypeId == fTypeId);
            return feature != null && !feature.CanOverlapped;
        }

        /// <summary>
        /// Plain features come first and structural-category features follow. GetLocationFeatureAt
        /// uses the same order, so an index into this list finds the same feature there.
        /// </summary>
        public List<LocationCodeInfo> GetCoClassLocInfo()
        {
            if (LocationFeatures == null)
            {
                return null;
            }

            List<LocationCodeInfo> coClassLocInfo = new List<LocationCodeInfo>(LocationFeatures.Count);
            foreach (ClassificationLocationFeature feature in LocationFeatures)
            {
                coClassLocInfo.Add(feature.ToCoClassLocationInfo());
            }

            if (LocationFeatureWithStructCats != null)
            {
                foreach (ClassificationLocationFeature feature in LocationFeatureWithStructCats)
                {
                    coClassLocInfo.Add(feature.ToCoClassLocationInfo());
                }
            }

            return coClassLocInfo;
        }

        /// <summary>
        /// Uses the feature's own attribute set, with both location and functional mappings.
        /// </summary>
        public bool ApplyNode(GenericClassificationNode node, QuadriFeatureItem feature, bool overrideExisting, int runningNumber)
        {
            return ApplyNode(node, feature, feature.Attributes, overrideExisting, runningNumber);
        }

        /// <summary>
        /// A null attrSet falls back to the feature's attributes. Attribute types always come from
        /// the feature's type. Lookups check the structural-category mapping first and the
        /// functional mapping second.
        /// </summary>
        public bool ApplyNode(GenericClassificationNode node, QuadriFeatureItem feature, QuadriAttributeSet attrSet, bool overrideExisting, int runningNumber)
        {
            HashSet<int> appliedFTypes = new HashSet<int>();
            return ApplyNode(node, feature, attrSet ?? feature.Attributes, feature.FeatureType.AttributeTypes, overrideExisting, runningNumber, appliedFTypes, FindMappedCodeAttrTypeId, FindMappedCodeRNAttrTypeId);
        }

        /// <summary>
        /// Uses only the functional mapping, so a node whose category exists only among the
        /// structural-category location features maps to 0 and nothing is written.
        /// </summary>
        public bool ApplyFunctionalNodes(GenericClassificationNode node, QuadriFeatureItem feature, bool overrideExisting, int runningNumber)
        {
            HashSet<int> appliedFTypes = new HashSet<int>();
            return ApplyNode(node, feature, feature.Attributes, feature.FeatureType.AttributeTypes, overrideExisting, runningNumber, appliedFTypes, FindFunctionalMappedCodeAttrTypeId, FindFunctionalMappedCodeRNAttrTypeId);
        }

        /// <summary>
        /// Recursive core. It writes node.code into the mapped attribute, writes the running
        /// number, then repeats for node.parent. Example: leaf, then mid, then root, where leaf and
        /// mid map to attribute 10 and root maps to 20. Leaf writes 10, mid is skipped because 10
        /// is already recorded, and root writes 20. The return value describes only the starting
        /// node, because the results of parent calls are ignored.
        /// </summary>
        private bool ApplyNode(GenericClassificationNode node, QuadriFeatureItem feature, QuadriAttributeSet attrSet, QuadriAttributeTypeSet attrTypeSet, bool overrideExisting, int runningNumber, HashSet<int> appliedIds, Func<GenericClassificationNode, int> findCodeAttrId, Func<GenericClassificationNode, int> findCodeRNAttrId)
        {
            // An id of 0 means the node's category has no mapping. The walk stops here, and
            // ancestors are not visited.
            int codeAId = findCodeAttrId(node);
            if (codeAId == 0)
            {
                return false;
            }

            // A descendant already wrote this attribute, so the nearer node's code is kept. The
            // walk still continues upward and reports success.
            if (appliedIds.Contains(codeAId))
            {
                // Go to application level
                if (node.parent != null)
                {
                    ApplyNode(node.parent, feature, attrSet, attrTypeSet, overrideExisting, runningNumber, appliedIds, findCodeAttrId, findCodeRNAttrId);
                }
                return true;
            }

            bool attrIsCreated = false;
            QuadriBaseAttribute attr = null;
            // Uses the existing attribute, or creates it when the feature type defines it.
            // Otherwise the code warns and returns false without visiting ancestors.
            if (!attrSet.TryGetAttribute(codeAId, out attr))
            {
                if (attrTypeSet.Find(codeAId) != null)
                {
                    attr = attrSet.CreateNewAttribute(codeAId);
                    attrIsCreated = true;
                }
                else
                {
                    IUserLog codeLog = UserLogManager.GetLogger("Apply2Feature");
                    // Attaching the feature as Item lets the user log entry point to the feature
                    // that lacks the attribute type.
                    codeLog.Warn(new UserLogItem(int.MaxValue, string.Format(Resources.FeatureTypeDoesnotHasAT, ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(feature), codeAId, node.name))
                    {
                        Item = feature
                    });

                    return false;
                }
            }

            QuadriAttributeValueType attrType = attr.AttributeType.ValueType;
            // Only string and text attributes take the code. Any other type returns false, and an
            // attribute created just now is deleted so no empty attribute is left behind. An
            // existing one is left untouched.
            if (attrType == QuadriAttributeValueType.String || attrType == QuadriAttributeValueType.Text)
            {
                // Record Node's Applies
                appliedIds.Add(codeAId);
                // An existing value is kept unless overrideExisting is set. A freshly created
                // attribute always gets the code.
                if (overrideExisting || attrIsCreated)
                {
                    attr.SetValue(node.code);
                }

                // The running number is written even when the code was kept because
                // overrideExisting is false.
                SetRunningNumber(feature, attrSet, attrTypeSet, runningNumber, node, findCodeRNAttrId);

                // Go to application level
                if (node.parent != null)
                {
                    // Ancestors get the same runningNumber and the same appliedIds set, so every
                    // level with a running-number attribute receives the same number.
                    ApplyNode(node.parent, feature, attrSet, attrTypeSet, overrideExisting, runningNumber, appliedIds, findCodeAttrId, findCodeRNAttrId);
                }

                return true;
            }
            else if (attrIsCreated)
            {
                attrSet.DeleteAttribute(codeAId);
            }

            return false;
        }

        /// <summary>
        /// Same pattern as ApplyNode for the running-number attribute. A 0 id does nothing, a
        /// missing attribute type only warns, and only an Integer attribute receives the value. A
        /// non-integer attribute created here is deleted again. Nothing is returned, so failures
        /// here do not change ApplyNode's result.
        /// </summary>
        private void SetRunningNumber(QuadriFeatureItem feature, QuadriAttributeSet attrSet, QuadriAttributeTypeSet attrTypeSet, int runningNumber, GenericClassificationNode node, Func<GenericClassificationNode, int> findCodeRNAttrId)
        {
            int codeRNAId = findCodeRNAttrId(node);
            if (codeRNAId == 0)
            {
                return;
            }

            bool attrIsCreated = false;
            QuadriBaseAttribute attr = null;
            if (!attrSet.TryGetAttribute(codeRNAId, out attr))
            {
                if (attrTypeSet.Find(codeRNAId) != null)
                {
                    attr = attrSet.CreateNewAttribute(codeRNAId);
                    attrIsCreated = true;
                }
                else
                {
                    IUserLog codeLog = UserLogManager.GetLogger("Apply2Feature");
                    codeLog.Warn(new UserLogItem(int.MaxValue, string.Format(Resources.FeatureTypeDoesnotHasAT, ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(feature), codeRNAId, node.name))
                    {
                        Item = feature
                    });

                    return;
                }
            }

            if (attr.AttributeType.ValueType == QuadriAttributeValueType.Integer)
            {
                //@Note: ClassificationNode bases on TAG object on co-class network. Running number is an attribute.
                attr.SetValue(runningNumber);
            }
            else if (attrIsCreated)
            {
                attrSet.DeleteAttribute(codeRNAId);
            }
        }

        /// <summary>
        /// Matches the node's categoryIdentifier against CatId. Returns 0 when no functional code
        /// matches, and ApplyNode reads 0 as no mapping.
        /// </summary>
        public int FindFunctionalMappedCodeAttrTypeId(GenericClassificationNode node)
        {
            FunctionalClassificationCode cat = FunctionalClassificationCodes.Find(x => x.CatId == node.categoryIdentifier);
            if (cat != null)
            {
                return cat.MappedCodeATypeId;
            }

            return 0;
        }

        /// <summary>
        /// Same match as FindFunctionalMappedCodeAttrTypeId, but returns the running-number
        /// attribute id.
        /// </summary>
        public int FindFunctionalMappedCodeRNAttrTypeId(GenericClassificationNode node)
        {
            FunctionalClassificationCode cat = FunctionalClassificationCodes.Find(x => x.CatId == node.categoryIdentifier);
            if (cat != null)
            {
                return cat.MappedRNATypeId;
            }

            return 0;
        }

        /// <summary>
        /// Structural-category entries are checked before functional codes, so a category id listed
        /// in both uses the location mapping.
        /// </summary>
        public int FindMappedCodeAttrTypeId(GenericClassificationNode node)
        {
            ClassificationLocationFeatureWithStructCat cat = LocationFeatureWithStructCats.Find(x => x.CategoryId == node.categoryIdentifier);
            if (cat != null)
            {
                return cat.MappedCodeAttrTypeId;
            }

            FunctionalClassificationCode fCat = FunctionalClassificationCodes.Find(x => x.CatId == node.categoryIdentifier);
            if (fCat != null)
            {
                return fCat.MappedCodeATypeId;
            }

            return 0;
        }

        /// <summary>
        /// Uses the same lookup order as FindMappedCodeAttrTypeId, so a node's code attribute and
        /// running-number attribute come from the same entry.
        /// </summary>
        public int FindMappedCodeRNAttrTypeId(GenericClassificationNode node)
        {
            ClassificationLocationFeatureWithStructCat cat = LocationFeatureWithStructCats.Find(x => x.CategoryId == node.categoryIdentifier);
            if (cat != null)
            {
                return cat.MappedCodeRunningNumberAttrTypeId;
            }

            FunctionalClassificationCode fCat = FunctionalClassificationCodes.Find(x => x.CatId == node.categoryIdentifier);
            if (fCat != null)
            {
                return fCat.MappedRNATypeId;
            }

            return 0;
        }

        /// <summary>
        /// True when any entry in ModelInfos accepts the model's info. The model's info is built
        /// with Compatibility set to None.
        /// </summary>
        public bool IsCompatible(QuadriModel model)
        {
            if(ModelInfos == null)
            {
                return true;
            }

            ClassificationModelInfo modelInfo = ClassificationModelInfo.Create(model);
            if(modelInfo == null)
            {
                return false;
            }

            foreach (ClassificationModelInfo info in ModelInfos)
            {
                if (info.IsCompatible(modelInfo))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Indexes the plain list followed by the structural-category list. Example: with 4 plain
        /// features, i = 5 gives LocationFeatureWithStructCats[1]. An index past both lists makes
        /// the List indexer throw.
        /// </summary>
        public ClassificationLocationFeature GetLocationFeatureAt(int i)
        {
            if (i < LocationFeatures.Count)
            {
                return LocationFeatures[i];
            }

            i -= LocationFeatures.Count;
            return LocationFeatureWithStructCats[i];
        }
    }

    public class ClassificationModelInfo
    {
        public string Standard { get; set; }

        public int FcId { get; set; }

        public ModelInfo.CompatibilityFlags Compatibility { get; set; }

        /// <summary>
        /// Standards must match, ignoring case. Equal FcId values are then compatible. Example:
        /// this.FcId = 5 and info.FcId = 7 needs FireBackward on this and FireForward on info. With
        /// 7 against 5, the two flags swap.
        /// </summary>
        public bool IsCompatible(ClassificationModelInfo info)
        {
            bool compatible = string.Equals(Standard, info.Standard, StringComparison.InvariantCultureIgnoreCase);
            if(compatible)
            {
                if (FcId < info.FcId)
                {
                    compatible = Compatibility.HasFlag(ModelInfo.CompatibilityFlags.FireBackward) && info.Compatibility.HasFlag(ModelInfo.CompatibilityFlags.FireForward);
                }
                else if (FcId > info.FcId)
                {
                    compatible = Compatibility.HasFlag(ModelInfo.CompatibilityFlags.FireForward) && info.Compatibility.HasFlag(ModelInfo.CompatibilityFlags.FireBackward);
                }
            }

            return compatible;
        }

        /// <summary>
        /// Takes the standard and PersistentId from the model's feature catalogue and declares no
        /// compatibility flags.
        /// </summary>
        public static ClassificationModelInfo Create(QuadriModel model)
        {
            return new ClassificationModelInfo
            {
                Standard = model.Project.FeatureCatalogue.Standard,
                FcId = model.Project.FeatureCatalogue.PersistentId,
                Compatibility = ModelInfo.CompatibilityFlags.None,
            };
        }
    }

    /// <summary>
    /// One location feature type and its attribute ids. IsLocationFeatureNeedCheckOverlap reads
    /// CanOverlapped in reverse.
    /// </summary>
    public class ClassificationLocationFeature
    {
        public int FeatureTypeId { get; set; }

        public int CodeAttrTypeId { get; set; }

        public int CodeRunningNumberAttrTypeId { get; set; }

        public int NumberOfDigitsOnRunningNumber { get; set; }

        public int MappedCodeAttrTypeId { get; set; }

        public int MappedCodeRunningNumberAttrTypeId { get; set; }

        public string DefaultRN { get; set; }

        public bool CanOverlapped { get; set; }

        /// <summary>
        /// Copies the ids, digit count and default running number into a LocationCodeInfo.
        /// CanOverlapped, and CategoryId on the derived type, are not carried over.
        /// </summary>
        public LocationCodeInfo ToCoClassLocationInfo()
        {
            return new LocationCodeInfo 
            { 
                locFTypeId = FeatureTypeId, 
                locCodeATypeId = CodeAttrTypeId, 
                locCodeNumberTypeId = CodeRunningNumberAttrTypeId, 
                locNumberOfDigitInRN = NumberOfDigitsOnRunningNumber, 
                locMappedCodeATypeId = MappedCodeAttrTypeId,
                locMappedCodeNumberTypeId = MappedCodeRunningNumberAttrTypeId,
                defaultRn = DefaultRN
            };
        }
    }

    public class ClassificationLocationFeatureWithStructCat: ClassificationLocationFeature
    {
        public string CategoryId { get; set; }
    }

    /// <summary>
    /// A functional classification category, matched to a node's categoryIdentifier by CatId,
    /// together with the attribute ids that receive its code and running number.
    /// </summary>
    public class FunctionalClassificationCode
    {
        public string CatId { get; set; }
        public int NumDigitInType { get; set; }
        public int NumDigitInRunningNumber { get; set; }
        public string DefaultType { get; set; }
        public string DefaultRN { get; set; }

        public int MappedCodeATypeId { get; set; }
        public int MappedRNATypeId { get; set; }
    }

    /// <summary>
    /// Holds the model the tool works on and the selected net element set. The ribbon control reads
    /// both.
    /// </summary>
    public class ClassificationConnectToNetworkToolOptions : ToolOptions
    {        
        private QuadriModel m_currentModel;
        private QuadriNetElementSet m_activeNetElements;

        /// <summary>
        /// Clears the model and the selection together.
        /// </summary>
        public override void Reset()
        {
            m_currentModel = null;
            m_activeNetElements = null;
        }

        public QuadriModel CurrentModel
        {
            get
            {
                return m_currentModel;
            }
            set
            {
                m_currentModel = value;
            }
        }

        public QuadriProject CurrentProject
        {
            get
            {
                return m_currentModel?.Project;
            }
        }

        public QuadriNetElementSet ActiveNetElements
        {
            get
            {
                return m_activeNetElements;
            }
            set
            {
                m_activeNetElements = value;
            }
        }

        /// <summary>
        /// Returns false when no model is set. A null element clears the selection. An element from
        /// another model is rejected, and the previous selection stays. Otherwise the selection
        /// becomes a new set holding only this element.
        /// </summary>
        public bool SetActiveNetElement(QuadriNetElementItem netElement)
        {
            if (m_currentModel == null)
            {
                return false;
            }

            if (netElement == null)
            {
                m_activeNetElements = null;
            }
            else
            {
                if (!netElement.Model.Equals(m_currentModel))
                {
                    return false;
                }

                m_activeNetElements = m_currentModel.Project.GetEmptyNetElementSet();
                m_activeNetElements.AddItem(netElement);
            }

            return true;
        }

        /// <summary>
        /// When the set is null, the comparison is null &gt; 0, which is false.
        /// </summary>
        public bool HasNetElements()
        {
            return m_activeNetElements?.Count > 0;
        }

        /// <summary>
        /// Returns a new set with only the first active element, or null when none is active.
        /// CurrentModel must be set, because it is used before the empty check.
        /// </summary>
        public QuadriNetElementSet GetActiveNetElement()
        {
            QuadriNetElementSet quadriNetElementSet = m_currentModel.Project.GetEmptyNetElementSet();
            if (m_activeNetElements != null && m_activeNetElements.Count > 0)
            {
                quadriNetElementSet.AddItem(m_activeNetElements.GetItem(0));
                return quadriNetElementSet;
            }

            return null;
        }

        /// <summary>
        /// Returns the first element of the active set, or null when the set is null or empty.
        /// </summary>
        public QuadriNetElementItem GetSingleActiveNetElement()
        {
            if (m_activeNetElements != null && m_activeNetElements.Count > 0)
            {
                return m_activeNetElements.GetItem(0);
            }

            return null;
        }
    }

    /// <summary>
    /// Ribbon button that starts selection of a reference link and shows how many net elements are
    /// active.
    /// </summary>
    public class ClassificationConnectToNetworkToolRibbonControl : RibbonToolOptionsControl
    {
        private UiRibbonButton m_SelectLinkRibbon;
        /// <summary>
        /// Set to 1 once a selection has been started. OnToolActivated resets it, and
        /// OnToolDeactivated reads it to cancel a selection that may still be pending.
        /// </summary>
        private int m_Selecting = 0;

        public ClassificationConnectToNetworkToolRibbonControl() :
            base()
        {
            m_SelectLinkRibbon = new UiRibbonButton() { Text = RibbonResources.ClassificationConnectToNetworkTool_SelectLinkSequence, Image = ConfigurationResources.Networks_Link_16, TextContentRelation = Cyvovo.Core.UI.UiTextContentRelation.UnderImage };
            m_SelectLinkRibbon.Clicked += new EventHandler(this.OnSelectNetworkButtonClicked);
            RibbonChunkItem = m_SelectLinkRibbon;
        }

        /// <summary>
        /// The cast holds because ToolOptionsType names this options class.
        /// </summary>
        public new ClassificationConnectToNetworkToolOptions Options
        {
            get
            {
                return (ClassificationConnectToNetworkToolOptions)base.Options;
            }
        }

        public override Type ToolOptionsType
        {
            get
            {
                return typeof(ClassificationConnectToNetworkToolOptions);
            }
        }

        public new ClassificationConnectToNetworkTool Tool
        {
            get
            {
                return (ClassificationConnectToNetworkTool)base.Tool;
            }
        }

        private void OnSelectNetworkButtonClicked(object sender, EventArgs e)
        {
            // Cancels any item selection already running before a new one starts.
            m_Selecting = 1;
            if (SelectManager.Instance.IsInItemSelectMode())
            {
                SelectManager.Instance.CancelSelection();
            }

            // Only reference links that also belong to the current model can be picked. This reads
            // Options.CurrentModel, so the model must be set before the button is used.
            ObjectItemInheritsFromTypeCondition refLinkTypeCondition = new ObjectItemInheritsFromTypeCondition(typeof(QuadriRefLink));
            Cyvovo.Core.Model.ModelCondition modelCondition = new Cyvovo.Core.Model.ModelCondition(Options.CurrentModel.ModelId);
            GroupCondition condition = new GroupCondition();
            condition.SubConditions.Add(refLinkTypeCondition);
            condition.SubConditions.Add(modelCondition);
            condition.Operator = Cyvovo.Core.Model.BoolOperator.And;

            // Focusing the active graphical window and switching it to selection mode lets the
            // user pick in that window.
            GraphicalWindow window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            if (window != null)
            {
                window.Focus();
                window.SetSelectionModeActive();
            }

            SelectedItemBase selectedItem;
            // A picked object that is not a net element casts to null, which clears the active
            // selection. The button text is refreshed either way.
            if (SelectManager.Instance.SelectItem(condition, out selectedItem, true))
            {
                Options.SetActiveNetElement(selectedItem.ObjectItem as QuadriNetElementItem);
                RefreshUI();
            }
        }

        /// <summary>
        /// A new activation starts with no selection in progress, and the button shows the current
        /// count.
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();
            this.m_Selecting = 0;
            RefreshUI();
        }

        /// <summary>
        /// Cancels a pending selection before the base class deactivates the tool.
        /// </summary>
        public override void OnToolDeactivated()
        {
            if (m_Selecting != 0)
            {
                SelectManager.Instance.CancelSelection();
            }
            base.OnToolDeactivated();
        }

        /// <summary>
        /// The button text always shows the count in brackets, for example "(0)". An empty
        /// selection restores the plain tooltip, and a non-empty one shows the first element as a
        /// super tooltip.
        /// </summary>
        private void RefreshUI()
        {
            QuadriNetElementSet set = Options.ActiveNetElements;
            if (set == null || set.Count == 0)
            {
                m_SelectLinkRibbon.Text = RibbonResources.ClassificationConnectToNetworkTool_SelectLinkSequence + " (0)";
                m_SelectLinkRibbon.Tooltip = RibbonResources.ClassificationConnectToNetworkTool_Tooltip;
            }
            else
            {
                m_SelectLinkRibbon.Text = string.Format("{0} ({1})", RibbonResources.ClassificationConnectToNetworkTool_SelectLinkSequence, set.Count);
                m_SelectLinkRibbon.SuperToolTip = new SuperToolTip(set.GetItem(0).ToString(), "");
            }
        }
    }
}
