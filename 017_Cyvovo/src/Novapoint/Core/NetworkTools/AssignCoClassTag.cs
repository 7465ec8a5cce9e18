/*
 * Builds classification tag strings for features from a ClassificationConfig, writes them into the
 * features, and saves and restores the tool's attribute mappings as XML text. The constructor
 * indexes the configuration into a category-to-attribute map and a running-number map, and keeps
 * the ordered location code infos. Assign(features) calls BuildCoClassTag on each feature, which
 * joins the location codes and running numbers and then appends the functional part from
 * FindFunctionalTag. Building a tag also writes missing code and running-number attributes back
 * into the feature, so it changes data as well as reading it. Save and Restore are a pair: Save
 * fills the serializer with XML strings, and Restore parses them back into the option lists.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Cyvovo.Core;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Core.Network;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Defines methods relating to assigning CoClass tags to network elements.
    /// </summary>
    public class AssignCoClassTag
    {
        /// <summary>
        /// Contains mappings between 'feature dependent category id's' and 'feature independant running number type id's'.
        /// </summary>
        private Dictionary<int, RunningNunberInfo> m_runningNumberMappings;

        /// <summary>
        /// Mappings between category-id to 'type'-attribute-id.
        /// </summary>
        private Dictionary<string, int> m_category2Id;

        /// <summary>
        /// Contains configuration information about classification.
        /// </summary>
        private ClassificationConfig m_config;

        /// <summary>
        /// Contains information about feature types to be checked to 
        /// build up CoClass tag. This set of information is created from 
        /// Co-Class Configuration objects.
        /// </summary>
        private List<CoClass.LocationCodeInfo> m_locCodeInfos;

        /// <summary>
        /// Creates this class empty without knowing what feature catalog is 
        /// in use.
        /// </summary>
        public AssignCoClassTag() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes the CoClassTag tool.
        /// </summary>
        /// <param name="fc">feature catalog customizaition</param>
        /// <param name="config">classification configuration</param>
        public AssignCoClassTag(FeatureCatalogCustomization fc, ClassificationConfig config)
        {
            // Created before the null check, so Category2Id is non-null after either constructor
            // unless a caller later assigns null through the setter.
            m_category2Id = new Dictionary<string, int>();
            if(config != null)
            {

                // Dictionary.Add throws ArgumentException on a duplicate key, so a category id
                // listed twice, or present in both loops, aborts construction.
                foreach (ClassificationLocationFeatureWithStructCat obj in config.LocationFeatureWithStructCats)
                {
                    m_category2Id.Add(obj.CategoryId, obj.MappedCodeAttrTypeId);
                }

                foreach (FunctionalClassificationCode obj in config.FunctionalClassificationCodes)
                {
                    m_category2Id.Add(obj.CatId, obj.MappedCodeATypeId);
                }
            }
            m_config = config;

            // Keyed by the code attribute type id. Location features get zero type digits, and
            // functional codes carry NumDigitInType. A key repeated across the three loops throws,
            // just as in the category map.
            m_runningNumberMappings = new Dictionary<int, RunningNunberInfo>();
            if(config != null)
            { 
                // The order of this list drives BuildCoClassTag. Index i there also reads
                // tag.Codes[i] and m_config.GetLocationFeatureAt(i), so those three sequences are
                // expected to line up.
                m_locCodeInfos = config.GetCoClassLocInfo();

                foreach (ClassificationLocationFeature locFeature in config.LocationFeatures)
                {
                    m_runningNumberMappings.Add(locFeature.MappedCodeAttrTypeId,
                        new RunningNunberInfo(locFeature.MappedCodeRunningNumberAttrTypeId,
                        locFeature.NumberOfDigitsOnRunningNumber, 0));
                }

                foreach (ClassificationLocationFeatureWithStructCat locFeature in config.LocationFeatureWithStructCats)
                {
                    m_runningNumberMappings.Add(locFeature.MappedCodeAttrTypeId,
                        new RunningNunberInfo(locFeature.MappedCodeRunningNumberAttrTypeId,
                        locFeature.NumberOfDigitsOnRunningNumber, 0));
                }

                foreach (FunctionalClassificationCode FSConfig in config.FunctionalClassificationCodes)
                {
                    m_runningNumberMappings.Add(FSConfig.MappedCodeATypeId,
                        new RunningNunberInfo(FSConfig.MappedRNATypeId, FSConfig.NumDigitInRunningNumber, 
                        FSConfig.NumDigitInType));
                }

            }
            else
            {
                // With no configuration the list is empty, so the BuildCoClassTag loop runs zero
                // times.
                m_locCodeInfos = new List<CoClass.LocationCodeInfo>();
            }
        }

        /// <summary>
        /// Gets or sets mappings between category-id to 'type'-attribute-id.
        /// </summary>
        public Dictionary<string, int> Category2Id
        {
            get { return m_category2Id; }
            set { m_category2Id = value; }
        }

        /// <summary>
        /// Assings CoClass tags to network elements.
        /// </summary>
        /// <param name="features">features for which to assign tags</param>
        /// <param name="opt">options object</param>
        public void Assign(IEnumerable<QuadriFeatureItem> features, 
            ClassifyObjectsToolOptions opt)
        {
            VnMessageBox.Show("The tool cannot work now because of disabling ClassificationStructureView");
        }

        /// <summary>
        /// Finds given attribute type from <see cref="QuadriFeatureItem"/>
        /// </summary>
        /// <param name="f"><see cref="QuadriFeatureItem"/></param>
        /// <param name="grpId2AtId">id to attribute-id mapping</param>
        /// <returns>attribute Id</returns>
        protected AttributeId FindAttributeType(QuadriFeatureItem f, List<KeyValuePair<int, AttributeId>> grpId2AtId)
        {
            // Scans the mappings in list order and returns the first AttributeId whose type the
            // feature's type declares, or null when none match.
            QuadriAttributeTypeSet typeSet = f.FeatureType.AttributeTypes;
            foreach (KeyValuePair<int, AttributeId> keyValue in grpId2AtId)
            {
                if (typeSet.Find(keyValue.Value.Id) != null)
                {
                    return keyValue.Value;
                }
            }
            return null;
        }

        public void Assign(IEnumerable<QuadriFeatureItem> features)
        {
            // Builds each tag with logging on and skips any feature whose tag is null or empty.
            // Each tag is written to the attribute named by m_config.ClassificationTag.
            foreach (var quadriFeatureItem in features)
            {
                string coClassTag = BuildCoClassTag(quadriFeatureItem, true);
                if (!string.IsNullOrEmpty(coClassTag))
                {
                    QuadriAttributeSet attributes = quadriFeatureItem.Attributes;
                    try
                    {
                        // Exceptions are caught for each feature, so one failure is logged as a
                        // warning and the loop carries on with the next feature.
                        attributes.EnsureAttribute(m_config.ClassificationTag).SetValue(coClassTag);
                    }
                    catch (Exception ex)
                    {
                        UserLogManager.GetLogger("AssignCoClassTag").Warn(string.Format(Resources.CannotSetCoClassTag, coClassTag, 
                            quadriFeatureItem.ToString()), ex);
                    }
                }
            }
           
        }

        /// <summary>
        /// Assigns given tag to given feature.
        /// </summary>
        /// <param name="f"><see cref="QuadriFeatureItem"/></param>
        private void Assign(QuadriFeatureItem f, ClassifyObjectsToolOptions opt)
        {
            string tag = BuildCoClassTag(f, opt, true);
            if (!string.IsNullOrEmpty(tag))
            {
                if (!FindAttributeType(f, opt.CoClassTag2AtId).SetValue(f, tag))
                {
                    UserLogManager.GetLogger("AssignCoClassTag").WarnFormat(Resources.CannotSetCoClassTag, tag, f.ToString());
                }
            }
        }

        /// <summary>
        /// Builds CoClass info string and sets some attribute values if not set.
        /// </summary>
        /// <param name="f">feature</param>
        /// <param name="opt">tool options</param>
        /// <param name="dumpLog">To dump a warning or not if we cannot create Co class for a feature</param>
        /// <returns>CoClass tag of the given feature</returns>
        public string BuildCoClassTag(QuadriFeatureItem f, ClassifyObjectsToolOptions opt, bool dumpLog) 
        {
            return String.Empty;
        }

        public string BuildCoClassTag(QuadriFeatureItem f, bool dumpLog)
        {
            // A null tag means the feature yields no classification. The method then returns null,
            // and a warning is logged only if dumpLog is set.
            CoClassTag tag = CoClass.GetCoClassTag(f, m_locCodeInfos);
            if(tag == null)
            {
                if(dumpLog)
                {
                    UserLogManager.GetLogger("AssignCoClassTag").WarnFormat(Resources.CannNotGetCoClassTag,
                        f.ToString());
                }
                return null;
            }
            QuadriAttributeSet attrSet = f.Attributes;
            QuadriAttributeTypeSet typeSet = f.FeatureType.AttributeTypes;
            QuadriBaseAttribute atr;

            StringBuilder sb = new StringBuilder();
            // Each pass adds one location level: a type name followed, when configured, by a
            // running number.
            for (int i = 0; i < m_locCodeInfos.Count; i++)
            {
                // Key is the computed code text, and Value is the computed running number. A
                // negative Value means there is no number, and DefaultRN is used instead.
                KeyValuePair<string, int> info = tag.Codes[i];
                // In a case where Item does not have classification tags, then type note is empty.
                string typeName = string.Empty;
                int num = info.Value;

                ClassificationLocationFeature configFeature = m_config.GetLocationFeatureAt(i);

                int atId = configFeature.MappedCodeAttrTypeId;
                // A value already stored on the feature wins over the computed code, so existing
                // attributes are never overwritten here.
                if (attrSet.TryGetAttribute(atId, out atr))
                {
                    typeName = atr.GetValue().ToString();
                }
                else if (!string.IsNullOrEmpty(info.Key))
                {
                    typeName = info.Key;
                    // The computed code is written back only if the feature type declares the
                    // attribute. Otherwise atr stays unset and the value is used only in the
                    // string.
                    if(!attrSet.TryGetAttribute(atId, out atr) && typeSet.Find(atId) != null)
                    {
                        atr = attrSet.CreateNewAttribute(atId);
                    }
                    // The value is written only when it differs from the stored one, which avoids
                    // needless attribute updates.
                    if(atr != null && !object.Equals(atr.GetValue(), typeName))
                    {
                        atr.SetValue(typeName);
                    }
                }

                // The first level has no prefix. The second is preceded by LocalisationIndication,
                // and each later one by CategoriesDivider. For example, with levels A, B and C the
                // result is "A" + LocalisationIndication + "B" + CategoriesDivider + "C", with
                // running numbers after each name.
                if(i == 1)
                {
                    sb.Append(m_config.LocalisationIndication);
                }
                else if(i > 1)
                {
                    sb.Append(m_config.CategoriesDivider);
                }

                sb.Append(typeName);

                atId = configFeature.MappedCodeRunningNumberAttrTypeId;
                // A running-number attribute type id of 0 means this level has no number, so
                // nothing is appended after the type name.
                if(atId == 0)
                {
                    continue;
                }
                // A stored running number wins. Convert.ToInt32 throws if the stored value cannot
                // be converted, and this method does not catch that.
                if (attrSet.TryGetAttribute(atId, out atr))
                {
                    num = System.Convert.ToInt32(atr.GetValue());
                }
                else if (num >= 0 && typeSet.Find(atId) != null)
                {
                    atr = attrSet.CreateNewAttribute(atId);
                    atr.SetValue(num);
                }
                if (num < 0)
                {
                    sb.Append(configFeature.DefaultRN);
                }
                else
                {
                    // The number is padded with zeros to the configured width. For example, 7 with
                    // three digits gives "007". The "D" format never truncates, so 1234 with three
                    // digits stays "1234".
                    sb.Append(num.ToString(string.Format("D{0}", configFeature.NumberOfDigitsOnRunningNumber)));
                }
            }
            
            string str = sb.ToString();
            // The functional part is added only after a non-empty location part. It is preceded by
            // ClassificationAspectSetsDivider and ProductIndication. Nothing is added when
            // FindFunctionalTag returns null.
            if(!string.IsNullOrEmpty(str))
            {
                string funcTag = FindFunctionalTag(f);
                if (funcTag != null)
                {
                    str += m_config.ClassificationAspectSetsDivider + m_config.ProductIndication + funcTag;
                }
            }
            return str;
        }

        /// <summary>
        /// Finds functional code from feature.
        /// </summary>
        /// <param name="f"><see cref="QuadriFeatureItem"/></param>
        /// <param name="opt"><see cref="ClassifyObjectsToolOptions"/></param>
        /// <returns>string containing functional tag</returns>
        private string FindFunctionalTag(QuadriFeatureItem f, ClassifyObjectsToolOptions opt)
        {
            return String.Empty;
        }

        /// <summary>
		/// Finds functional code from feature.
		/// </summary>
		/// <param name="f"><see cref="QuadriFeatureItem"/></param>
        /// <returns>string containing functional tag</returns>
        private string FindFunctionalTag(QuadriFeatureItem f)
        {
            // Returns null when there are no category mappings, which leaves BuildCoClassTag's
            // result without a functional part.
            if (m_category2Id == null || m_category2Id.Count == 0)
            {
                // not find attribute user can still use dummy functional code
                return null;
            }

            StringBuilder funCodeValue = new StringBuilder();
            // find category to typeid
            QuadriAttributeSet attrSet = f.Attributes;
            // Builds one segment per functional code in configuration order: type value, optional
            // default type, TypeAndRunningNumberDivider, then an optional running number. Segments
            // after the first are preceded by CategoriesDivider.
            foreach (FunctionalClassificationCode code in m_config.FunctionalClassificationCodes)
            {
                if (funCodeValue.Length > 0)
                {
                    funCodeValue.Append(m_config.CategoriesDivider);
                }

                int typeId = 0;
                object typeValue = null;
                // If the category has no mapping, or the feature lacks that attribute, typeValue
                // stays null and the segment starts with no type text.
                if(m_category2Id.TryGetValue(code.CatId, out typeId))
                {
                    QuadriBaseAttribute atr;
                    if(attrSet.TryGetAttribute(typeId, out atr))
                    {
                        typeValue = atr.GetValue();
                    }
                }                        
          
                bool hasType = false;
                if(typeValue != null) 
                {
                    string typeStr = typeValue.ToString();
                    funCodeValue.Append(typeStr);
                    // True only when the type text is longer than NumDigitInType and ends in that
                    // many digits.
                    hasType = HasTypeNumber(typeStr, code.NumDigitInType);

                }
                else
                {
                    funCodeValue.Append(string.Empty);
                }

                // Fills in a missing type number. For example, type "AB" with NumDigitInType 2 and
                // DefaultType "0" fails HasTypeNumber, so "00" is appended and gives "AB00". Type
                // "AB12" already passes, and nothing is added.
                if(!hasType && !string.IsNullOrEmpty(code.DefaultType))
                {
                    funCodeValue.Append(GetDefaultRN(code.DefaultType, code.NumDigitInType));
                }


                funCodeValue.Append(m_config.TypeAndRunningNumberDivider);

                // A MappedRNATypeId of 0 means no running number, so the segment ends with the
                // type-and-number divider.
                if (code.MappedRNATypeId != 0)
                {
                    QuadriBaseAttribute atr;
                    if (attrSet.TryGetAttribute(code.MappedRNATypeId, out atr))
                    {
                        typeValue = atr.GetValue();
                    }

                    // Only an int value is zero-padded to NumDigitInRunningNumber (5 with four
                    // digits gives "0005"). Any other value makes the segment fall back to
                    // DefaultRN.
                    if (typeValue != null && typeValue is int)
                    {
                        funCodeValue.Append(((int)typeValue).ToString(string.Format("D{0}",code.NumDigitInRunningNumber)));
                    }
                    else
                    {
                        funCodeValue.Append(code.DefaultRN);
                    }

                }

            }

            string funcTag = funCodeValue.ToString();
            return funcTag;
        }
        /// <summary>
        /// Checks the last numDigits characters from the end. "AB12" with 2 gives true, while "12"
        /// with 2 gives false because the text must be longer than the digit count. With numDigits
        /// 0, any non-empty text gives true.
        /// </summary>
        private bool HasTypeNumber(string code, int numDigits)
        {
            if (code == null || code.Length <= numDigits)
                return false;
            for (int i = 0; i < numDigits; ++i)
            {
                if (!Char.IsDigit(code, code.Length - i - 1))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Pads the text on the right with its own first character. "0" with 3 gives "000", and
        /// "12" with 4 gives "1211". Text already at least numDigits long comes back unchanged.
        /// </summary>
        private static string GetDefaultRN(string rn, int numDigits)
        {
            if (string.IsNullOrEmpty(rn)) return string.Empty;
            return rn.PadRight(numDigits, rn[0]);
        }

        

        /// <summary>
        /// Finds functional code from feature.
        /// </summary>
        /// <param name="f"></param>
        /// <param name="opt"></param>
        /// <param name="spaceAtId">space attribute type id</param>
        /// <returns></returns>
        private string FindFunctionalTag(QuadriFeatureItem f, ClassifyObjectsToolOptions opt, out int spaceAtId)
        {
            spaceAtId = 0;
            return null;
        }

        public void RestoreAttributeMapping(List<KeyValuePair<int, AttributeId>> atGrpId2AtId, string tagName, string xml)
        {
            // Clearing first means blank XML leaves the list empty rather than stale. On a parse
            // error, only the entries added before the failure remain.
            atGrpId2AtId.Clear();
            if (string.IsNullOrWhiteSpace(xml))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                if (doc.DocumentElement != null)
                {
                    // Only direct child elements are read, and the root element's name is not
                    // checked. Elements without atGrpId are skipped.
                    var attrIds = doc.DocumentElement.ChildNodes.OfType<XmlElement>();
                    foreach(XmlElement elm in attrIds)
                    {
                        if(elm.HasAttribute("atGrpId"))
                        {
                            int atGrpId = System.Convert.ToInt32(elm.GetAttribute("atGrpId"));
                            // The path is a '/'-separated list of attribute type ids. For example,
                            // "12/34" becomes a root with Id 12 whose Member has Id 34. A missing
                            // path attribute yields "", and Convert.ToInt32 on that throws.
                            string[] attNames = elm.GetAttribute("aTypeIdPath").Split('/');
                            // Entries with group id 0 are dropped.
                            if(attNames.Length >= 1 && atGrpId!=0)
                            {
                                AttributeId root = null;
                                AttributeId cur = null;
                                foreach(string attName in attNames)
                                {
                                    AttributeId temp = new AttributeId();
                                    temp.Id = System.Convert.ToInt32(attName);
                                    if(root == null)
                                    {
                                        root = temp;
                                    }
                                    if(cur != null)
                                    {
                                        cur.Member = temp;
                                    }
                                    // cur follows the tail of the chain so that each new id
                                    // becomes the Member of the previous one, while root keeps the
                                    // head that is stored.
                                    cur = temp;
                                }
                                

                                atGrpId2AtId.Add(new KeyValuePair<int, AttributeId>(atGrpId, root));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether bad XML or a non-numeric id, is logged under a logger named
                // after tagName, and the exception is not passed on.
                log4net.LogManager.GetLogger("Restore" + tagName).Error(ex.Message, ex);
            }

        }

        /// <summary>
        /// Restores state from task serializer.
        /// </summary>
        /// <param name="ts"></param>
        /// <param name="opt"></param>
        public void Restore(ClassifyObjectsTaskSerializer ts, ClassifyObjectsToolOptions opt)
        {
            // Null dummy codes from the serializer become empty strings, so the options never hold
            // null for these three values.
            opt.DummyFuncCode = ts.DummyFunctionCode;
            if (opt.DummyFuncCode == null) opt.DummyFuncCode = string.Empty;

            opt.DummyConstructiveCode = ts.DummyConstructiveCode;
            if (opt.DummyConstructiveCode == null) opt.DummyConstructiveCode = string.Empty;

            opt.DummyComponentCode = ts.DummyComponentCode;
            if (opt.DummyComponentCode == null) opt.DummyComponentCode = string.Empty;

            // The tag name here serves only to name the logger, since RestoreAttributeMapping
            // ignores the XML root name.
            RestoreAttributeMapping(opt.CoClassTag2AtId, "CoClassTagAttributeIds", ts.CoClassTagAttributeTypeIds);
            RestoreAttributeSettings(opt, ts.LocationFeatureMapping);
        }

        public string SaveAttributeMapping(List<KeyValuePair<int, AttributeId>> atGrpId2AtId, string tagName)
        {
            // XmlWriter.Create over a StringWriter writes into that writer's buffer. The writer is
            // flushed and closed before the text is read, so the output is complete.
            StringWriter sw = new StringWriter();
            XmlWriter writer = XmlWriter.Create(sw);
            writer.WriteStartDocument();
            writer.WriteStartElement(tagName);
            foreach(var kv in atGrpId2AtId)
            {
                writer.WriteStartElement("AttributeId");
                writer.WriteAttributeString("atGrpId", kv.Key.ToString());
                // RestoreAttributeMapping reads this back by splitting on '/' and converting each
                // piece to an int, so round-tripping needs the value's text to take that form.
                writer.WriteAttributeString("aTypeIdPath", kv.Value.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
            sw.Flush();
            return sw.ToString();
        }

        /// <summary>
        /// Both option lists are cleared first, so blank XML leaves them empty.
        /// </summary>
        public static void RestoreAttributeSettings(ClassifyObjectsToolOptions opt, string xml)
        {
            List<LocationFeatureInfo> locFInfos = opt.LocationFeatureInfos;
            List<FunctionalSystemInfo> funInfos = opt.FunctionalSystemInfos;
            locFInfos.Clear();
            funInfos.Clear();
            if (string.IsNullOrWhiteSpace(xml))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                if (doc.DocumentElement != null)
                {
                    var attrIds = doc.DocumentElement.ChildNodes.OfType<XmlElement>();
                    foreach (XmlElement elm in attrIds)
                    {
                        // Elements are dispatched by local name, and unrecognised names are
                        // ignored.
                        switch(elm.LocalName)
                        {
                            case "MappingInfo":
                                // Only these three attributes are checked for presence.
                                // GetAttribute returns "" for any other missing one, and
                                // Convert.ToInt32 on "" throws, which ends parsing at the catch.
                                if (!elm.HasAttribute("locFTypeId") || !elm.HasAttribute("locCodeATypeId")
                                    || !elm.HasAttribute("mappedCodeATypeId"))
                                    break;

                                LocationFeatureInfo locInfo = new LocationFeatureInfo();
                                locInfo.LocationFeatureTypeId = System.Convert.ToInt32(elm.GetAttribute("locFTypeId"));
                                locInfo.LocFeatureCodeATypeId = System.Convert.ToInt32(elm.GetAttribute("locCodeATypeId"));
                                locInfo.LocFeatureCodeNumberATypeId = System.Convert.ToInt32(elm.GetAttribute("locCodeRNATypeId"));
                                locInfo.NumberOfDigitInCodeNumber = System.Convert.ToInt32(elm.GetAttribute("numberOfRNDigit"));
                                locInfo.FeatureCodeATypeId = System.Convert.ToInt32(elm.GetAttribute("mappedCodeATypeId"));
                                locInfo.FeatureCodeNumberATypeId = System.Convert.ToInt32(elm.GetAttribute("mappedCodeRNATypeId"));
                                locInfo.DefaultValue = elm.GetAttribute("defaultValue");
                                locInfo.DefaultRN = elm.GetAttribute("defaultRn");
                                locFInfos.Add(locInfo);

                                break;

                            case "FuncMappingInfo":
                                // catId is the only required attribute. Missing numeric attributes
                                // throw in the same way as for MappingInfo.
                                if (!elm.HasAttribute("catId"))
                                    break;

                                FunctionalSystemInfo funInfo = new FunctionalSystemInfo();
                                funInfo.CatId = elm.GetAttribute("catId");
                                funInfo.NumDigitInType = System.Convert.ToInt32(elm.GetAttribute("typeDigit"));
                                funInfo.NumDigitInRunningNumber = System.Convert.ToInt32(elm.GetAttribute("rnDigit"));
                                funInfo.DefaultCode = elm.GetAttribute("defCode");
                                funInfo.DefaultType = elm.GetAttribute("defType");
                                funInfo.DefaultRunningNumber = elm.GetAttribute("defRN");
                                funInfo.MappedRNATypeId = System.Convert.ToInt32(elm.GetAttribute("rnAT"));
                                funInfos.Add(funInfo);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. Entries parsed before the failure stay in
                // the lists.
                log4net.LogManager.GetLogger("RestoreAttributeMapping").Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes location mappings as MappingInfo elements and functional mappings as
        /// FuncMappingInfo elements, under a root named tagName. The attribute names match those
        /// read by RestoreAttributeSettings.
        /// </summary>
        public static string SaveAttributeMapping(ClassifyObjectsToolOptions opt, string tagName)
        {
            List<LocationFeatureInfo> locFInfos = opt.LocationFeatureInfos;
            StringWriter sw = new StringWriter();
            XmlWriter writer = XmlWriter.Create(sw);
            writer.WriteStartDocument();
            writer.WriteStartElement(tagName);
            foreach (LocationFeatureInfo locInfo in locFInfos)
            {
                writer.WriteStartElement("MappingInfo");
                writer.WriteAttributeString("locFTypeId", locInfo.LocationFeatureTypeId.ToString());
                writer.WriteAttributeString("locCodeATypeId", locInfo.LocFeatureCodeATypeId.ToString());
                writer.WriteAttributeString("locCodeRNATypeId", locInfo.LocFeatureCodeNumberATypeId.ToString());
                writer.WriteAttributeString("numberOfRNDigit", locInfo.NumberOfDigitInCodeNumber.ToString());
                writer.WriteAttributeString("mappedCodeATypeId", locInfo.FeatureCodeATypeId.ToString());
                writer.WriteAttributeString("mappedCodeRNATypeId", locInfo.FeatureCodeNumberATypeId.ToString());
                writer.WriteAttributeString("defaultValue", locInfo.DefaultValue);
                writer.WriteAttributeString("defaultRn", locInfo.DefaultRN);
                writer.WriteEndElement();
            }

            foreach(FunctionalSystemInfo funInfo in opt.FunctionalSystemInfos)
            {
                writer.WriteStartElement("FuncMappingInfo");
                writer.WriteAttributeString("catId", funInfo.CatId);
                writer.WriteAttributeString("typeDigit", funInfo.NumDigitInType.ToString());
                writer.WriteAttributeString("rnDigit", funInfo.NumDigitInRunningNumber.ToString());
                writer.WriteAttributeString("defCode", funInfo.DefaultCode);
                writer.WriteAttributeString("defType", funInfo.DefaultType);
                writer.WriteAttributeString("defRN", funInfo.DefaultRunningNumber);
                writer.WriteAttributeString("rnAT", funInfo.MappedRNATypeId.ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
            sw.Flush();
            return sw.ToString();
        }

        /// <summary>
        /// Save method for the task serializer.
        /// </summary>
        /// <param name="ts"></param>
        /// <param name="opt"></param>
        public void Save(ClassifyObjectsTaskSerializer ts, ClassifyObjectsToolOptions opt)
        {
            // The tag names written here are those that Restore uses for the matching serializer
            // fields.
            ts.CoClassTagAttributeTypeIds = SaveAttributeMapping(opt.CoClassTag2AtId,  "CoClassTagAttributeIds");
            ts.LocationFeatureMapping = SaveAttributeMapping(opt, "LocationFeatureMapping");
            ts.DummyFunctionCode = opt.DummyFuncCode;
            ts.DummyConstructiveCode = opt.DummyConstructiveCode;
            ts.DummyComponentCode = opt.DummyComponentCode;
        }

        /// <summary>
        /// For mapping between attribute id of 'running number' to 'running number type'.
        /// </summary>
        private class RunningNunberInfo
        {
            /// <summary>
            /// running number attribute id
            /// </summary>
            public int atId;

            /// <summary>
            /// number of digits for running number
            /// </summary>
            public int numDigits;

            /// <summary>
            /// number of digits in running number type
            /// </summary>
            public int systemTypeNumDigits;

            /// <summary>
            /// Creates a new <see cref="RunningNunberInfo"/> instance.
            /// </summary>
            /// <param name="id">id</param>
            /// <param name="num">number</param>
            /// <param name="sysNum">number of digits in running number type</param>
            public RunningNunberInfo(int id, int num, int sysNum)
            {
                atId = id;
                numDigits = num;
                systemTypeNumDigits = sysNum;
            }
        }
    }
}
