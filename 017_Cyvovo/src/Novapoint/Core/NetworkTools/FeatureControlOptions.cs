namespace Cyvovo.Novapoint.Core.NetworkTools
{
	/// <summary>
	/// Json class used for the serialization of FeatureControl config
	/// data that is written to a json file.
	/// </summary>
	public class FeatureControlOptions
	{
		/// <summary>
		/// Flag to include the overlap check 
		/// </summary>
		public bool CheckOverlaps { get; set; }

		/// <summary>
		/// Flag to include the check of too short linear extents 
		/// </summary>
		public bool CheckLineExtentLengths { get; set; }

		/// <summary>
		/// Flag to set the limit for what is to be regarded as too short. 
		/// </summary>
		public double MinimumLineExtentLength { get; set; }

		/// <summary>
		/// Flag to include the check for feature times that is outside the project time frame. 
		/// </summary>
		public bool CheckFeatureDates { get; set; }

		/// <summary>
		/// Flag to include the check of missing locational attributes. 
		/// </summary>
		public bool CheckMissingLocationalAttributes { get; set; }

		/// <summary>
		/// Flag to include the check of complete coverage on feature types. 
		/// </summary>
		public bool CheckCompleteCoverage { get; set; }

		/// <summary>
		/// Flag to include the check on the valid usage of the running road network. 
		/// </summary>
		public bool CheckNetworkValidity { get; set; }

		/// <summary>
		/// Flag to include the check for valid attribute and geometry combinations. 
		/// </summary>
		public bool CheckFeatureCombinations { get; set; }

		/// <summary>
		/// Flag to include the check of transport type
		/// </summary>
		public bool CheckTransportType { get; set; }

		/// <summary>
		/// Flag to include the Km check on sequence of segements with deviation and difference to parent. Is not included in default set.
		/// </summary>
		public bool KmCheckDifBetweenSegmentAndLinkSequence { get; set; }

		/// <summary>
		/// Sets max accepted lenght for difference between segment length and link sequence target span. Is not included in default set.
		/// </summary>
		public double KmMaximumDifetweenSegmentAndLinkSequence { get; set; }

		/// <summary>
		/// Resets all config fields to default values.
		/// 
		/// Used when no config file exist.
		/// </summary>
		public void Reset()
		{
			// Defaults: all checks are on except the Km sequence check. Both length limits are
			// 2.0.
			CheckOverlaps = true;
			CheckLineExtentLengths = true;
			MinimumLineExtentLength = 2.0;
			CheckFeatureDates = true;
			CheckMissingLocationalAttributes = true;
			CheckCompleteCoverage = true;
			CheckNetworkValidity = true;
			CheckFeatureCombinations = true;
			CheckTransportType = true;
			// The Km check stays off by default even though its limit of 2.0 is set.
			KmCheckDifBetweenSegmentAndLinkSequence = false;
			KmMaximumDifetweenSegmentAndLinkSequence = 2.0;
		}

		/// <summary>
		/// Copies the value from another instance to this.
		/// </summary>
		/// <param name="other">The instance to copy from.</param>
		public void Assign(FeatureControlOptions other)
		{
			// Copies every field, including the Km settings. A null other throws
			// NullReferenceException before anything is copied.
			CheckOverlaps = other.CheckOverlaps;
			CheckLineExtentLengths = other.CheckLineExtentLengths;
			MinimumLineExtentLength = other.MinimumLineExtentLength;
			CheckFeatureDates = other.CheckFeatureDates;
			CheckMissingLocationalAttributes = other.CheckMissingLocationalAttributes;
			CheckCompleteCoverage = other.CheckCompleteCoverage;
			CheckNetworkValidity = other.CheckNetworkValidity;
			CheckFeatureCombinations = other.CheckFeatureCombinations;
			CheckTransportType = other.CheckTransportType;
			KmCheckDifBetweenSegmentAndLinkSequence = other.KmCheckDifBetweenSegmentAndLinkSequence;
			KmMaximumDifetweenSegmentAndLinkSequence = other.KmMaximumDifetweenSegmentAndLinkSequence;
		}
	}
}
