/*
 * Keeps the first existing feature whose 3D curve, read through AttributeTypeId, has the same
 * vertex count and equal points index by index under the Z accuracy. Moving on to further rules is
 * always allowed.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
	public class FeatureRuleCurveGeometry : FeatureRule
	{
		#region Private properties

		/// <summary>
		/// Tolerance passed to RulesModelHelper.EqualPoints. It defaults to 0.01 when the
		/// parameterless constructor is used.
		/// </summary>
		private double Zaccuracy { get; set; }

		#endregion

		#region Constructors

		public FeatureRuleCurveGeometry(int typeId = 0)
			: base(RuleTypeEnum.Sequencial, 0)
		{
			FeatureRules = new FeatureRules();
			AttributeTypeId = typeId;
			RuleType = RuleTypeEnum.Sequencial;
			Zaccuracy = 0.01;
		}

		public FeatureRuleCurveGeometry(double zAccuracy, int typeId = 0)
			: base(RuleTypeEnum.Sequencial, 0)
		{
			FeatureRules = new FeatureRules();
			AttributeTypeId = typeId;
			RuleType = RuleTypeEnum.Sequencial;
			Zaccuracy = zAccuracy;
		}

		#endregion

		#region Methods

		public override List<QuadriFeatureItem> Filter(QuadriFeatureItem feature, List<QuadriFeatureItem> existingFeatures, out bool moreRules)
		{
			moreRules = true;
			var resultFeatures = new List<QuadriFeatureItem>();
			bool isGeometryEqual = true;

			LineString3D featureCurve3D = RulesModelHelper.GetCurve3DFromSpatialAttribute(feature, AttributeTypeId);
			if (featureCurve3D == null)
			{
				// When the incoming feature has no curve, the candidates are passed through
				// unfiltered instead of being emptied.
				return existingFeatures;
			}

			QuadriFeatureItem foundFeature = null;
			foreach (var existingFeature in existingFeatures)
			{
				var existingFeatureCurve3D = RulesModelHelper.GetCurve3DFromSpatialAttribute(existingFeature, AttributeTypeId);
				if (existingFeatureCurve3D == null)
				{
					continue;
				}

				// A vertex-count mismatch rules a candidate out without any point comparison, so
				// the same shape with an extra vertex does not match.
				if (featureCurve3D.Count != existingFeatureCurve3D.Count)
				{
					continue;
				}

				// check for every point if the points are equal within the Z accuracy
				for (int i = 0; i < featureCurve3D.Count; i++)
				{
					if (RulesModelHelper.EqualPoints(featureCurve3D[i], existingFeatureCurve3D[i], Zaccuracy))
					{
						isGeometryEqual = true;
					}
					else
					{
						isGeometryEqual = false;
						break;
					}
				}
				
				if (isGeometryEqual)
				{
					foundFeature = existingFeature;
					// Stops at the first match, so the result holds at most one feature even when
					// several candidates are equal.
					break;
				}
			}

			if (foundFeature != null)
			{
				resultFeatures.Add(foundFeature);
			}

			return resultFeatures;
		}

		#endregion
	}
}
