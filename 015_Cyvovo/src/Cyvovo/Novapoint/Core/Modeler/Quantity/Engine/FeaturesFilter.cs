/*
 * Selects, from a plain list or a QuadriFeatureSet, the features that match a quantity feature
 * type, a feature ID, or any of several of these, and returns them in a new list in input order. A
 * type matches when the feature's type ID equals the type's ID and, if the type carries
 * attributes, enough of the feature's attribute values fit them to bring a counter down to exactly
 * zero. A null type matches every feature. Attribute checks run from HasPairAttribute through
 * QueryAttributeType to IsAttributeValueEqual, which uses VerifyEnumValue for enums and
 * VerifyStructValue with QueryAttributes for nested struct attributes. IsInterestingFeature locks
 * each feature while testing it.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	public partial class FeaturesFilter
	{
		/// <summary>
		/// Keeps the features that match one type, in list order; a null type keeps all of them,
		/// because IsInterestingFeature treats null as a match.
		/// </summary>
		public List<QuadriFeatureItem> Filter(List<QuadriFeatureItem> features, QuantityFeatureType filterTarget)
		{
			var invalidFeatures = new List<QuadriFeatureItem>();
			QuadriFeatureItem newFeature = null;
			for (int i = 0, n = features.Count; i < n; i++)
			{
				newFeature = features[i];
				if (IsInterestingFeature(newFeature, filterTarget))
				{
					invalidFeatures.Add(newFeature);
				}
			}

			return invalidFeatures;
		}

		/// <summary>
		/// A feature can pass through the type list or the ID list; each break stops a list at its
		/// first match, and empty lists match nothing.
		/// </summary>
		public List<QuadriFeatureItem> Filter(List<QuadriFeatureItem> features, List<QuantityFeatureType> filterTargets, List<int> filterIDTargets)
		{
			var invalidFeatures = new List<QuadriFeatureItem>();
			QuadriFeatureItem newFeature = null;
			
			for (int i = 0, n = features.Count; i < n; i++)
			{
				newFeature = features[i];
				foreach (var filterTarget in filterTargets)
				{
					if (IsInterestingFeature(newFeature, filterTarget))
					{
						invalidFeatures.Add(newFeature);
						break;
					}
				}
				foreach (var filterIDTarget in filterIDTargets)
				{
					if(IsInterestingFeature(newFeature, filterIDTarget))
					{
						invalidFeatures.Add(newFeature);
						break;
					}
				}
			}

			return invalidFeatures;
		}

		/// <summary>
		/// With an empty filterTargets the result is empty, while a null entry in it keeps every
		/// feature.
		/// </summary>
		public List<QuadriFeatureItem> Filter(List<QuadriFeatureItem> features, List<QuantityFeatureType> filterTargets)
		{
			var invalidFeatures = new List<QuadriFeatureItem>();
			QuadriFeatureItem newFeature = null;
			
			for (int i = 0, n = features.Count; i < n; i++)
			{
				newFeature = features[i];
				foreach (var filterTarget in filterTargets)
				{
					if (IsInterestingFeature(newFeature, filterTarget))
					{
						invalidFeatures.Add(newFeature);
						break;
					}
				}
			}

			return invalidFeatures;
		}

		/// <summary>
		/// Looks the ID up in the set rather than scanning it, so the result holds zero or one
		/// item.
		/// </summary>
		public List<QuadriFeatureItem> Filter(QuadriFeatureSet features, int filterIdTarget)
		{
			QuadriFeatureItem newFeature = null;
			var invalidFeatures = new List<QuadriFeatureItem>();
			newFeature = features.GetItemFromID(filterIdTarget);
			if (newFeature != null)
			{
				invalidFeatures.Add(newFeature);
			}
			return invalidFeatures;
		}

		/// <summary>
		/// Walks the set by index through GetItem and applies the same rules as the list overload.
		/// </summary>
		public List<QuadriFeatureItem> Filter(QuadriFeatureSet features, QuantityFeatureType filterTarget)
		{
			QuadriFeatureItem newFeature = null;
			var invalidFeatures = new List<QuadriFeatureItem>();
			for (int i = 0, n = features.Count; i < n; i++)
			{
				newFeature = features.GetItem(i);
				if (IsInterestingFeature(newFeature, filterTarget))
				{
					invalidFeatures.Add(newFeature);
				}
			}

			return invalidFeatures;
		}

		public List<QuadriFeatureItem> Filter(QuadriFeatureSet features, List<QuantityFeatureType> filterTargets, List<int> filterIDTargets)
		{
			var invalidFeatures = new List<QuadriFeatureItem>();
			QuadriFeatureItem newFeature = null;
			
			for (int i = 0, n = features.Count; i < n; i++)
			{
				newFeature = features.GetItem(i);
				foreach (var filterTarget in filterTargets)
				{
					if (IsInterestingFeature(newFeature, filterTarget))
					{
						invalidFeatures.Add(newFeature);
						break;
					}
				}
				foreach (var filterIDTarget in filterIDTargets)
				{
					if(IsInterestingFeature(newFeature, filterIDTarget))
					{
						invalidFeatures.Add(newFeature);
						break;
					}
				}
			}

			return invalidFeatures;
		}

		public List<QuadriFeatureItem> Filter(QuadriFeatureSet features, List<QuantityFeatureType> filterTargets)
		{
			var invalidFeatures = new List<QuadriFeatureItem>();
			QuadriFeatureItem newFeature = null;
			
			for (int i = 0, n = features.Count; i < n; i++)
			{
				newFeature = features.GetItem(i);
				foreach (var filterTarget in filterTargets)
				{
					if (IsInterestingFeature(newFeature, filterTarget))
					{
						invalidFeatures.Add(newFeature);
						break;
					}
				}
			}

			return invalidFeatures;
		}

		/// <summary>
		/// Reads FeatureId under the feature's own monitor, the same lock the type check takes.
		/// </summary>
		private bool IsInterestingFeature(QuadriFeatureItem feature, int idTarget)
		{
			lock (feature)
			{
				return idTarget == feature.FeatureId;
			}
		}

		private bool IsInterestingFeature(QuadriFeatureItem feature, QuantityFeatureType filterTarget)
		{
			// A null type puts no restriction on the feature.
			if (filterTarget == null)
			{
				return true;
			}

			lock (feature)
			{
				// The && skips the attribute work when the type ID already differs.
				return 
					IsFeatureTypeIdEqual(feature, filterTarget.ID) &&
				    HasPairAttribute(feature, filterTarget.Attributes);
			}
		}

		private bool IsFeatureTypeIdEqual(QuadriFeatureItem feature, int featureTypeId)
		{
			return feature.FeatureTypeId == featureTypeId;
		}

		private bool HasPairAttribute(QuadriFeatureItem feature, List<QuantityAttribute> attributes)
		{
			// With no attributes to check, the type ID match alone decides.
			if (attributes == null)
			{
				return true;
			}
			
			if (attributes.Count == 0)
			{
				return true;
			}
			
			// Keeps only the attribute types of the feature's type that some filter attribute
			// names; if there are none, the feature cannot hold any of the requested values.
			var correctAttributeTypes = QueryAttributeType(feature.FeatureType.AttributeTypes, attributes);
			if (correctAttributeTypes.Count == 0)
			{
				return false;
			}
			
			// Each fitting value lowers the counter by one. For example, with filters A="1" and
			// B="x" and a feature holding A=1 and B=x, the counter goes 2, 1, 0 and the result is
			// true; if B is not set, it stops at 1 and the result is false.
			var counter = attributes.Count;
			
			foreach (var attributeType in correctAttributeTypes)
			{
				// A type that is defined for the feature but not set on it is skipped, so it
				// cannot lower the counter.
				if (!feature.Attributes.ContainsAttribute(attributeType.Id))
				{
					// attributes is not necessary
					continue;
				}
				
				var attribute = feature.Attributes.GetAttribute(attributeType.Id);
				// IsAttributeValueEqual rejects filter entries whose ID differs, so only entries
				// for this attribute type can lower the counter.
				foreach (var filterAttribute in attributes)
				{
					if (IsAttributeValueEqual(attribute, filterAttribute))
					{
					counter--;
					}
				}
			}
		
			// all required attribute/value is valid
			if (counter == 0)
			{
				return true;
			}
			
			return false;
		}
		
		//Optimazation for attributeType query
		private List<QuadriAttributeType> QueryAttributeType(QuadriAttributeTypeSet attributeTypes, List<QuantityAttribute> attributes)
		{
			var invalidAttributeTypes = new List<QuadriAttributeType>();
			QuadriAttributeType invalidAttributeType = null;
			
			int invalidAttributeCounter = attributes.Count;
			// Stops as soon as it has found as many types as there are filter attributes. For
			// example, filters with IDs 5 and 9 end the scan at whichever of those two types comes
			// second; the break adds each type only once.
			for (int i = 0, n = attributeTypes.Count; i < n; i++)
			{
				invalidAttributeType = attributeTypes[i];
				foreach (var item in attributes)
				{
					
					if (item.ID == invalidAttributeType.Id)  
					{
						invalidAttributeTypes.Add(invalidAttributeType);
						invalidAttributeCounter--;
						break;
					}
				}
				if (invalidAttributeCounter == 0)
				{
					break;
				}
				
			}
			
			return invalidAttributeTypes;
		}
		
		private QuadriBaseAttribute QueryAttributes(QuadriAttributeSet attributes, QuantityAttribute filter)
		{
			QuadriBaseAttribute findAttribute = null;
			// A null set gives null, which makes VerifyStructValue return false.
			if (attributes == null)
			{
				return null;
			}
			
			// Returns the first sub-attribute whose type ID equals the filter's ID.
			for (int i = 0, n = attributes.Count; i < n; i++)
			{
				findAttribute = attributes.GetAttributeAt(i);
				if (filter.ID == findAttribute.AttributeType.Id)
				{
					return findAttribute;
				}
			}
			
			return null;
		}

		private bool VerifyEnumValue(QuadriBaseAttribute attribute, string value)
		{
			QuadriEnumAttribute enumAttribute = null;
			QuadriEnumValue enumValue = null;
			string string_value = null;
			QuadriEnumIntValue enumIntValue = null;
			QuadriEnumDoubleValue enumDoubleValue = null;
			QuadriEnumStringValue enumStringValue = null;
			QuadriEnumDefaultValue enumDefaultValue = null;

			enumAttribute = attribute as QuadriEnumAttribute;
			// Tries the enum's value ID as decimal text first, so ValueId 3 matches "3".
			if (enumAttribute.ValueId.ToString() == value)
			{
				return true;
			}
			
			enumValue = enumAttribute.Value;
			// Takes the stored value's text according to its subtype; a later matching check
			// overwrites an earlier one.
			string_value = "";
			enumIntValue = enumValue as QuadriEnumIntValue;
			if (enumIntValue != null)
			{
				int tmp_value = enumIntValue.Value;
				string_value = tmp_value.ToString();
			}
			enumDoubleValue = enumValue as QuadriEnumDoubleValue;
			if (enumDoubleValue != null)
			{
				double tmp_value = enumDoubleValue.Value;
				// Formats with the current culture, so 2.5 can become "2,5", and the filter text
				// must be written the same way.
				string_value = tmp_value.ToString();
			}
			enumStringValue = enumValue as QuadriEnumStringValue;
			if (enumStringValue != null)
			{
				string_value = enumStringValue.Value;
			}
			enumDefaultValue = enumValue as QuadriEnumDefaultValue;
			if (enumDefaultValue != null)
			{
				string_value = enumDefaultValue.Value;
			}
			
			// The comparison is ordinal and case-sensitive.
			if (string_value == value)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// True when the attribute is the filter's (same type ID) and holds its value or one of its other
		/// values: a struct by its sub-attribute, an enum by its ID or value, any other by its value as text.
		/// </summary>
		private bool IsAttributeValueEqual(QuadriBaseAttribute attribute, QuantityAttribute quantityAttribute)
		{
			if (attribute == null || attribute.AttributeType.Id != quantityAttribute.ID)
			{
				return false;
			}
			if (quantityAttribute.SubAttribute != null)
			{
				return VerifyStructValue(attribute, quantityAttribute.SubAttribute);
			}
			// Tries the main value first and then each of OtherValues; one match is enough.
			var values = new List<string> { quantityAttribute.Value };
			values.AddRange(quantityAttribute.OtherValues);
			foreach (string value in values)
			{
				// A non-enum value is compared as Convert.ToString text, so an int 12 matches only
				// "12".
				if (attribute is QuadriEnumAttribute ? VerifyEnumValue(attribute, value) : global::System.Convert.ToString(attribute.GetValue()) == value)
				{
					return true;
				}
			}
			return false;
		}

		private bool VerifyStructValue(QuadriBaseAttribute attribute, QuantityAttribute quantityAttribute)
		{
			QuadriBaseAttribute subAttribute = null;

			subAttribute = null;
			// An attribute that is not a struct never matches a sub-attribute filter.
			QuadriStructAttribute structAttribute = attribute as QuadriStructAttribute;
			if (structAttribute != null)
			{
				subAttribute = QueryAttributes(structAttribute.SubAttributes, quantityAttribute);
			}
			if (subAttribute != null)
			{
				// Recurses, so a sub-filter can carry its own SubAttribute for deeper nesting.
				return IsAttributeValueEqual(subAttribute, quantityAttribute);
			}
			
			return false;
		}
	}
}
