/*
 * Finds, among existing attributes, the struct attributes whose sub-attribute of the configured
 * type holds the same integer value as the given struct's. The constructor stores that type id in
 * AttributeTypeId, and Filter reads it on both sides of the comparison.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class AttributeRuleStructEnumInt : AttributeRule
    {
        public AttributeRuleStructEnumInt(int typeId) : base(0)
        {
            this.AttributeTypeId = typeId;
            this.AttributeRules = new AttributeRules();
        }

        /// <summary>
        /// Returns a new list that keeps the order of existingAttributes, and keeps repeated
        /// entries; e.g. input value 3 against [struct 3, struct 5, non-struct] yields only the
        /// first.
        /// </summary>
        public override List<QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, List<QuadriBaseAttribute> existingAttributes)
        {
            List<QuadriBaseAttribute> items = new List<QuadriBaseAttribute>();

            QuadriStructAttribute structAttribute = attribute as QuadriStructAttribute;
            // An input that is not a struct, lacks the sub-attribute or holds a non-int one gives
            // an empty list, and no existing item is examined.
            if (structAttribute == null)
                return items;
            if (!structAttribute.SubAttributes.ContainsAttribute(AttributeTypeId))
                return items;
            QuadriIntAttribute enumIntAttribute = structAttribute.SubAttributes.GetAttribute(AttributeTypeId) as QuadriIntAttribute;
            if (enumIntAttribute == null)
                return items;
            items.AddRange
                (
                    existingAttributes
                    .Select(item => new { item, existingStruct = item as QuadriStructAttribute })
                    .Where(a => a.existingStruct != null)
                    .Where(a => a.existingStruct.SubAttributes.ContainsAttribute(AttributeTypeId))
                    .Select(a => new { a.item, existingIntAttribute = a.existingStruct.SubAttributes.GetAttribute(AttributeTypeId) as QuadriIntAttribute })
                    .Where(a => enumIntAttribute.Value == a.existingIntAttribute.Value)
                    .Select(a => a.item)
                );
            return items;
        }
    }
}
