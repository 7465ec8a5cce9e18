/*
 * Clips a feature set against location regions and returns descriptions of the clipped pieces,
 * each carrying the identity of the feature it came from. ClipFeatureSet walks a LocationQuery:
 * each non-empty free shape becomes a Polygon2D for ClipByFreeShape, and each ref link section
 * becomes a QuadriLocationRefLinkSection for ClipByRefLinkSection. Both clip into an empty feature
 * set of a temporary model, with a QuadriFeatureIdList recording the source of each output.
 * GetFeatureInfos then uses that list to swap the output ids back to the original feature, type
 * and version ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using log4net;

using Cyvovo.Core;
using Cyvovo.Core.IO.IniFileManager;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.Quadri.XmlExport;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Exceptions;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Services.Query;

using QuadriFeatureColumn = Cyvovo.Novapoint.Core.QuadriFeatureColumn;
using QuadriFeatureItem = Cyvovo.Novapoint.Core.QuadriFeatureItem;
using QuadriFeatureSet = Cyvovo.Novapoint.Core.QuadriFeatureSet;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;
using SMOL = Cyvovo.Novapoint.Service.SMOL;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetClippedFeaturesFromTaskQueryCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Shared by every instance and by the static clip methods, which log through it.
        /// </summary>
        protected static ILog m_log = LogManager.GetLogger(typeof(GetClippedFeaturesFromTaskQueryCommandStrategy));

        public GetClippedFeaturesFromTaskQueryCommandStrategy()
        {
        }

        public static List<FeatureExtractor.FeatureInfo> ClipByFreeShape(Polygon2D polygon, QuadriFeatureSet featureSet)
        {
            // Create temp model
            using (var tempModel = QuadriModel.CreateTemporary(new Guid().ToString(), featureSet.Model.Project))
            {
                // The clip output lives in this temporary model, and the batch update brackets
                // only the clip; it is closed before the results are read.
                tempModel.BeginBatchUpdate();

                m_log.DebugFormat("ClipByFreeShape");
                QuadriFeatureIdList idList = new QuadriFeatureIdList();

                // Clipper
                var outFeatureSet = tempModel.Project.GetEmptyFeatureSet();
                // Writes the clipped features into outFeatureSet and fills idList, so each output
                // id can be traced back to its source item in featureSet.
                Cyvovo.Novapoint.Core.Math.SpatialClipperWrapper.ClipFeatureSet(featureSet, polygon, outFeatureSet, idList);

                tempModel.EndBatchUpdate();

                // Get features
                var retVal = GetFeatureInfos(outFeatureSet, featureSet, idList);
                // The infos are built inside the using block because the temporary model holding
                // outFeatureSet is disposed when the block exits.
                return retVal;
            }
        }

        public static List<FeatureExtractor.FeatureInfo> ClipByRefLinkSection(QuadriLocationRefLinkSection refLinkSection, QuadriFeatureSet featureSet)
        {
            QuadriModel model = featureSet.Model;

            // Get refLinks and alignment using section
            var idList = new List<int>();
            idList.Add(refLinkSection.NetElementId);
            var netElements = model.Project.GetNetElementSetFromIds(model, idList);

            // An id that resolves to nothing, or to a net element that is not a QuadriRefLink,
            // yields null rather than an empty list; ClipFeatureSet skips null results.
            if ((null == netElements) || (0 == netElements.Count))
            {
                return null;
            }

            QuadriRefLink refLink = netElements.GetItem(0) as QuadriRefLink;

            if (null == refLink)
                return null;

            // Follows the same temporary-model pattern as ClipByFreeShape, but the clip region is
            // this ref link between the section's start and end positions.
            using (var tempModel = QuadriModel.CreateTemporary(new Guid().ToString(), model.Project))
            {
                tempModel.BeginBatchUpdate();

                m_log.DebugFormat("ClipByRefLinkSection {0} {1}-{2}", refLinkSection.NetElementId, refLinkSection.StartPosition, refLinkSection.EndPosition);
                QuadriFeatureIdList idList2 = new QuadriFeatureIdList();
                var alignment = QuadriAlignment.Create(refLink);

                // Clipper
                var outFeatureSet = tempModel.Project.GetEmptyFeatureSet();
                Cyvovo.Novapoint.Core.Math.SpatialClipperWrapper.ClipFeatureSet(featureSet, alignment, refLinkSection, outFeatureSet, idList2);

                tempModel.EndBatchUpdate();

                // Get features
                var retVal = GetFeatureInfos(outFeatureSet, featureSet, idList2);
                return retVal;
            }
        }

        /// <summary>
        /// Returns free-shape results first, then ref link results, each in query order. Pieces are
        /// appended without merging, so a feature inside two regions appears once per region.
        /// </summary>
        private List<FeatureExtractor.FeatureInfo> ClipFeatureSet(LocationQuery clippingRegions, QuadriFeatureSet featureSet)
        {
            var retVal = new List<FeatureExtractor.FeatureInfo>();

            // Handle free shapes
            foreach (var clippingArea in clippingRegions.FreeShapes)
            {
                if ((null == clippingArea.Polygon) || (0 == clippingArea.Polygon.Count))
                {
                    continue;
                }

                Polygon2D polygon = new Polygon2D();

                foreach (var point in clippingArea.Polygon)
                {
                    // Only X and Y are copied, so the clip works in the plane.
                    Point2D nvpPoint = new Point2D(point.X, point.Y);

                    polygon.Add(nvpPoint);
                }

                retVal.AddRange(ClipByFreeShape(polygon, featureSet));
            }

            // Handle refLinks
            foreach (var clippingArea in clippingRegions.ReflinkSections)
            {
                QuadriLocationRefLinkSection refLinkSection = new QuadriLocationRefLinkSection();
                refLinkSection.StartPosition = clippingArea.FromPosition;
                refLinkSection.EndPosition = clippingArea.ToPosition;
                refLinkSection.NetElementId = clippingArea.ReflinkId;

                var clippedFeatures = ClipByRefLinkSection(refLinkSection, featureSet);
                if (null != clippedFeatures)
                    retVal.AddRange(clippedFeatures);
            }

            return retVal;
        }

        // Returns a featureInfo list using created featureSet pushed into featureSet
        private static List<FeatureExtractor.FeatureInfo> GetFeatureInfos(QuadriFeatureSet featureSet, QuadriFeatureSet orgFeatureSet, QuadriFeatureIdList idList)
        {
            // Stays null until GetAllFeatures fills it through the ref parameter.
            List<FeatureExtractor.FeatureInfo> retVal = null;
            FeatureExtractor.GetAllFeatures(featureSet, true, false, false, ref retVal);

            // Change id to original id
            if ((null != orgFeatureSet) && (null != idList))
            {
                // Each clipped piece carries a new id from the temporary set. GetOldId maps it to
                // the source item id, and that item's feature, type and version ids replace the
                // info's ids, so callers see the original feature.
                foreach (var featureInfo in retVal)
                {
                    var newId = idList.GetOldId(featureInfo.ObjectID);
                    var clippedFeature = orgFeatureSet.GetItemFromID(newId);
                    featureInfo.ObjectID = clippedFeature.FeatureId;
                    featureInfo.ObjectTypeID = clippedFeature.FeatureTypeId;
                    featureInfo.ObjectVersionID = clippedFeature.VersionID;
                }
            }

            // Keeps the clipped feature set reachable up to this point, so it cannot be collected
            // while its infos are still being read.
            GC.KeepAlive(featureSet);

            return retVal;
        }
    }
}
