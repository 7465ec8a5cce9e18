/*
 * Narrows a list or dictionary of existing Quadri attributes down to those that count as
 * duplicates of a given attribute, using a tree of rules. Each AttributeRule filters the
 * candidates itself and then hands its result to its own child AttributeRules, which filter
 * further in the same way, so a chain of nested rules acts as an AND. At one level with several
 * rules, each rule receives what the previous one kept; the list overload merges the survivors by
 * id, while the dictionary overload returns only the last rule's result. The two concrete rules
 * compare the blob sub-attribute of struct attributes by format and file name.
 */
using Cyvovo.Novapoint.Core;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Base of every rule: AttributeTypeId picks which sub-attribute a rule inspects, and
    /// AttributeRules holds the child rules that AttributeRules.Filters runs on this rule's output.
    /// </summary>
    public abstract class AttributeRule
    {
        public AttributeRules AttributeRules { get; set; }
        public int AttributeTypeId { get; set; }

        /// <summary>
        /// typeId defaults to 0, and the child collection starts empty, so a freshly built rule is
        /// a leaf.
        /// </summary>
        protected AttributeRule(int typeId = 0)
        {
            AttributeTypeId = typeId;
            AttributeRules = new AttributeRules();
        }

        public abstract List<QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, List<QuadriBaseAttribute> existingAttributes);

        /// <summary>
        /// Unless a subclass overrides it, this returns an empty dictionary, so a rule that only
        /// implements the list form drops every candidate when used through the dictionary path.
        /// </summary>
        public virtual Dictionary<int, QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, Dictionary<int, QuadriBaseAttribute> existingAttributes)
        {
            var attributes = new Dictionary<int, QuadriBaseAttribute>();
            return attributes;
        }
    }

    /// <summary>
    /// Collections of filters, recursif
    /// </summary>
    public class AttributeRules : List<AttributeRule>
    {
        /// <summary>
        /// Apply all rule, recursively
        /// </summary>
        public List<QuadriBaseAttribute> Filters(QuadriBaseAttribute attribute, List<QuadriBaseAttribute> existingAttributes)
        {
            // No rules at this level means no filtering: the same input instance is returned.
            if (Count <= 0)
            {
                return existingAttributes;
            }
            // With a single rule, its result goes straight through its children, with no merging
            // by id.
            if (Count == 1)
            {
                var attributes = this[0]
                    .Filter(attribute, existingAttributes);
                return this[0].AttributeRules.Filters(attribute, attributes);
            }
            // Keyed by GetId so that a match kept by more than one rule appears once; the first
            // one seen is the one retained.
            var listAttributesById = new Dictionary<int, QuadriBaseAttribute>();
            // Apply more that one rule
            foreach (var rule in this)
            {
                // Run the rule
                var attributes = rule
                    .Filter(attribute, existingAttributes);

                // Run children rule
                existingAttributes = rule
                    .AttributeRules
                    .Filters(attribute, attributes);
                // Remove doublon
                foreach (var ruleAttributes in existingAttributes)
                {
                    // existingAttributes has just been overwritten with this rule's result, so the
                    // next rule filters what this rule and its children kept, not the original
                    // input; e.g. rules A then B on [x, y, z], where A keeps [x, y], hand B only
                    // [x, y].
                    if (!listAttributesById.ContainsKey(ruleAttributes.GetId()))
                        listAttributesById.Add(ruleAttributes.GetId(), ruleAttributes);
                }
            }
            // The returned list holds each id once, gathered from every rule's result at this
            // level.
            return listAttributesById.Values.ToList();
        }

        /// <summary>
        /// Apply all rule, recursively
        /// </summary>
        public Dictionary<int, QuadriBaseAttribute> Filters(QuadriBaseAttribute attribute, Dictionary<int, QuadriBaseAttribute> existingAttributes)
        {
            if (Count <= 0)
            {
                return existingAttributes;
            }
            if (Count == 1)
            {
                var attributes = this[0]
                    .Filter(attribute, existingAttributes);
                return this[0].AttributeRules.Filters(attribute, attributes);
            }
            // Unlike the list overload, there is no merge here: each rule receives the previous
            // rule's output, and only the final one is returned.
            var listAttributesById = new Dictionary<int, QuadriBaseAttribute>();
            // Apply more that one rule
            foreach (var rule in this)
            {
                // Run the rule
                var attributes = rule
                    .Filter(attribute, existingAttributes);

                // Run children rule
                existingAttributes = rule
                    .AttributeRules
                    .Filters(attribute, attributes);
            }
            return existingAttributes;
        }
    }

    /// <summary>
    /// Rule by type
    /// </summary>
    public class AttributeRuleStructBlob : AttributeRule
    {
        private readonly System.StringComparison m_StringComparison;

        /// <summary>
        /// The base constructor's type id of 0 is replaced here, along with a new child collection;
        /// format and file name comparisons ignore case unless another StringComparison is passed.
        /// </summary>
        public AttributeRuleStructBlob(int typeId, System.StringComparison stringComparison = System.StringComparison.OrdinalIgnoreCase) : base(0)
        {
            AttributeTypeId = typeId;
            AttributeRules = new AttributeRules();
            m_StringComparison = stringComparison;
        }

        public override List<QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, List<QuadriBaseAttribute> existingAttributes)
        {
            // Cast attribute
            var listAttributes = new List<QuadriBaseAttribute>();

            // Only a struct attribute that carries a blob sub-attribute of AttributeTypeId can
            // have duplicates; any other input yields an empty list.
            var aStruct = attribute as QuadriStructAttribute;
            if (aStruct == null)
                return listAttributes;

            if (!aStruct.SubAttributes.ContainsAttribute(AttributeTypeId))
                return listAttributes;
            var aBlob = aStruct.SubAttributes.GetAttribute(AttributeTypeId) as QuadriBlobAttribute;
            if (aBlob == null)
                return listAttributes;

            // A candidate is kept when it is a struct with the same sub-attribute type and both
            // the blob format text and the blob file name compare equal under m_StringComparison;
            // with the default OrdinalIgnoreCase, file names 'Plan.PDF' and 'plan.pdf' match.
            listAttributes.AddRange(existingAttributes
                .Select(item => new { item, existingStruct = item as QuadriStructAttribute })
                .Where(a => a.existingStruct != null)
                .Where(a => a.existingStruct.SubAttributes.ContainsAttribute(AttributeTypeId))
                .Select(a => new { a.item, existingBlobAttribute = a.existingStruct.SubAttributes.GetAttribute(AttributeTypeId) as QuadriBlobAttribute })
                .Where(a => string.Compare(aBlob.GetBlobFormat().ToString(), a.existingBlobAttribute.GetBlobFormat().ToString(), m_StringComparison) == 0)
                .Where(a => string.Compare(aBlob.GetBlobFilename(), a.existingBlobAttribute.GetBlobFilename(), m_StringComparison) == 0)
                .Select(a => a.item));
            return listAttributes;
        }
    }

    /// <summary>
    /// Rule by type
    /// </summary>
    public class AttributeRuleStructBlobByIndex : AttributeRule
    {
        private readonly System.StringComparison m_StringComparison;

        public AttributeRuleStructBlobByIndex(int typeId, System.StringComparison stringComparison = System.StringComparison.OrdinalIgnoreCase) : base(0)
        {
            AttributeTypeId = typeId;
            AttributeRules = new AttributeRules();
            m_StringComparison = stringComparison;
        }

        /// <summary>
        /// The list form always returns an empty list, so this rule filters only through the
        /// dictionary overload.
        /// </summary>
        public override List<QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, List<QuadriBaseAttribute> existingAttributes)
        {
            var listAttributes = new List<QuadriBaseAttribute>();

            return listAttributes;
        }

        /// <summary>
        /// Each match keeps its original key, so the result is indexed the same way as the input
        /// dictionary.
        /// </summary>
        public override Dictionary<int, QuadriBaseAttribute> Filter(QuadriBaseAttribute attribute, Dictionary<int, QuadriBaseAttribute> existingAttributes)
        {
            // Cast attribute
            var listAttributes = new Dictionary<int, QuadriBaseAttribute>();
            var aStruct = attribute as QuadriStructAttribute;
            if (aStruct == null)
                return listAttributes;

            if (!aStruct.SubAttributes.ContainsAttribute(AttributeTypeId))
                return listAttributes;
            var aBlob = aStruct.SubAttributes.GetAttribute(AttributeTypeId) as QuadriBlobAttribute;
            if (aBlob == null)
                return listAttributes;

            foreach (KeyValuePair<int, QuadriBaseAttribute> ruleAttribute in existingAttributes)
            {
                var existingStruct = ruleAttribute.Value as QuadriStructAttribute;
                // Candidates that are not structs, lack the sub-attribute, or whose sub-attribute
                // is not a blob are skipped and never added.
                if (existingStruct == null || !existingStruct.SubAttributes.ContainsAttribute(AttributeTypeId))
                { continue; }
                var existingBlob = existingStruct.SubAttributes.GetAttribute(AttributeTypeId) as QuadriBlobAttribute;
                if (existingBlob == null)
                { continue; }
                if (string.Compare(aBlob.GetBlobFormat().ToString(), existingBlob.GetBlobFormat().ToString(), m_StringComparison) == 0
                    && string.Compare(aBlob.GetBlobFilename(), existingBlob.GetBlobFilename(), m_StringComparison) == 0)
                {
                    listAttributes.Add(ruleAttribute.Key, ruleAttribute.Value);
                }
            }

            return listAttributes;
        }
    }
}
