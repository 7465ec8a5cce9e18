/*
 * Holds the comparison configuration: rules keyed by feature type and by attribute type, two lists
 * of int ids, and presentation levels keyed by int. The constructor fills every property with an
 * empty collection, and Reset empties the same instances again.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Server;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class CompareRules
    {
        public CompareRules()
        {
            RulesPerFeatureType = new Dictionary<int, FeatureRules>();
            RulesPerAttributeType = new Dictionary<int, AttributeRules>();
            DuplicateOrderRules = new List<int>();
            ReplaceWhenEqualType = new List<int>();
            PresentationRules = new Dictionary<int, PresentationLevelEnum>();
        }

        public IDictionary<int, FeatureRules> RulesPerFeatureType { get; set; }
        public IDictionary<int, AttributeRules> RulesPerAttributeType { get; set; }

        public List<int> DuplicateOrderRules { get; set; }
        public List<int> ReplaceWhenEqualType { get; set; }
        public IDictionary<int, PresentationLevelEnum> PresentationRules { get; set; }

        /// <summary>
        /// Clears each collection in place rather than assigning new ones, so any code holding a
        /// reference to one of these collections sees it emptied too.
        /// </summary>
        public void Reset()
        {
            this.RulesPerFeatureType.Clear();
            this.RulesPerAttributeType.Clear();
            this.DuplicateOrderRules.Clear();
            this.ReplaceWhenEqualType.Clear();
            this.PresentationRules.Clear();
        }
    }
}
