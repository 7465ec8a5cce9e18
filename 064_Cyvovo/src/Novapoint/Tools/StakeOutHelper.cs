/*
 * Clips the selected features along every ref link returned by the net element query of the
 * selected location, and writes the pieces into a result feature set. The found net elements are
 * first converted into an empty net element set of the result's project, with their original IDs
 * recorded. Locational attributes of the result are fixed against them after all clipping. The
 * model is held in an update from before clipping until the end, and it is released in a finally
 * block even if a step throws.
 */
#region imports

using System;
using System.IO;
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;

#endregion

namespace Cyvovo.Novapoint.Tools
{
    public class StakeOutHelper
    {
        /// <summary>
        /// Returns false when no location or model is set, or when the query finds no net elements.
        /// Otherwise it returns true.
        /// </summary>
        public static bool GetAllFeatureInNetwork(QuadriFeatureSet fsResult, ConvertModelToolOptions convertModelOptions)
        {
            QuadriModel model = convertModelOptions.Model;
            QuadriSelection selectedLoc = convertModelOptions.SelectedLocation;
            QuadriFeatureSet selectedFeatures = convertModelOptions.SelectedQuadriFeatures;
            
            if (selectedLoc == null || model == null)
                return false;

            QuadriNetElementQuery netElQuery = selectedLoc.NetElementQuery;

            QuadriNetElementSet netSet = model.Project.GetNetElements(netElQuery, true);

            if (netSet.Count == 0)
                return false;

            QuadriProjectBase project = fsResult.Project;
            QuadriNetElementIdList originalIDs = new QuadriNetElementIdList();
            QuadriNetElementSet netelSet = project.GetEmptyNetElementSet();

            FeatureConverterWrapper.convertNetElementSet(netSet, netelSet, originalIDs, false);

            QuadriFeatureIdList idList = new QuadriFeatureIdList();
            QuadriModel activeModel = ApplicationBase.DataManager.CurrentModelSet.ActiveModel as QuadriModel;


            // Fallback section spanning positions 0 to 1 for ref links that have no section in the
            // query. One instance is reused, and its NetElementId is overwritten for each such
            // link.
            QuadriLocationRefLinkSection extremRef = new QuadriLocationRefLinkSection();
            extremRef.NetElementId = 0;
            extremRef.StartPosition = 0;
            extremRef.EndPosition = 1;
            model.BeginUpdate();

            try
            {
                List<QuadriLocationRefLinkSection> secs = QuadriQueryHelper.ExtractRefLinkSection(netElQuery);
                Dictionary<int, QuadriLocationRefLinkSection> sections = new Dictionary<int, QuadriLocationRefLinkSection>(secs.Count);

                // Only the first section per net element ID is kept; later duplicates are ignored.
                foreach (QuadriLocationRefLinkSection sec in secs)
                {
                    if (!sections.ContainsKey(sec.NetElementId))
                    {
                        sections.Add(sec.NetElementId, sec);
                    }
                }
                
                QuadriFeatureSet clipFeatures = selectedFeatures;

                for (int i = 0; i < netSet.Count; i++)
                {
                    // Net elements that are not ref links are skipped.
                    QuadriRefLink refLink = netSet.GetItem(i) as QuadriRefLink;

                    if (refLink != null)
                    {
                        QuadriAlignment alignment = QuadriAlignment.Create(refLink);
                        QuadriLocationRefLinkSection sec = null;

                        if (!sections.TryGetValue(refLink.NetElementId, out sec))
                        {
                            sec = extremRef;
                            sec.NetElementId = refLink.NetElementId;
                        }

                        SpatialClipperWrapper.ClipFeatureSet(clipFeatures, alignment, sec, fsResult, idList);
                    }
                }
                
                FeatureConverterWrapper.fixLocationalAttribute(fsResult, netelSet, originalIDs);
            }
            finally
            {
                model.EndUpdate();
            }
            
            return true;
        }
    }
}
