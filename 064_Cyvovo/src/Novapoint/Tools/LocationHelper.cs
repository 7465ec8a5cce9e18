/*
 * Narrows an area of interest to the stretch of an alignment picked by a location query, and
 * writes locational attributes into a model from import temp files. GetBoundary first merges the
 * interest features into one polygon through SpatialHelper. It goes further only when the model is
 * a QuadriModel and a query is given: it runs the query, collects feature ids from whatever item
 * types come back, loads those features and looks for a design curve or road center line among
 * them. With such a curve and the query's start and end chainage, TrimByAlignmentPosition replaces
 * the boundary with one piece of it or leaves it as it was.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Core;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    public class LocationHelper
    {
        /// <summary>
        /// Returns the merged boundary of interestFeatures, which is null when that set is null or
        /// empty, trimmed along the alignment when one is found in the location. The trim's result
        /// flag is ignored, so a trim that fails leaves the untrimmed boundary as the result.
        /// </summary>
        public static Polygon2D GetBoundary(ObjectModel model, QuadriSelection locationQuery, QuadriFeatureSet interestFeatures)
        {
            Polygon2D boundary = SpatialHelper.GetBoundary(interestFeatures);
            QuadriModel qm = model as QuadriModel;
            // Without a QuadriModel or a query there is no location to trim by, so the full merged
            // boundary is returned.
            if(qm == null || locationQuery == null)
            {
                return boundary;
            }

            QuadriFeatureSet locationFeatures = GetFeaturesInLocation(qm, locationQuery);
            QuadriFeatureItem alignmentFeature = AlignmentHelper.GetDesignCurveOrRoadCenterLineFeature(locationFeatures);
            if(alignmentFeature != null)
            {
                double startChainage = 0;
                double endChainage = 0;
                // Both chainages start at zero and are filled in by the helper from the model and
                // the query.
                RefLinkSectionHelper.GetStartEndChainage(ref startChainage, ref endChainage, qm, locationQuery);
                TrimByAlignmentPosition(ref boundary, alignmentFeature, startChainage, endChainage);
            }
            return boundary;
        }
        /// <summary>
        /// Runs the query, gathers feature ids from every returned item and loads those features
        /// from the project. It returns null when the query gives no set or no ids are found, and
        /// the alignment lookup then receives that null.
        /// </summary>
        private static QuadriFeatureSet GetFeaturesInLocation(QuadriModel qm, QuadriSelection locationQuery)
        {
            IObjectSet locationSets = qm.RunQuery(locationQuery);
            if(locationSets == null)
            {
                return null;
            }

            List<int> featureIds = new List<int>();
            for(int i = 0; i < locationSets.Count; i++)
            {
                // An item that is not an IObjectItem becomes null here, falls through every type
                // test in GetFeatureIds and adds no ids.
                IObjectItem objectItem = locationSets.GetItem(i) as IObjectItem;
                List<int> ids = GetFeatureIds(objectItem);
                if(ids.Count > 0)
                {
                    featureIds.AddRange(ids);
                }
            }
            if(featureIds.Count == 0)
            {
                return null;
            }

            // Ids are passed in the order they were found; repeats reached through different items
            // are not removed here.
            QuadriFeatureQuery query = new QuadriFeatureQuery(qm.ModelId);
            query.SetFeatureInstances(featureIds);
            return qm.Project.GetFeatures(query, false);
        }
        /// <summary>
        /// Replaces boundary with one piece of itself and returns true, or returns false and leaves
        /// boundary untouched. The road polyline is disposed on every path after it has been
        /// created.
        /// </summary>
        private static bool TrimByAlignmentPosition(ref Polygon2D boundary, QuadriFeatureItem alignmentFeature, double startChainage, double endChainage)
        {
            Polyline2D road = AlignmentHelper.CreatePolyline2D(alignmentFeature);
            if(road == null)
            {
                return false;
            }
            List<Polyline2D.PolylinePoint> points = AlignmentHelper.GetPolylinePoints(road, startChainage, endChainage, startChainage - endChainage);
            int pntsCount = points.Count;
            if(pntsCount == 0)
            {
                road.Dispose();
                return false;
            }
            Polyline2D.PolylinePoint startPnt = points[0];
            Polyline2D.PolylinePoint endPnt = points[pntsCount - 1];
            // The boundary and the sampled alignment points go to SplitPolygonBySegments; an empty
            // result leaves nothing to choose from.
            List<Polygon2D> polygons = SegmentationServiceWrapper.SplitPolygonBySegments(boundary, points);
            if(polygons.Count == 0)
            {
                road.Dispose();
                return false;
            }
            // A single piece is taken as the new boundary as it is.
            if(1 == polygons.Count)
            {
                boundary = polygons[0];
                road.Dispose();
                return true;
            }

            // With several pieces, the one that holds the middle sampled point is kept; for
            // example, 7 points give m = 3 and test points[3]. If no piece holds that point, the
            // boundary stays unchanged and false is returned.
            int m = pntsCount / 2;
            if(m < pntsCount)
            {
                Point2D midPoint = points[m].point;
                for(int i = 0; i < polygons.Count; i++)
                {
                    if(polygons[i].IsPointInside(midPoint))
                    {
                        boundary = polygons[i];
                        road.Dispose();
                        return true;
                    }
                }
            }
            road.Dispose();
            return false;
        }    
        /// <summary>
        /// Maps a query result item to feature ids by its runtime type. A feature set gives all its
        /// ids, a single feature gives its own id, a ref link gives the ids of all its features,
        /// and a net element set gives the ids from each ref link inside it. Any other type, or
        /// null, gives an empty list.
        /// </summary>
        private static List<int> GetFeatureIds(IObjectItem objectItem)
        {
            List<int> featureIds = new List<int> ();
            QuadriFeatureSet quadriFeatureSet = objectItem as QuadriFeatureSet;
            if(quadriFeatureSet != null)
            {
                return quadriFeatureSet.GetFeaturesIdList();
            }
            QuadriFeatureItem quadriFeatureItem = objectItem as QuadriFeatureItem;
            if (quadriFeatureItem != null)
            {
                featureIds.Add(quadriFeatureItem.FeatureId);
                return featureIds;
            }
            QuadriRefLink quadriRefLink = objectItem as QuadriRefLink;
            if (quadriRefLink != null)
            {
                return quadriRefLink.GetAllFeatures().GetFeaturesIdList();
            }
            QuadriNetElementSet quadriNetElementSet = objectItem as QuadriNetElementSet;
            if(quadriNetElementSet != null)
            {
                return GetFeatureIds(quadriNetElementSet);
            }
            return featureIds;
        }
        /// <summary>
        /// Collects ids from each ref link in the set in order, skipping items that are not ref
        /// links and links without features. A null or empty set gives an empty list.
        /// </summary>
        private static List<int> GetFeatureIds(QuadriNetElementSet netElements)
        {
            List<int> featureIds = new List<int>();
            if(netElements == null || netElements.Count == 0)
            {
                return featureIds;
            }
            for(int i = 0; i < netElements.Count; i++)
            {
                QuadriRefLink refLink = netElements.GetItem(i) as QuadriRefLink;
                if(refLink != null)
                {
                    QuadriFeatureSet features = refLink.GetAllFeatures();
                    if(features != null)
                    {
                        List<int> ids = features.GetFeaturesIdList();
                        if(ids.Count > 0)
                        {
                            featureIds.AddRange(ids);
                        }
                    }
                }
            }
            return featureIds;
        }
		
		/// <summary>
		/// Both steps run between BeginUpdate and EndUpdate on the destination model, and the
		/// finally block ends the update even when a step throws. Kilometric location attributes
		/// are created first from the source model's simple geometry temp file; then locational
		/// attributes are created from that temp file using the CRS options. Both steps are limited
		/// to the mapped feature ids.
		/// </summary>
		public static void CreateLocationalAttributesFromFile(QuadriModel sourceModel, QuadriModel destinationModel, MultiFeatureIdList mappedFeatureIdList, AssignCrsToolOptions crsOptions)
        {
            destinationModel.BeginUpdate();
            try
            {
               KilometricUtils.createLocationAttribute(ImportTaskHelper.SimpleGeometriesTempFileName(sourceModel), destinationModel, mappedFeatureIdList);
               ConvertHelper.CreateLocationalAttributesFromSimpleGeometryTempFile(true, crsOptions, destinationModel, sourceModel, mappedFeatureIdList);
            }
            finally
            {
                destinationModel.EndUpdate();
            }

        }
    }
}
