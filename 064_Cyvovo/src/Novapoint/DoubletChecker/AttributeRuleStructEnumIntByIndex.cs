/*
 * Matches struct attributes by the integer value of an enum sub-attribute of the configured type,
 * returning the matching entries of a keyed collection. The list overload of Filter always returns
 * an empty list, so only the dictionary overload produces matches. That overload copies each
 * matching entry with its original key.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class AttributeRuleStructEnumIntByIndex : AttributeRule
    {
        public AttributeRuleStructEnumIntByIndex(int typeId) : base(0)
        {
            this.AttributeTypeId = typeId;
            this.AttributeRules = new AttributeRules();
        }

        /// <summary>
        /// Ignores both arguments and returns a fresh empty list on every call.
        /// </summary>
        public override List<QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, List<QuadriBaseAttribute> existingAttributes)
        {
            List<QuadriBaseAttribute> items = new List<QuadriBaseAttribute>();

            return items;
        }

        /// <summary>
        /// Keys in the result come straight from existingAttributes, so each Add gets a distinct
        /// key. A struct input whose member is absent, or is not an enum with an int value, ends
        /// with an empty result.
        /// </summary>
        public override Dictionary<int, QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, Dictionary<int, QuadriBaseAttribute> existingAttributes)
        {
            Dictionary<int,QuadriBaseAttribute> items = new Dictionary<int, QuadriBaseAttribute>();

            QuadriStructAttribute structAttribute = attribute as QuadriStructAttribute;
            if (structAttribute == null)
                return items;
            if (!structAttribute.SubAttributes.ContainsAttribute(AttributeTypeId))
            {
                // Be defensive: a struct without this member still matches existing structs that also lack it.
                foreach (var existingAttribute in existingAttributes)
                {
                    var existingStruct = existingAttribute.Value as QuadriStructAttribute;
                    if (existingStruct == null || existingStruct.SubAttributes.ContainsAttribute(AttributeTypeId)) continue;
                    
                    items.Add(existingAttribute.Key, existingAttribute.Value);
                }

                return items;
            }
            // The sub-attribute must be an enum attribute whose GetValue yields a
            // QuadriEnumIntValue; any other shape returns the empty dictionary.
            QuadriEnumAttribute enumAttribute = structAttribute.SubAttributes.GetAttribute(AttributeTypeId) as QuadriEnumAttribute;
            if (enumAttribute == null)
                return items;

            QuadriEnumIntValue enumIndex = enumAttribute.GetValue() as QuadriEnumIntValue;
            if (enumIndex == null)
                return items;

            // An entry is skipped if it is not a struct, lacks the member, holds a non-enum, has a
            // non-int value or a different index. E.g. input index 2 against {10: index 2, 11:
            // index 4, 12: no member} gives {10}.
            foreach (var existingAttribute in existingAttributes)
            {
                QuadriStructAttribute existingStruct = existingAttribute.Value as QuadriStructAttribute;
                if (existingStruct == null)
                    continue;

                if (!existingStruct.SubAttributes.ContainsAttribute(AttributeTypeId))
                    continue;

                QuadriEnumAttribute existingEnumAttribute = existingStruct.SubAttributes.GetAttribute(AttributeTypeId) as QuadriEnumAttribute;
                if (existingEnumAttribute == null)
                    continue;
    
                QuadriEnumIntValue existingEnumIndex = existingEnumAttribute.GetValue() as QuadriEnumIntValue;
                if (existingEnumIndex == null)
                    continue;

                if (enumIndex.Value != existingEnumIndex.Value)
                    continue;

                items.Add(existingAttribute.Key, existingAttribute.Value);

            }
            return items;
        }
    }
}
