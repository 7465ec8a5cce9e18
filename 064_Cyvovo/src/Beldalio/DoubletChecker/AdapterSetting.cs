using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// The doublet rules of one import format (the adapter's format name), and whether they are on.
    /// </summary>
    public class AdapterSetting
    {
        public string AdapterName { get; set; }

        public bool Enable { get; set; }

        public List<RuleSetting> RuleSettings { get; } = new List<RuleSetting>();

        /// <summary>
        /// Reads an Adapter element: its Name and Enable attributes and its rule elements.
        /// </summary>
        public static AdapterSetting Read(XmlElement element)
        {
            var setting = new AdapterSetting
            {
                AdapterName = element.GetAttribute("Name"),
                Enable = RuleSetting.ReadBool(element, "Enable", true)
            };
            foreach (XmlElement ruleElement in element.ChildNodes.OfType<XmlElement>())
            {
                RuleSetting rule = RuleSetting.Read(ruleElement);
                if (rule != null)
                {
                    setting.RuleSettings.Add(rule);
                }
            }
            return setting;
        }
    }
}
