/*
 * Extracts depth intervals and analysis values for one named substance from a feature's list of
 * substance analysis results. The single static method walks the list in order and pairs
 * consecutive matching entries. It returns each pair as a tuple of from level, to level and value,
 * or an empty list when an input or the list attribute is missing.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.QuadriModel;

namespace Cyvovo.Novapoint.Core.UI
{
	public class GeoSuiteEnvironmentHelper
	{
		public static List<Tuple<double,double,double>> getPollutionLevels(QuadriFeatureItem featureItem, string pollutionType)
		{
			List<Tuple<double,double,double>> levels = new List<Tuple<double,double,double>>();

			if (null == featureItem)
				return levels;

			if (null == pollutionType)
				return levels;

			QuadriAttributeSet set = featureItem.Attributes;

			if( !set.ContainsAttribute( (int)QuadriAttributeEnum.Environment_MtSubstanceAnalysisResults) )
				return levels;

			// isFirstTime tells whether the next matching entry opens a new interval;
			// currentFromLevel holds the LocationTo of the entry that opened it.
			bool isFirstTime = true;
			double currentFromLevel = 0;

			QuadriListAttribute listAttribute = set.GetAttribute( (int)QuadriAttributeEnum.Environment_MtSubstanceAnalysisResults) as QuadriListAttribute;
			if( null == listAttribute )
				return levels;

			QuadriAttributeList list = listAttribute.List;
			for( int i = 0; i < list.Count; ++i )
			{
				QuadriStructAttribute structAttribute = list.GetAttributeAt(i) as QuadriStructAttribute;
				if( null == structAttribute )
					continue;

				QuadriAttributeSet structAttributeSet = structAttribute.SubAttributes;
				if( null == structAttributeSet )
					continue;

				QuadriStringAttribute substanceNameAttribute = structAttributeSet.GetAttribute( (int)QuadriAttributeEnum.Environment_MtSubstanceAnalysisResults_SubstanceName ) as QuadriStringAttribute;
				if( null == substanceNameAttribute )
					continue;

				string substanceName = substanceNameAttribute.GetValue( ) as string;
				// The comparison ignores case, e.g. Lead matches lead.
				if( substanceName.ToLower() != pollutionType.ToLower() )
					continue;

				QuadriDoubleAttribute bottomAttribute = structAttributeSet.GetAttribute( (int)QuadriAttributeEnum.Environment_MtSubstanceAnalysisResults_Sampling_LocationTo ) as QuadriDoubleAttribute;
				if( null == bottomAttribute )
					continue;

				double bottomLevel = (double)bottomAttribute.GetValue();

				// The opening entry of a pair gives only its LocationTo as the top, and its result
				// value is never read. For example, matching entries with LocationTo 0, 2, 2, 5
				// and values a, b, c, d give (0, 2, b) and (2, 5, d); an unpaired last entry adds
				// nothing.
				if( isFirstTime )
				{
					currentFromLevel = bottomLevel;
					isFirstTime = false;
					continue;
				}

				QuadriDoubleAttribute valueAttribute = structAttributeSet.GetAttribute( (int)QuadriAttributeEnum.Environment_MtSubstanceAnalysisResults_AnalysisResultValue ) as QuadriDoubleAttribute;
				// A closing entry without a value is skipped without resetting isFirstTime, so the
				// next matching entry closes the same interval.
				if( null == valueAttribute )
					continue;

				double pollutionValue = (double)valueAttribute.GetValue( );

				levels.Add( new Tuple<double, double, double>(currentFromLevel, bottomLevel, pollutionValue ) );
				isFirstTime = true;
			}
			return levels;
		}
	}
}
