using System.Globalization;
using System.Xml;

namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// One doublet rule of an adapter's doublet settings: whether it is on, the feature type it checks and the
    /// attribute type that names that type's features. Read from a rule element of the doublet settings
    /// (<see cref="DoubletSettings"/>); the element's name tells the kind of rule.
    /// </summary>
    public abstract class RuleSetting
    {
        public bool Enable { get; set; }

        public int FeatureTypeId { get; set; }

        public int NameId { get; set; }

        /// <summary>
        /// The rule the element describes, or null for an element naming no kind of rule.
        /// </summary>
        public static RuleSetting Read(XmlElement element)
        {
            RuleSetting setting;
            switch (element.LocalName)
            {
                case "NameRule":
                    setting = new FeatureRuleNameSetting();
                    break;
                case "GuidRule":
                    setting = new FeatureRuleGuidSetting();
                    break;
                case "StringAttributeRule":
                    setting = new FeatureRuleStringAttributeSetting { AttributeTypeId = ReadInt(element, "AttributeTypeId") };
                    break;
                case "MultipleStringAttributeRule":
                    var multiple = new FeatureRuleMultipleStringAttributeSetting();
                    foreach (string id in element.GetAttribute("AttributeTypeIds").Split(new[] { ' ', ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        multiple.AttributeTypeIdList.Add(int.Parse(id, CultureInfo.InvariantCulture));
                    }
                    setting = multiple;
                    break;
                case "GeneralListRule":
                    setting = new FeatureRuleGeneralListSetting { ElementName = element.GetAttribute("ElementName") };
                    break;
                default:
                    return null;
            }
            setting.Enable = ReadBool(element, "Enable", true);
            setting.FeatureTypeId = ReadInt(element, "FeatureTypeId");
            setting.NameId = ReadInt(element, "NameId");
            return setting;
        }

        internal static int ReadInt(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? int.Parse(element.GetAttribute(name), CultureInfo.InvariantCulture) : 0;
        }

        internal static bool ReadBool(XmlElement element, string name, bool defaultValue)
        {
            return element.HasAttribute(name) ? XmlConvert.ToBoolean(element.GetAttribute(name)) : defaultValue;
        }
    }
}
