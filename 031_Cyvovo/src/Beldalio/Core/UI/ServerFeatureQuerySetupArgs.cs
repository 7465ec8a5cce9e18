using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Interface between a caller and <see cref="FeatureQueryControl"/> for setting up an arbitrary selection query to visualize.
    /// </summary>
    public class ServerFeatureQuerySetupArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerFeatureQuerySetupArgs"/> class.
        /// </summary>
        /// <param name="featureTypeIdsOfInterest">
        /// Optional lists of FeatureType Ids. Semantics:
        /// Null means ALL features types may be selectionable. Not null means the supplied list describes exactly which feature types are subject for selection, all other types are suppressed.
        /// </param>
        /// <param name="featureTypeIndex">
        /// The index for resolution of feature type descriptions based on ids found in queried feature sets.
        /// </param>
        /// <param name="useLocationQuery">
        /// If true a location based query is implied for each location, meaning all the models are assumed to be in a common coordinate space so that a single identical query is applied to all models.
        /// If false a model Query is implied for each model, meaning the query coordinate space is specified separately for each model.
        /// </param>
        public ServerFeatureQuerySetupArgs(HashSet<int> featureTypeIdsOfInterest, IFeatureTypeIndex featureTypeIndex, bool useLocationQuery)
        {
            // Only the index is required, because the feature type ids of interest may be null to
            // mean all types.
            if (featureTypeIndex == null)
            {
                throw new ArgumentNullException("featureTypeIndex");
            }
            // The set is stored as given, with no copy, so later changes the caller makes to it
            // also change which types can be selected.
            this.FeatureTypeIdsOfInterest = featureTypeIdsOfInterest;
            this.FeatureTypeIndex = featureTypeIndex;
            // All three values are fixed here, because the setters are private.
            this.UseLocationQuery = useLocationQuery;
        }

        /// <summary>
        /// Gets the optional set of feature type ids of interest.
        /// </summary>
        /// <remarks>
        /// Semantics:
        /// Null means ALL features types may be selectionable. Not null means the supplied list describes exactly which feature types are subject for selection, all other types are suppressed.
        /// </remarks>
        public HashSet<int> FeatureTypeIdsOfInterest { get; private set; }

        /// <summary>
        /// Gets the index for resolution of feature type descriptions based on ids found in queried feature sets.
        /// </summary>
        public IFeatureTypeIndex FeatureTypeIndex { get; private set; }

        /// <summary>
        /// Gets the value indicating whether a LocationQuery is implied.
        /// If true a location based query is implied for each location, meaning all the models are assumed to be in a common coordinate space so that a single identical query is applied to all models.
        /// If false a ModelQuery is implied for each model, meaning the query coordinate space is specified separately for each model.
        /// </summary>
        public bool UseLocationQuery { get; private set; }
    }
}
