/*
 * Fills classification-source attributes on a Quadri feature from a classification node,
 * location-feature settings and the feature's own name. The config overload of SetCoClassSource
 * looks up the location-feature settings and hands off to the main overload. The main overload
 * walks every attribute type of the feature's type and writes a value chosen by the attribute
 * type's name. GetSchemaName supplies the source namespace. SetAttributeValue writes one attribute
 * by id, creating it only when the type set defines that id.
 */
using System;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools.Utils
{
	
	public static class ModelUtil
	{
		/// <summary>
		/// Gets the schema name.
		/// </summary>
		/// <param name="model">The model.</param>
		public static string GetSchemaName(this Cyvovo.Core.CoreDrawing.Feature.QuadriModel model)
		{
			var server = model.ServerSource;
			// Without a server source the schema name falls back to the literal "Quadri".
			return server == null ? "Quadri" : server.Properties.ModelSchemaName;
		}
		
		/// <summary>
		/// Sets the source of the co classification.
		/// </summary>
		/// <param name="feature">The feature.</param>
		/// <param name="node">The node.</param>
		/// <param name="config">The configuration.</param>
		/// <param name="defCodeDescription">The definition code description.</param>
		public static void SetCoClassSource(QuadriFeatureItem feature, GenericClassificationNode node, ClassificationConfig config, string defCodeDescription)
		{
			// The lookup uses the feature type id as a database type id; a null result is accepted
			// by the overload below, which then skips levelId.
			ClassificationLocationFeature locFeatureInfo = config.FindLocationFeature(feature.FeatureTypeId, isDBTypeId: true);
			SetCoClassSource(feature, node, locFeatureInfo, defCodeDescription);
		}

		/// <summary>
		/// Sets the source of the co classification.
		/// </summary>
		/// <param name="feature">The feature.</param>
		/// <param name="node">The node.</param>
		/// <param name="locFeatureInfo">The loc feature information.</param>
		/// <param name="defCodeDescription">The definition code description.</param>
		public static void SetCoClassSource(QuadriFeatureItem feature, GenericClassificationNode node, ClassificationLocationFeature locFeatureInfo, string defCodeDescription)
		{
			QuadriAttributeSet attributeSet = feature.Attributes;
			QuadriAttributeTypeSet atypeSet = feature.FeatureType.AttributeTypes;
			for (int i = 0; i < atypeSet.Count; i++)
			{
				QuadriAttributeType quadriAttributeType = atypeSet[i];
				// A case that ends in continue moves to the next attribute type, while one that
				// ends in break falls through to the ".trb" step below. codeDescription and
				// referenceId break only when feature.Name is blank, so in practice only
				// trimBimFilename gets a value there.
				switch (quadriAttributeType.Name)
				{
				case "codeDescription":
					if (node != null)
					{
						attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(node.description);
						continue;
					}
					if (!string.IsNullOrWhiteSpace(defCodeDescription))
					{
						attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(defCodeDescription);
						continue;
					}
					if (!string.IsNullOrWhiteSpace(feature.Name))
					{
						QuadriBaseAttribute attribute = attributeSet.EnsureAttribute(quadriAttributeType.Id);
						// With no node and no default, the feature name fills the attribute only
						// when it is empty, so an existing description is kept.
						if (string.IsNullOrWhiteSpace(attribute.GetValue().ToString()))
						{
							attribute.SetValue(feature.Name);
						}
						continue;
					}
					break;
				case "levelId":
				{
					if (locFeatureInfo == null || !attributeSet.TryGetAttribute(locFeatureInfo.CodeAttrTypeId, out var attribute2))
					{
						continue;
					}
					string str = attribute2.GetValue().ToString();
					if (locFeatureInfo.CodeRunningNumberAttrTypeId != 0 && attributeSet.TryGetAttribute(locFeatureInfo.CodeRunningNumberAttrTypeId, out var attribute3))
					{
						// The running number is zero-padded to the configured width. For example,
						// code "AB", running number 7 and 3 digits give "D3" and "AB007".
						str += Convert.ToInt32(attribute3.GetValue()).ToString($"D{locFeatureInfo.NumberOfDigitsOnRunningNumber}");
					}
					attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(str);
					continue;
				}
				case "name":
					// Names are not written for location features that carry a structure category.
					if (node == null || string.IsNullOrWhiteSpace(node.name) || (locFeatureInfo != null && locFeatureInfo is ClassificationLocationFeatureWithStructCat))
					{
						continue;
					}
					attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(node.name);
					continue;
				case "referenceId":
					if (!string.IsNullOrWhiteSpace(feature.Name))
					{
						attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(feature.Name);
						continue;
					}
					break;
				case "sourceNamespace":
					attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(GetSchemaName(feature.Model));
					continue;
				case "sourceSystemId":
					attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue("QUADRI");
					continue;
				default:
					continue;
				case "trimBimFilename":
					break;
				}
				// For trimBimFilename, writes the feature name plus ".trb"; nothing is written
				// when the name is blank.
				if (!string.IsNullOrWhiteSpace(feature.Name))
				{
					attributeSet.EnsureAttribute(quadriAttributeType.Id).SetValue(feature.Name + ".trb");
				}
			}
		}
		/// <summary>
		/// Sets the phase.
		/// </summary>
		/// <param name="feature">The feature.</param>
		public static void SetPhase(QuadriFeatureItem feature)
		{
			// Overwrites any existing phase with a fixed enumeration-coded value.
			feature.Phase = "ENUM:119114";
		}
		/// <summary>
		/// Sets the attribute value.
		/// </summary>
		/// <param name="attrSet">The attribute set.</param>
		/// <param name="atypeSet">The atype set.</param>
		/// <param name="atId">At identifier.</param>
		/// <param name="value">Value.</param>
		public static bool SetAttributeValue(this QuadriAttributeSet attrSet, QuadriAttributeTypeSet atypeSet, int atId, object value)
		{
			// An existing attribute is reused. A missing one is created only if the type set knows
			// atId. The method returns false only when neither applies.
			if (!attrSet.TryGetAttribute(atId, out var attr) && atypeSet.Find(atId) != null)
			{
				attr = attrSet.CreateNewAttribute(atId);
			}
			if (attr != null)
			{
				attr.SetValue(value);
				return true;
			}
			return false;
		}
	}
}
