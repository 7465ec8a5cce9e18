/*
 * Converts between an alignment's chainage range and the ref-link sections held in a selection's
 * net-element query. SetupLocationQuery writes sections for a chainage range.
 * GetSelectAlignmentLocation and the public GetStartEndChainage read sections back into an
 * alignment and chainages. TrimRefLinkSection narrows section positions to the segments under a
 * chainage span of the alignment. Section positions are multiplied by the net element's length to
 * give chainage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
  public class RefLinkSectionHelper
  {
    private bool IsInside(QuadriLocationRefLinkSection refLinkSection, double start, double end)
    {
      if (refLinkSection == null)
        return false;

      const double tol = 0.00001;

      var startTol = start - tol; 
      var endTol = end + tol;
      if ((startTol < refLinkSection.StartPosition) && (refLinkSection.StartPosition < endTol))
        return true;
      if ((startTol <= refLinkSection.EndPosition) && (refLinkSection.EndPosition < endTol))
        return true;

      return false;
    }

    /// <summary>
    /// Returns early, leaving the query untouched, when there is no model, no alignment feature for
    /// the task ID, or no sections built from that feature. Otherwise it replaces the query with a
    /// net-element query restricted to locations.
    /// </summary>
    public static bool SetupLocationQuery(QuadriSelection locationSelectionQuery, QuadriModel model, int alignmentTaskId, double startChainage, double endChainage, bool selectAllFeatures)
    {
      var ret = false;
      if (model == null)
        return ret;

        var taskAlignment = AlignmentHelper.GetDesignCurveOrRoadCenterLineFeature(model, alignmentTaskId);
        if (taskAlignment == null)
            return ret;

      var sectionList = QuadriLocationRefLinkSection.CreateMultipleFromFeature(taskAlignment);
        if (sectionList.Count == 0)
            return ret;

      locationSelectionQuery.BeginUpdate();
      locationSelectionQuery.ChoosenFeatureTypeGroupIds.Clear();
      locationSelectionQuery.ChoosenTaskDefinitionIds.Clear();

      locationSelectionQuery.FeatureQuery.SelectAll = selectAllFeatures;
      locationSelectionQuery.FeatureQuery.StartDate = null;
      locationSelectionQuery.FeatureQuery.EndDate = null;
      locationSelectionQuery.FeatureQuery.RefDate = null;
      locationSelectionQuery.FeatureQuery.SelectedFeatureTypes.Clear();
      locationSelectionQuery.FeatureQuery.LocationShapes.Clear();
        locationSelectionQuery.FeatureQuery.SelectAllLocations = false ; 
      
      locationSelectionQuery.IsNetElementQuery = true;
      locationSelectionQuery.NetElementQuery.LocationShapes.Clear();

      var alignment = QuadriAlignment.Create(taskAlignment);
      // Both chainages are converted once, and every section receives the same start and end
      // positions. For example, chainages 100 and 250 give two positions that are written into
      // each section.
      var startPos = alignment.ComputePosition(startChainage);
      var endPos = alignment.ComputePosition(endChainage);
      foreach (var s in sectionList)
      {
        s.StartPosition = startPos;
        s.EndPosition = endPos;
        locationSelectionQuery.NetElementQuery.LocationShapes.Add(s);
      }
      locationSelectionQuery.EndUpdate();
      return ret;
    }

    /// <summary>
    /// Returns false only for null arguments or when no polyline can be built, and true otherwise,
    /// even if nothing was trimmed. Trimming happens only when the chainage span yields at least
    /// two points, the query's sections resolve to net elements, and segments are found between the
    /// first and last point.
    /// </summary>
    public static bool TrimRefLinkSection(QuadriSelection locationQuery, QuadriFeatureItem alignmentFeature, double startChainage, double endChainage)
    {
      if (locationQuery == null || alignmentFeature == null)
        return false;
      var model = alignmentFeature.Model;


      var trimmedCurve = AlignmentHelper.CreatePolyline2D(alignmentFeature);

      if (trimmedCurve == null)
        return false;

      var polyPoints = AlignmentHelper.GetPolylinePoints(trimmedCurve, startChainage, endChainage, startChainage - endChainage);

      if (polyPoints.Count > 1)
      {
        var firstPoint = polyPoints.First();
        var lastPoint = polyPoints.Last();

        var netElementIds = locationQuery.NetElementQuery.GetNetElementInstancesFromRefLinkSections();
        var netElementSet = model.Project.GetNetElementSetFromIds(model, netElementIds);
        if (netElementSet.Count > 0)
        {
          var selectedSegments = netElementSet.SelectSegment(firstPoint.point, lastPoint.point, 5);
          if (selectedSegments.Count > 0)
          {
            var firstSegment = selectedSegments.First();
            var lastSegment = selectedSegments.Last();
            var newStart = firstSegment.SegmentStartPos;
            var newEnd = lastSegment.SegmentEndPos;

            // Each section is clamped into the selected segments' span. For example, a section at
            // 0.1–0.9 with the span 0.3–0.7 becomes 0.3–0.7, and a section already inside the span
            // is unchanged.
            for (var i = 0; i < locationQuery.NetElementQuery.LocationShapes.Count; i++)
            {
              var locRefLink = locationQuery.NetElementQuery.LocationShapes[i] as QuadriLocationRefLinkSection;
              if (locRefLink != null)
              {
                if (locRefLink.StartPosition < newStart)
                  locRefLink.StartPosition = newStart;

                if (locRefLink.EndPosition > newEnd)
                  locRefLink.EndPosition = newEnd;
              }
            }
          }
        }
      }
      // The polyline is disposed on every path that reaches it, whether or not trimming took
      // place.
      trimmedCurve.Dispose();

      return true;
    }

    /// <summary>
    /// The chainage outputs are reset to MaxValue and MinValue before the net-element lookup. A
    /// later false return therefore still leaves them overwritten. The alignment comes from the
    /// first item of the found set only. That same ref link serves as both start and end, so the
    /// chainages come only from sections on that one net element.
    /// </summary>
    public static bool GetSelectAlignmentLocation(ref Guid alignmentTaskGuid, ref int alignmentTaskId, ref double startChainage, ref double endChainage, QuadriModel model, QuadriNetElementQuery selectNetElementQuery)
    {
      if (selectNetElementQuery == null || model == null)
        return false;
      startChainage = double.MaxValue;
      endChainage = double.MinValue;

      var netIds = selectNetElementQuery.GetNetElementInstancesFromRefLinkSections();
      var foundSet = model.Project.GetNetElementSetFromIds(model, netIds);
      if (foundSet == null)
        return false;
      if (foundSet.Count == 0)
        return false;

      QuadriTaskDefinition alignmentTask = null;
      QuadriRefLink strtRefLink = null;
      QuadriRefLink endReflink = null;

      if (foundSet.Count > 0)
      {
        var refLink = foundSet.GetItem(0) as QuadriRefLink;

        alignmentTask = AlignmentHelper.GetAlingmentTask(refLink);
        if (alignmentTask != null)
        {
          alignmentTaskGuid = alignmentTask.GUID;
          alignmentTaskId = alignmentTask.TaskTypeID;
          strtRefLink = refLink;
          endReflink = refLink;
        }
      }

      if (alignmentTask == null)
        return false;

      GetStartEndChainage(ref startChainage, ref endChainage, selectNetElementQuery, strtRefLink, endReflink);

      return true;
    }

    /// <summary>
    /// Scans every ref-link section. The lowest start position below 1.0 on the from element sets
    /// startChainage through AlignmentHelper.Raise. The highest end position above 0.0 on the to
    /// element sets endChainage through AlignmentHelper.Floor, both with DefaultDecimals-1
    /// decimals. For example, start position 0.25 on an element of length 400 gives 100 before
    /// Raise. If no section qualifies, the ref values keep whatever the caller passed.
    /// </summary>
    private static void GetStartEndChainage(ref double startChainage, ref double endChainage, QuadriNetElementQuery selectNetElementQuery, QuadriRefLink fromRefLink, QuadriRefLink toRefLink)
    {
      double startPos = 1.0;
      double endPos = 0.0;
      for ( int i = 0; i < selectNetElementQuery.LocationShapes.Count; i ++)
      {
        var refLinkSection = selectNetElementQuery.LocationShapes[i] as QuadriLocationRefLinkSection;
        if (refLinkSection != null)
        {
          if (( fromRefLink.NetElementId == refLinkSection.NetElementId) && (refLinkSection.StartPosition < startPos) )
          {
            startPos = refLinkSection.StartPosition;
            startChainage = AlignmentHelper.Raise(refLinkSection.StartPosition * refLinkSection.NetElementLength, AlignmentHelper.DefaultDecimals-1);
          }

          if ((toRefLink.NetElementId == refLinkSection.NetElementId) && (refLinkSection.EndPosition > endPos))
          {
            endPos = refLinkSection.EndPosition;
            endChainage = AlignmentHelper.Floor(refLinkSection.EndPosition * refLinkSection.NetElementLength, AlignmentHelper.DefaultDecimals-1);
          }
        }
      }
    }

    /// <summary>
    /// Takes the net element of the first ref-link section as the start and that of the last as the
    /// end, in list order. It returns false when there are no sections, or when either element is
    /// not a ref link in the model. It then fills the chainages from those two elements' sections.
    /// </summary>
    public static bool GetStartEndChainage(ref double startChainage, ref double endChainage, QuadriModel model, QuadriSelection locationQuery)
    {
      if (locationQuery == null || model == null)
        return false;

      var selectNetElementQuery = locationQuery.NetElementQuery;
      var netElementQuery = new List<QuadriLocationRefLinkSection>();
      for (int i = 0; i < locationQuery.NetElementQuery.LocationShapes.Count; i++)
      {
        var refLinkSection = selectNetElementQuery.LocationShapes[i] as QuadriLocationRefLinkSection;
        if (refLinkSection != null)
        {
          netElementQuery.Add(refLinkSection);
        }
      }
      int n = netElementQuery.Count;
      if (n == 0)
        return false;

      var first = netElementQuery[0];
      var last = netElementQuery[n - 1];

      var netIds = new List<int>();
      var startPos = first.StartPosition;
      var fromId = first.NetElementId;
      netIds.Add(fromId);

      var endPos = last.EndPosition;
      var toId = last.NetElementId;
      netIds.Add(toId);

      var foundSet = model.Project.GetNetElementSetFromIds(model, netIds);
      var fromRefLink = foundSet.GetItemFromID(fromId) as QuadriRefLink;
      var toRefLink = foundSet.GetItemFromID(toId) as QuadriRefLink;
      if (fromRefLink == null || toRefLink == null )
        return false;

      GetStartEndChainage(ref startChainage, ref endChainage, selectNetElementQuery, fromRefLink, toRefLink);

      return true;
    }

  }
}
