/*
 * Clips the selected features of a model against the features returned by the chosen segmentation
 * query, and writes the clipped pieces into a result feature set. The net elements connected to
 * the segmentation features are first converted into an empty net element set of the result's
 * project, and their original IDs are recorded. Each segmentation feature is then split into ref
 * link sections. For each section, the selected features located on it are clipped along an
 * alignment of that ref link. Locational attributes of the result are fixed afterwards against the
 * converted set and recorded IDs, so conversion must come before clipping and the fix must come
 * after it.
 */
#region imports

using System;
using System.IO;
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

#endregion

namespace Cyvovo.Novapoint.Tools
{
    public static class SegmentationHelper
    {
        /// <summary>
        /// Returns false when no segmentation query or model is set, or when the query yields no
        /// feature set or an empty one. Otherwise it returns true, even if nothing was clipped.
        /// </summary>
        public static bool GetAllFeatureInNetwork(QuadriFeatureSet fsResult, ConvertModelToolOptions convertModelOptions)
        {
            QuadriModel model = convertModelOptions.Model;
            QuadriFeatureSet selectedFeatures = convertModelOptions.SelectedQuadriFeatures;

            if (convertModelOptions.SelectedSegmentation == null || model == null)
                return false;

            //execut segmentation
            QuadriFeatureSet segmentationFeatures = model.RunQueryInMemory(convertModelOptions.SelectedSegmentation) as QuadriFeatureSet;

            //make some check
            if (segmentationFeatures == null || segmentationFeatures.Count == 0)
                return false;

            //net element convertion
            QuadriProjectBase project = fsResult.Project;
            // Filled by the conversion below with the source net element IDs, then read back by
            // fixLocationalAttribute at the end.
            QuadriNetElementIdList originalIDs = new QuadriNetElementIdList();

            QuadriNetElementSet allSegmentationRefLinks = segmentationFeatures.GetAllConnectedNetElements();
            QuadriNetElementSet fakeNetSet = project.GetEmptyNetElementSet();

            FeatureConverterWrapper.convertNetElementSet(allSegmentationRefLinks, fakeNetSet, originalIDs, false);

            // Collects IDs across every clip call in the loop, so it is shared by all sections and
            // all segmentation features.
            QuadriFeatureIdList idList = new QuadriFeatureIdList();

            //clippin process
            ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.NoUpdate, delegate(IProgressItem item)
                {
                    // Caches one alignment per net element ID. A null result from Create is cached
                    // too, so a ref link whose alignment cannot be built is tried only once and
                    // its later sections are skipped.
                    Dictionary<int, QuadriAlignment> aligns = new Dictionary<int, QuadriAlignment>();

                    item.StartProcess(segmentationFeatures.Count);
                    item.SetMessage(Resources.SegmetingFeature);

                    // Walks the segmentation features from last to first. Each pass calls
                    // PerformStep once, which matches the count given to StartProcess.
                    for (int i = segmentationFeatures.Count - 1; i >= 0; --i)
                    {
                        QuadriFeatureItem segFeature = segmentationFeatures.GetItemFromIndex(i);
                        
                        List<QuadriLocationRefLinkSection> refSections = QuadriLocationRefLinkSection.CreateMultipleFromFeature(segFeature);

                        // Set when at least one section of this feature led to a clip. The
                        // segmentation feature is then copied into the result once, however many
                        // of its sections were clipped.
                        bool featureCloned = false;

                        foreach (QuadriLocationRefLinkSection sec in refSections)
                        {
                            QuadriRefLink refLink = allSegmentationRefLinks.GetItemFromID(sec.NetElementId) as QuadriRefLink;

                            if (refLink == null)//should never happen
                                continue;

                            QuadriFeatureSet fsToClip = FindFeatureToClip(segFeature, sec, selectedFeatures);

                            if (fsToClip != null && fsToClip.Count > 0)
                            {

                                QuadriAlignment align = null;
                                if (!aligns.TryGetValue(refLink.NetElementId, out align))
                                {
                                    align = QuadriAlignment.Create(refLink);
                                    aligns.Add(refLink.NetElementId, align);
                                }

                                if (align != null)
                                {
                                    SpatialClipperWrapper.ClipFeatureSet(fsToClip, align, sec, fsResult, idList);
                                    featureCloned = true;
                                }

                            }
                            
                            // Keeps the set reachable until after the clip of this section.
                            GC.KeepAlive(fsToClip);
                        }
                        
                        if (featureCloned)
                        {
                            fsResult.CreateFeatureCopy(segFeature);
                        }

                        item.PerformStep();
                    }

                    return true;
                });

            if (fsResult.Count > 0) //only fix location required if correct input
            {
                FeatureConverterWrapper.fixLocationalAttribute(fsResult, fakeNetSet, originalIDs);
            }

            return true;
        }

        /// <summary>
        /// Returns null when the project query finds no feature on the section, and otherwise a set
        /// that may still be empty; the caller treats both cases the same. The query selects all
        /// features but only the locations matching the given section.
        /// </summary>
        private static QuadriFeatureSet FindFeatureToClip(QuadriFeatureItem segFeature, QuadriLocationRefLinkSection sec, QuadriFeatureSet selectedFeatures)
        {
            QuadriModel model = segFeature.Model as QuadriModel;
            QuadriFeatureQuery query = new QuadriFeatureQuery(model.ModelId);
            query.SelectAll = true;
            query.SelectAllLocations = false;
            QuadriLocationShapeCollection col = query.LocationShapes;

            col.Add(sec);

            //find all features that are inside the area of the current segmentation features
            QuadriFeatureSet fsInCurrentSegmentation = model.Project.GetFeatures(query, true);

            if (fsInCurrentSegmentation.Count == 0)
                return null;

            //find all features that are in the selection and that have a location impacted by the current segmentation features
            QuadriFeatureSet fsToClip = model.Project.GetEmptyFeatureSet();
            for (int i = 0; i < fsInCurrentSegmentation.Count; ++i)
            {
                QuadriFeatureItem f = fsInCurrentSegmentation.GetItemFromIndex(i);
                // A candidate must be in the user selection, must not be the segmentation feature
                // itself, and must pass the property set check for this section.
                if (selectedFeatures.ContainsItem(f)
                    && !f.Equals(segFeature)
                    && DoesBelongFeatureToClip(f, sec))
                {
                    fsToClip.AddItem(f);
                }
            }

            return fsToClip;
        }

        private static bool DoesBelongFeatureToClip(QuadriFeatureItem f, QuadriLocationRefLinkSection sec)
        {
            return PropertySetFeatureWrapper.IsPset(f, sec);
        }
    }
}
