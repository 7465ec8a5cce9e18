using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Network
{
    public class CoClassTag
    {
        public CoClassTag(List<KeyValuePair<string, int>> codes)
        {
            this.pad = codes;
        }

        public List<KeyValuePair<string,int>> Codes { get { return pad; } set { pad = value; } }

        private List<KeyValuePair<string, int>> pad;
    }

    /// <summary>
    /// Co-class specific function wrapper.
    /// </summary>
    public class CoClass
    {
        /// <summary>
        /// Determines that given feature childFeature with id assocTypeId should be parent location
        /// according to Spec of Co-class
        /// </summary>
        /// <param name="childFeature">Child feature</param>
        /// <param name="assocTypeId">Assoc. type id</param>
        /// <returns>true if parent should be located</returns>
        public static bool IsParentNeedUpdatedBySegment(QuadriFeatureItem childFeature, int assocTypeId)
        {
            // The feature set pointer is passed to native code, so childFeature must stay alive
            // for the whole call.
            unsafe
            {
				return global::Module1.HasChildNamedCode((nvdb.FeatureSet*)childFeature.GetFeatureSetPtr().ToPointer(), assocTypeId);
            }
        }

		/// <summary>
		/// Reports support only when all five listed feature type ids exist in the project; a
		/// missing one gives false.
		/// </summary>
		public static bool IsSupportCoClass(QuadriModel model)
		{
			var types = model.Project.FeatureTypes;
			if (types.ContainsKey(102000049)
				&& types.ContainsKey(102000050)
				&& types.ContainsKey(102000051)
				&& types.ContainsKey(102000052)
				&& types.ContainsKey(102000053))
				return true;
			return false;
		}

		public class OverlappedInfo {
			public int RefLinkId = 0;
			public double StartPos = 0;
			/// <summary>
			/// The defaults cover a whole link, positions 0 to 1, with no features.
			/// </summary>
			public double EndPos = 1;
			public List<int> FeatureIds = new List<int>();
		}

		/// <summary>
		/// CoClassTagError
		/// </summary>
		public enum ErrorCode
		{
			Ok,
			DontHaveAttr,
			AlreadyHasAttr,
			CannotFindParent
		}
		/// <summary>
		/// LocationCode
		/// </summary>
		public struct LocationCodeInfo
		{
			public Int32 locFTypeId;
			public Int32 locCodeATypeId;
			public Int32 locCodeNumberTypeId;
			public Int32 locNumberOfDigitInRN;
			public Int32 locMappedCodeATypeId;
			public Int32 locMappedCodeNumberTypeId;
			public String defaultRn;
		}
    }
}
