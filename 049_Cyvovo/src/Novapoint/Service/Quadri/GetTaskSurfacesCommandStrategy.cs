/*
 * Gathers feature information from a Quadri feature set for a task surfaces command, either all
 * features or those clipped by a location selection. Free-shape and reference-link clipping go to
 * GetClippedFeaturesFromTaskQueryCommandStrategy. Extracted features can be remapped to the ids,
 * type ids and versions of an earlier feature set. Disposal releases nothing of its own here.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Server;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class GetTaskSurfacesCommandStrategy : ServerCommandInvokerStrategy,IDisposable
    {
        protected ILog m_log;
        public GetTaskSurfacesCommandStrategy()
        {
            m_log = log4net.LogManager.GetLogger (typeof (GetTaskSurfacesCommandStrategy));
        }

        /// <summary>
        /// Extracts every feature first. Only when both the earlier set and the id list are given,
        /// each feature's ids are replaced by those of the item that the id list maps it back to in
        /// the earlier set; otherwise the ids stay as extracted.
        /// </summary>
        private static List<FeatureExtractor.FeatureInfo> GetFeatureInfos(QuadriFeatureSet featureSet, QuadriFeatureSet orgFeatureSet, QuadriFeatureIdList idList) {
            List<FeatureExtractor.FeatureInfo> featureInfos = new List<FeatureExtractor.FeatureInfo>();
            FeatureExtractor.GetAllFeatures(featureSet, true, false, false, ref featureInfos);
            if ((null != orgFeatureSet) && (null != idList)) {
                foreach (FeatureExtractor.FeatureInfo featureInfo in featureInfos) {
                    int objectID = idList.GetOldId(featureInfo.ObjectID);
                    QuadriFeatureItem feature = orgFeatureSet.GetItemFromID(objectID);
                    featureInfo.ObjectID = feature.FeatureId;
                    featureInfo.ObjectTypeID = feature.FeatureTypeId;
                    featureInfo.ObjectVersionID = feature.VersionID;
                }                
            }
            // Keeps featureSet reachable until extraction and remapping finish, so the collector
            // cannot reclaim it while its data is still being read.
            GC.KeepAlive(featureSet);
            return featureInfos;
        }

        private List<FeatureExtractor.FeatureInfo> ClipByPolygonFromLocationQuery(QuadriSelection selection, QuadriFeatureSet featureSet) {
            // Passes true and the default LocationShapeType to the general location query.
            return this.ClipByLocationQuery(selection, featureSet, true, default(LocationShapeType));
        }

        private static List<FeatureExtractor.FeatureInfo> ClipByFreeShape(QuadriLocationFreeShape freeShape, QuadriFeatureSet featureSet) {
            // An excluded shape yields null rather than an empty list, so callers must treat null
            // as no result.
            if (freeShape.Exclude) {
                return null;
            }
            Polygon2D polygon2D = new Polygon2D();
            // The free shape's line string points become the vertices of the clipping polygon.
            polygon2D.AddRange(freeShape.LineStringShape);
            return GetClippedFeaturesFromTaskQueryCommandStrategy.ClipByFreeShape(polygon2D, featureSet);
        }

        private static List<FeatureExtractor.FeatureInfo> ClipByRefLinkSection(QuadriLocationRefLinkSection refLinkSection, QuadriFeatureSet featureSet) {
            return GetClippedFeaturesFromTaskQueryCommandStrategy.ClipByRefLinkSection(refLinkSection, featureSet);
        }

        #region IDisposable Members
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing) {
        }

        public override sealed void Dispose() {
            // Call the protected Dispose(bool) helper and indicate 
            // that we want it to free managed resources.
            Dispose(true);
            // Supress Finalization.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
