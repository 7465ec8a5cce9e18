/*
 * Clips features of a model against a polygon taken from the first location shape of a selection
 * query, replacing clipped features with their results. A feature is clipped only when its type
 * passes the optional allow list and every spatial attribute is of a supported type, with surfaces
 * made only of plane patches. ClipAllFeaturesAtOnce sends all accepted features to
 * SpatialClipperWrapper in one call. ClipAllFeatures clips them one at a time, so results can be
 * tied to task definitions whose last execution is then updated. Both wrap their edits in
 * BeginBatchUpdate and BeginUpdate, and return the result features, or null when no clip call
 * succeeded.
 */
using log4net;
using System;
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using static Cyvovo.Novapoint.Core.SpatialClipperWrapper;

namespace Cyvovo.Novapoint.Tools.Common
{
    /// <summary>
    /// Contains methods and logic for clip all feature import/export
    /// </summary>
    public class ImExClipper
    {
        /// <summary>
        /// Can the clip all features in target model using given selection query.
        /// </summary>
        /// <param name="targetModel">The target model.</param>
        /// <param name="sourceFeatures">The source features.</param>
        /// <param name="selectionQuery">The selection query.</param>
        /// <returns>True if it is possible to clip with the given parameters</returns>
        public static bool CanClipFeatures(QuadriModel targetModel, QuadriFeatureSet sourceFeatures, QuadriSelection selectionQuery)
        {
            // Checks only for null arguments and a boundary polygon. selectionQuery itself may be
            // null, because GetSelectionBoundary returns null for it, and the features' geometry
            // is not inspected here.
            if (targetModel == null || sourceFeatures == null)
            {
                return false;
            }

            if (GetSelectionBoundary(selectionQuery) == null)
            {
                // shape is missing
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null or empty sets give false, so features without geometry are never clipped. Points,
        /// lines and multipoints pass as they are, and surfaces pass only when all their patches
        /// are planes. Solids go through CanClipSolid, and any other type rejects the whole
        /// feature. Example: a feature with a Linear2D line and a Surface3D holding one non-plane
        /// patch returns false.
        /// </summary>
        private static bool CanClipSpatials(QuadriSpatialAttributeSet spatials)
        {
            if (spatials == null || spatials.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < spatials.Count; i++)
            {
                QuadriBaseSpatialAttribute spatial = spatials.GetAttributeAt(i);
                QuadriSpatialType type = spatial.SpatialAttributeType.SpatialType;
                switch (type)
                {
                    case QuadriSpatialType.Coordinate2D:
                    case QuadriSpatialType.Coordinate3D:
                    case QuadriSpatialType.Linear2D:
                        break;
                    case QuadriSpatialType.Linear3D:
                        break;
                    case QuadriSpatialType.MultiPoint2D:
                        break;
                    case QuadriSpatialType.MultiPoint3D:
                        break;
                    case QuadriSpatialType.Surface2D:
                        QuadriSurface2DAttribute srf2D = spatial as QuadriSurface2DAttribute;
                        if (!CanClipSurfacePathcs(srf2D.Patches))
                        {
                            return false;
                        }
                        break;
                    case QuadriSpatialType.Surface3D:
                        QuadriSurface3DAttribute srf3D = spatial as QuadriSurface3DAttribute;
                        if (!CanClipSurfacePathcs(srf3D.Patches))
                        {
                            return false;
                        }
                        break;
                    case QuadriSpatialType.Solid:
                        QuadriSolidAttribute solid = spatial as QuadriSolidAttribute;
                        if (!CanClipSolid(solid.Solid))
                        {
                            return false;
                        }
                        break;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Null gives false. Only surface-type solids have their shells inspected, covering every
        /// shell of every part; solids of any other type pass unchecked. Example: two parts with
        /// one shell each give two surface sets, both of which must consist only of plane patches.
        /// </summary>
        private static bool CanClipSolid(QuadriSolid solid)
        {
            if (solid == null)
            {
                return false;
            }

            if (solid.GetSolidType() == QuadriSolidType.Surface)
            {
                int solidPartCount = solid.GetSolidPartCount();
                for (int solidPartIndex = 0; solidPartIndex < solidPartCount; solidPartIndex++)
                {
                    int shellCount = solid.GetShellCount(solidPartIndex);
                    for (int shellIndex = 0; shellIndex < shellCount; shellIndex++)
                    {
                        QuadriSurfaceSet srfSet = solid.GetSurfaceAt(solidPartIndex, shellIndex);
                        if (!CanClipSurfacePathcs(srfSet.SurfacePatches))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Null gives false and an empty patch set gives true; a single patch of any type other
        /// than PLANE gives false.
        /// </summary>
        private static bool CanClipSurfacePathcs(QuadriSurfacePatchSet patches)
        {
            if (patches == null)
            {
                return false;
            }

            for (int i = 0; i < patches.Count; i++)
            {
                QuadriSurfacePatch patch = patches.GetSurfacePatchAt(i);
                if (patch.GetSurfacePatchType() != QuadriSurfacePatchType.PLANE)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clips all features.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="selectionQuery">The selection query.</param>
        /// <param name="allowToClipFeatureTypeIds">If not null, only feature types with id listed in list will be clipped.</param>
        /// <returns>
        /// The QuadriFeatureSet for all resulting features
        /// </returns>
        public static QuadriFeatureSet ClipAllFeaturesAtOnce(QuadriModel model, QuadriSelection selectionQuery, List<int> allowToClipFeatureTypeIds)
        {
            // Loads every feature at every location of the model. This full set is filtered for
            // clipping and later walked again to map or copy each feature.
            QuadriFeatureQuery features = new QuadriFeatureQuery(model.ModelId);

            features.SelectAll = true;
            features.SelectAllLocations = true;

            QuadriFeatureSet sourceFeatures = model.Project.GetFeatures(features, true);

            // Filled before clipping: it holds the ids that pass the type filter and the geometry
            // checks, and it becomes the input of the single clip call.
            List<int> featuresIdsWithNoResult = new List<int>();
            List<int> resultIds = new List<int>();

            // Null when the selection has no shape; CanClipFeatures and HasQueryLocationShape
            // report that case up front.
            Polygon2D boundaryPoly = GetSelectionBoundary(selectionQuery);
            bool clipHasBeenDone = false;

            // Loop through all features to be clipped, and see if its possible to clip them
            for (int i = 0; i < sourceFeatures.Count; i++)
            {
                QuadriFeatureItem featureItem = sourceFeatures.GetItem(i);
                bool allowToClipFeatureType = true;
                if (allowToClipFeatureTypeIds != null)
                {
                    allowToClipFeatureType = allowToClipFeatureTypeIds.Contains(featureItem.FeatureTypeId);
                }
                if (allowToClipFeatureType && CanClipSpatials(featureItem.SpatialAttributes))
                {
                    featuresIdsWithNoResult.Add(featureItem.FeatureId);
                }
            }

            // When no feature qualifies, no update is opened, clipHasBeenDone stays false and null
            // is returned.
            if (featuresIdsWithNoResult.Count > 0)
            {
                // The batch update is opened first and closed last, and the inner update is closed
                // before it at the end of this block.
                model.BeginBatchUpdate();
                model.BeginUpdate();

                QuadriFeatureSet clippedFeatures = model.Project.GetEmptyFeatureSet();

                QuadriFeatureQuery modifyFeatures = new QuadriFeatureQuery(model.ModelId);
                modifyFeatures.SetFeatureInstances(featuresIdsWithNoResult);
                modifyFeatures.SelectAll = false;
                modifyFeatures.SelectAllLocations = true;

                // Reloads only the qualifying features, which form the set handed to the clipper.
                QuadriFeatureSet modifyFeatureSet = model.Project.GetFeatures(modifyFeatures, true);

                QuadriFeatureIdList resultMap = new QuadriFeatureIdList();
                // resultMap lets GetNewId look up the new id of each source feature for which the
                // clipper produced a result.
                bool clipSuccess = SpatialClipperWrapper.ClipFeatureSet(modifyFeatureSet, boundaryPoly, clippedFeatures, resultMap);

                if (clipSuccess)
                {
                    clipHasBeenDone = true;
                }

                // Walks all source features, not only the qualifying ones. A non-zero new id means
                // the clip produced a result, so that id is kept and the source is deleted. Any
                // other feature is copied into clippedFeatures, and the copy's id is kept if the
                // copy succeeds. Example: with sources 10 and 11 and only 10 mapped to 25, the
                // result ids are 25 and the id of 11's copy, and feature 10 is deleted.
                for (int i = 0; i < sourceFeatures.Count; i++)
                {
                    QuadriFeatureItem sourceFeatureItem = sourceFeatures.GetItemFromIndex(i);
                    int resultId = resultMap.GetNewId(sourceFeatureItem.FeatureId);
                    if (resultId != 0)
                    {
                        resultIds.Add(resultId); // We know there will be a result here, so add result id
                        sourceFeatureItem.Delete(); // And delete source
                    }
                    else
                    {
                        QuadriFeatureItem resultFeatureItem = clippedFeatures.CreateFeatureCopy(sourceFeatureItem);
                        if (resultFeatureItem != null) // Copy source to clipped no new shape
                        {
                            resultIds.Add(resultFeatureItem.FeatureId); //No clip result for feature, use source, copy it to result featureset, add result id
                        }
                    }
                }

                model.EndUpdate();
                model.EndBatchUpdate();
            }

            // The result set is queried only after a successful clip call; otherwise null is
            // returned.
            if (clipHasBeenDone)
            {
                QuadriFeatureQuery resultQuery = new QuadriFeatureQuery(model.ModelId);
                resultQuery.SetFeatureInstances(resultIds);
                resultQuery.SelectAll = false;
                resultQuery.SelectAllLocations = true;

                QuadriFeatureSet resultSet = model.Project.GetFeatures(resultQuery, true);

                return resultSet;
            }

            return null;
        }

        /// <summary>
        /// Clips all features.
        /// </summary>
        /// <param name="targetModel">The target model.</param>
        /// <param name="selectionQuery">The selection query.</param>
        /// <returns>The QuadriFeatureSet for all resulting features</returns>
        public static QuadriFeatureSet ClipAllFeatures(QuadriModel targetModel, QuadriSelection selectionQuery)
        {
            // A null allow list means every feature type may be clipped.
            return ClipAllFeatures(targetModel, selectionQuery, null);
        }

        /// <summary>
        /// Clips all features.
        /// </summary>
        /// <param name="targetModel">The target model.</param>
        /// <param name="selectionQuery">The selection query.</param>
        /// <param name="allowToClipFeatureTypeIds">If not null, only feature types with id listed in list will be clipped.</param>
        /// <returns>
        /// The QuadriFeatureSet for all resulting features
        /// </returns>
        public static QuadriFeatureSet ClipAllFeatures(QuadriModel targetModel, QuadriSelection selectionQuery, List<int> allowToClipFeatureTypeIds)
        {
            // Collects each id that is deleted at the end: inputs replaced by clip results, and
            // clippable inputs that the clip did not keep.
            List<int> featuresIdsWithNoResult = new List<int>();
            QuadriFeatureQuery features = new QuadriFeatureQuery(targetModel.ModelId);

            features.SelectAll = true;
            features.SelectAllLocations = true;

            QuadriFeatureSet sourceFeatures = targetModel.Project.GetFeatures(features, true);

            List<int> resultIds = new List<int>();

            Polygon2D boundaryPoly = GetSelectionBoundary(selectionQuery);

            // One batch update spans the whole run. Each feature gets its own BeginUpdate and
            // EndUpdate, and one more pair covers the task and deletion step at the end.
            targetModel.BeginBatchUpdate();

            // Groups result feature items by the task definition of their source feature, so each
            // task's last execution result query can be rewritten afterwards.
            Dictionary<QuadriTaskDefinition, List<QuadriFeatureItem>> sourceFeaturesItemForListing = new Dictionary<QuadriTaskDefinition, List<QuadriFeatureItem>>();

            bool clipHasBeenDone = false;
            // The final result query is built with this model's id, although it is read through
            // targetModel.Project.
            QuadriModel sourceModel = sourceFeatures.Model;

            // Use features individually, to make connection between input and result features.
            for (int i = 0; i < sourceFeatures.Count; i++)
            {
                // A fresh output set and fresh result lists for each feature keep idsResults and
                // inputIdsAfterClip describing only the current feature.
                QuadriFeatureSet oneInputResult = targetModel.Project.GetEmptyFeatureSet();

                targetModel.BeginUpdate();

                bool clipDone = false;
                List<Tuple<int, FeatureClipAction>> idsResults = new List<Tuple<int, FeatureClipAction>>();
                Dictionary<int, FeatureClipAction> inputIdsAfterClip = new Dictionary<int, FeatureClipAction>();

                QuadriFeatureItem featureItem = sourceFeatures.GetItem(i);

                bool allowToClipFeatureType = true;
                if (allowToClipFeatureTypeIds != null)
                {
                    allowToClipFeatureType = allowToClipFeatureTypeIds.Contains(featureItem.FeatureTypeId);
                }

                bool featureAllowedToClip = CanClipSpatials(featureItem.SpatialAttributes);

                if (allowToClipFeatureType && featureAllowedToClip)
                {
                    // A set holding just this feature isolates the clip, so every result id traces
                    // back to one input.
                    QuadriFeatureSet oneFeatureProjectSet = sourceModel.Project.GetEmptyFeatureSet();
                    oneFeatureProjectSet.AddItem(featureItem);
                    QuadriFeatureIdList resultMap = new QuadriFeatureIdList();

                    // idsResults receives the result ids with the action taken, and
                    // inputIdsAfterClip maps input ids to the action applied to them.
                    bool clipSuccess = SpatialClipperWrapper.ClipFeatureSet(oneFeatureProjectSet, boundaryPoly, oneInputResult, resultMap, idsResults, inputIdsAfterClip);
                    if (clipSuccess)
                    {
                        clipHasBeenDone = true;

                        // A non-empty result list means the input is replaced, so its id is queued
                        // for deletion.
                        clipDone = idsResults.Count > 0;
                        if (clipDone)
                        {
                            featuresIdsWithNoResult.Add(featureItem.FeatureId);
                        }
                    }
                }
                // Reached by clippable features the clip did not replace, including those whose
                // type the allow list rejected. If the clipper recorded an action other than
                // NoClip for the input, the feature is kept as its own result with
                // UpdateAndCreateNew; otherwise it is queued for deletion. Example: a clippable
                // feature of a filtered-out type is never clipped, so inputIdsAfterClip is empty
                // and the feature is deleted. Features that fail the geometry check skip this step
                // and stay without a result id.
                if (!clipDone && featureAllowedToClip)
                {
                    if (inputIdsAfterClip.ContainsKey(featureItem.FeatureId) && inputIdsAfterClip[featureItem.FeatureId] != FeatureClipAction.NoClip)
                    {
                        resultIds.Add(featureItem.FeatureId);

                        idsResults.Add(new Tuple<int, FeatureClipAction>(featureItem.FeatureId, FeatureClipAction.UpdateAndCreateNew));
                    }
                    else
                    {
                        featuresIdsWithNoResult.Add(featureItem.FeatureId);
                    }
                }

                // The task definition is looked up by the source feature's id. When one exists,
                // each result item is collected under it, and its id is also added to resultIds.
                QuadriTaskDefinition taskDefinition = targetModel.TaskTree.GetTaskDefinition(featureItem.FeatureId);
                if (taskDefinition != null)
                {
                    if (!sourceFeaturesItemForListing.ContainsKey(taskDefinition))
                    {
                        sourceFeaturesItemForListing.Add(taskDefinition, new List<QuadriFeatureItem>());
                    }
                    List<QuadriFeatureItem> resultFeatures = sourceFeaturesItemForListing[taskDefinition];
                    foreach (Tuple<int, FeatureClipAction> inputResult in idsResults)
                    {
                        QuadriFeatureItem resultItem = targetModel.Project.GetFeatureItemFromId(inputResult.Item1);
                        resultFeatures.Add(resultItem);
                        sourceFeaturesItemForListing[taskDefinition].Add(resultItem);
                        resultIds.Add(inputResult.Item1);
                    }
                }
                else
                {
                    // Not in taskTree, Add to resultIds
                    foreach (Tuple<int, FeatureClipAction> inputResult in idsResults)
                    {
                        resultIds.Add(inputResult.Item1);
                    }
                }

                targetModel.EndUpdate();
            }

            // A last update covers the task rewrites and the deletions.
            targetModel.BeginUpdate();

            foreach (KeyValuePair<QuadriTaskDefinition, List<QuadriFeatureItem>> taskAndFeatures in sourceFeaturesItemForListing)
            {
                QuadriTaskDefinition taskDef = taskAndFeatures.Key;
                // Only tasks whose last result query already lists instances get a new query over
                // the collected items, stamped with the current time.
                List<int> ids = taskDef.LastExecution.ResultQuery.GetFeatureInstances();
                if (ids != null && ids.Count > 0)
                {
                    QuadriFeatureQuery resultQuery = QuadriFeatureQuery.CreateInstanceQuery(taskAndFeatures.Value);
                    resultQuery.SelectAll = false;
                    taskDef.LastExecution.ResultQuery = resultQuery;
                    taskDef.LastExecution.Time = DateTime.Now;
                }
            }

            // Deletion waits until every feature has been clipped and all task lists have been
            // written.
            foreach (int sourceId in featuresIdsWithNoResult)
            {
                // Delete Features without results in destination model.
                targetModel.Project.DeleteFeatureById(sourceId);
            }

            targetModel.EndUpdate();
            targetModel.EndBatchUpdate();

            // Null is returned when no per-feature clip call succeeded.
            if (clipHasBeenDone)
            {
                QuadriFeatureQuery resultQuery = new QuadriFeatureQuery(sourceModel.ModelId);
                resultQuery.SetFeatureInstances(resultIds);
                resultQuery.SelectAll = false;
                resultQuery.SelectAllLocations = true;

                QuadriFeatureSet resultSet = targetModel.Project.GetFeatures(resultQuery, true);

                return resultSet;
            }

            return null;
        }

        /// <summary>
        /// Determines whether selectionQuery has querylocation shape.
        /// </summary>
        /// <param name="selectionQuery">The selection query.</param>
        /// <returns>
        ///   <c>true</c> if [has query location shape] [the specified selection query]; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasQueryLocationShape(QuadriSelection selectionQuery)
        {
            // Uses the same boundary test as CanClipFeatures, without the model and feature
            // checks.
            return GetSelectionBoundary(selectionQuery) != null;
        }

        /// <summary>
        /// Returns the first location shape whose Shape is set and ignores any later ones; a null
        /// query, or no such shape, gives null.
        /// </summary>
        private static Polygon2D GetSelectionBoundary(QuadriSelection selectionQuery)
        {
            if (selectionQuery == null)
            {
                return null;
            }
            foreach (QuadriLocationShapeBase shape in selectionQuery.FeatureQuery.LocationShapes)
            {
                if (shape.Shape != null)
                {
                    return shape.Shape;
                }
            }
            return null;
        }

        /// <summary>
        /// Determines whether [is feature type possible to clip] [the specified feature type item].
        /// </summary>
        /// <param name="featureType">Type of the feature.</param>
        /// <returns>True if the featureType is a type that can be clipped.</returns>
        public static bool IsFeatureTypePossibleToClip(QuadriFeatureTypeItem featureType)
        {
            // Returns true as soon as one spatial attribute type is supported, which is looser
            // than the per-feature check. A type whose only spatial attribute is Surface3D passes
            // here, yet a feature of that type with a non-plane patch is rejected when clipping.
            if (featureType == null)
            {
                return false;
            }

            for (int i = 0; i < featureType.SpatialAttributeTypes.Count; i++)
            {
                QuadriSpatialAttributeType spatialAttributeType = featureType.SpatialAttributeTypes[i];
                if (IsSpatialTypePossibleToClip(spatialAttributeType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts the nine spatial types that CanClipSpatials handles; null or any other type
        /// gives false.
        /// </summary>
        private static bool IsSpatialTypePossibleToClip(QuadriSpatialAttributeType spatialAttributeType)
        {
            if (spatialAttributeType == null)
            {
                return false;
            }

            QuadriSpatialType spatialtype = spatialAttributeType.SpatialType;
            switch (spatialtype)
            {
                case QuadriSpatialType.Coordinate2D:
                case QuadriSpatialType.Coordinate3D:
                case QuadriSpatialType.Linear2D:
                case QuadriSpatialType.Linear3D:
                case QuadriSpatialType.MultiPoint2D:
                case QuadriSpatialType.MultiPoint3D:
                case QuadriSpatialType.Surface2D:
                case QuadriSpatialType.Surface3D:
                case QuadriSpatialType.Solid:
                    return true;
                default:
                    break;
            }

            return false;
        }
    }
}
