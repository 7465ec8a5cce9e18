/*
 * Builds quantity report inputs for a task. Each QuantityReportInfo pairs one feature with the
 * task's reference alignment, start station, alignment length and a segment list, and the Qfunc
 * strings name what to evaluate on it. The command overload picks the path: explicit stations
 * select matching segments from those generated along the alignment; otherwise segments are
 * generated with From and To and all are used. RoadQuantityHelper supplies the alignment, the road
 * and calculation basis features and the segments, while the feature type filter splits matches
 * into one-item sets so each report covers one feature.
 */
using Cyvovo.Core.NvdbTools;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Services.Query;
using Cyvovo.Novapoint.Service.SMOL;

using log4net;

using System.Collections.Generic;
using System.Linq;

using Novapoint.Core.Modeler.Quantity;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public partial class GetQuantityOfCalculatedIntervalCommandStrategy : ServerCommandInvokerStrategy
  {

    private ILog m_log;

    public GetQuantityOfCalculatedIntervalCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(GetQuantityOfCalculatedIntervalCommandStrategy));
    }

    /// <summary>
    /// Station path keyed by object ids. Every helper query runs once per call, then one report is
    /// made per filtered set of each object id. All reports share the alignment, start station and
    /// length, and each gets its own segment list matched to the requested stations.
    /// </summary>
    protected List<QuantityReportInfo> CreateQuantityReportInfo(QuadriTaskDefinition taskDefinition, List<double> stations, List<string> objectIds)
    {
      QuantityReportInfo resultingQuantityReportInfo;

      QuadriModel model = taskDefinition.Model;
      string taskGUID = taskDefinition.GUID.ToString();
      RoadQuantityHelper roadQuantityHelper = new RoadQuantityHelper();
      QuadriFeatureItem referenceAlignment = roadQuantityHelper.GetReferenceAlignment(taskGUID, model);
      QuadriFeatureSet roadAndCalculationBasis = roadQuantityHelper.QueryRoadAndCalculationBasis(taskGUID, model);
      double startStation = roadQuantityHelper.GetStationStartFromAlignment(taskGUID, model);
      double alignmentLength = roadQuantityHelper.GetAlignmentLength(taskGUID, model);
      List<Segment> segments = roadQuantityHelper.GenerateSegments(taskGUID, model, RoadQuantityHelper.StationType.CH);
      List<QuantityReportInfo> list = new List<QuantityReportInfo>();

      foreach (var objectId in objectIds)
      {
        foreach (var features in FilterFeatures(objectId, roadAndCalculationBasis))
        {
          resultingQuantityReportInfo = new QuantityReportInfo();
          resultingQuantityReportInfo.InterestingFeatures = features;
          resultingQuantityReportInfo.AlignmentFeature = referenceAlignment;
          resultingQuantityReportInfo.TaskGUID = taskGUID;
          resultingQuantityReportInfo.StartStationOfAlign = startStation;
          resultingQuantityReportInfo.SegmentationList = CreateSegmentData(segments, stations);
          resultingQuantityReportInfo.AlignmentLength = alignmentLength;
          list.Add(resultingQuantityReportInfo);
        }
      }
      return list;
    }

    /// <summary>
    /// Works like the object id overload but filters by feature type id. An empty featureTypeIds
    /// list, or no matching features, gives an empty list.
    /// </summary>
    protected List<QuantityReportInfo> CreateQuantityReportInfo(QuadriTaskDefinition taskDefinition, List<double> stations, List<int> featureTypeIds)
    {
      QuantityReportInfo resultingQuantityReportInfo;

      QuadriModel model = taskDefinition.Model;
      string taskGUID = taskDefinition.GUID.ToString();
      RoadQuantityHelper roadQuantityHelper = new RoadQuantityHelper();
      QuadriFeatureItem referenceAlignment = roadQuantityHelper.GetReferenceAlignment(taskGUID, model);
      QuadriFeatureSet roadAndCalculationBasis = roadQuantityHelper.QueryRoadAndCalculationBasis(taskGUID, model);
      double startStation = roadQuantityHelper.GetStationStartFromAlignment(taskGUID, model);
      double alignmentLength = roadQuantityHelper.GetAlignmentLength(taskGUID, model);
      List<Segment> segments = roadQuantityHelper.GenerateSegments(taskGUID, model, RoadQuantityHelper.StationType.CH);
      List<QuantityReportInfo> list = new List<QuantityReportInfo>();

      foreach (int featureTypeId in featureTypeIds)
      {
        foreach (var features in FilterFeatures(featureTypeId, roadAndCalculationBasis))
        {
          resultingQuantityReportInfo = new QuantityReportInfo();
          resultingQuantityReportInfo.InterestingFeatures = features;
          resultingQuantityReportInfo.AlignmentFeature = referenceAlignment;
          resultingQuantityReportInfo.TaskGUID = taskGUID;
          resultingQuantityReportInfo.StartStationOfAlign = startStation;
          resultingQuantityReportInfo.SegmentationList = CreateSegmentData(segments, stations);
          resultingQuantityReportInfo.AlignmentLength = alignmentLength;
          list.Add(resultingQuantityReportInfo);
        }
      }
      return list;
    }

    protected List<QuantityReportInfo> CreateQuantityReportInfo(QuadriTaskDefinition taskDefinition, double from, double to, List<int> featureTypeIds)
    {
      QuantityReportInfo resultingQuantityReportInfo;

      QuadriModel model = taskDefinition.Model;
      string taskGUID = taskDefinition.GUID.ToString();
      RoadQuantityHelper roadQuantityHelper = new RoadQuantityHelper();
      QuadriFeatureItem referenceAlignment = roadQuantityHelper.GetReferenceAlignment(taskGUID, model);
      QuadriFeatureSet roadAndCalculationBasis = roadQuantityHelper.QueryRoadAndCalculationBasis(taskGUID, model);
      double startStation = roadQuantityHelper.GetStationStartFromAlignment(taskGUID, model);
      double alignmentLength = roadQuantityHelper.GetAlignmentLength(taskGUID, model);
      // Unlike the station overloads, from and to go to GenerateSegments, and every returned
      // segment becomes segment data with no station matching.
      List<Segment> segments = roadQuantityHelper.GenerateSegments(taskGUID, model, RoadQuantityHelper.StationType.CH, from, to);
      List<QuantityReportInfo> list = new List<QuantityReportInfo>();

      foreach (int featureTypeId in featureTypeIds)
      {
        foreach (var features in FilterFeatures(featureTypeId, roadAndCalculationBasis))
        {
          resultingQuantityReportInfo = new QuantityReportInfo();
          resultingQuantityReportInfo.InterestingFeatures = features;
          resultingQuantityReportInfo.AlignmentFeature = referenceAlignment;
          resultingQuantityReportInfo.TaskGUID = taskGUID;
          resultingQuantityReportInfo.StartStationOfAlign = startStation;
          resultingQuantityReportInfo.SegmentationList = CreateSegmentData(segments);
          resultingQuantityReportInfo.AlignmentLength = alignmentLength;
          list.Add(resultingQuantityReportInfo);
        }
      }
      return list;


    }

    /// <summary>
    /// A non-empty Stations list selects the station path with ObjectIds. An empty one falls back
    /// to From and To with FeaturetypeIds, so Stations alone decides which kind of request this is.
    /// </summary>
    protected List<QuantityReportInfo> CreateQuantityReportInfo(QuadriTaskDefinition taskDefinition, GetQuantityOfCalculatedIntervalCommand command)
    {
      if (command.Stations.Count > 0)
      {
        return CreateQuantityReportInfo(taskDefinition, command.Stations, command.ObjectIds);
      }
      return CreateQuantityReportInfo(taskDefinition, command.From, command.To, command.FeaturetypeIds);
    }

    /// <summary>
    /// Returns one entry per requested station, in request order. Segments are indexed by
    /// StationToKey, so a requested station matches a segment when both truncate to the same
    /// thousandth. A match copies the segment's from, to and station; a miss gives a zero-length
    /// entry with all three equal to the requested value. Two segments sharing a key make
    /// Dictionary.Add throw ArgumentException.
    /// </summary>
    protected List<BuildQuanitySegmentData> CreateSegmentData(List<Segment> segments, List<double> stations)
    {
      Dictionary<int, Segment> dictionary = new Dictionary<int, Segment>();
      foreach (Segment segment in segments)
      {
        dictionary.Add(this.StationToKey(segment.station), segment);
      }
      List<BuildQuanitySegmentData> list = new List<BuildQuanitySegmentData>();
      foreach (double num in stations)
      {
        var intKey = StationToKey(num);
        // For example, a segment at station 100.0 has key 100000, and a request for 100.0004 also
        // gives 100000, so it picks that segment. A request for 100.25 with no segment there
        // yields From = To = Station = 100.25.
        if (dictionary.ContainsKey(intKey))
        {
          Segment segment2 = dictionary[intKey];
          // N2 is the .NET standard numeric format with two decimals, applied to all three values.
          BuildQuanitySegmentData item = new BuildQuanitySegmentData
          {
            From = segment2.from,
            FromFormat = "N2",
            To = segment2.to,
            ToFormat = "N2",
            Station = segment2.station,
            StationFormat = "N2"
          };
          list.Add(item);
        }
        else
        {
          BuildQuanitySegmentData item2 = new BuildQuanitySegmentData
          {
            From = num,
            FromFormat = "N2",
            To = num,
            ToFormat = "N2",
            Station = num,
            StationFormat = "N2"
          };
          list.Add(item2);
        }
      }
      return list;
    }

    /// <summary>
    /// Copies every segment unchanged, in segment order, with the same N2 formats.
    /// </summary>
    protected List<BuildQuanitySegmentData> CreateSegmentData(List<Segment> segments)
    {
      List<BuildQuanitySegmentData> list = new List<BuildQuanitySegmentData>();
      foreach (Segment item in segments)
      {
        BuildQuanitySegmentData item2 = new BuildQuanitySegmentData
        {
          From = item.from,
          FromFormat = "N2",
          To = item.to,
          ToFormat = "N2",
          Station = item.station,
          StationFormat = "N2"
        };
        list.Add(item2);
      }
      return list;
    }

    /// <summary>
    /// Area method functions: segment start and end, plus 3D length, 3D area and corridor volume
    /// for the report's first feature. For example, feature id 42 gives Qfunc(Length3D,FID_42). For
    /// sets built by FilterFeatures, that first feature is the only one.
    /// </summary>
    protected List<string> CreateQFunctions(QuantityReportInfo report)
    {
      List<string> result = new List<string>();
      int fID = report.InterestingFeatures.GetItemFromIndex(0).FeatureId;
      result.Add("Qfunc(SegmentStart)");
      result.Add("Qfunc(SegmentEnd)");
      result.Add($"Qfunc(Length3D,FID_{fID})");
      result.Add($"Qfunc(Area3D,FID_{fID})");
      result.Add($"Qfunc(CorridorVolume,FID_{fID})");
      return result;
    }

    protected List<string> CreateQFunctions(QuantityReportInfo report, GetQuantityOfCalculatedIntervalCommand command)
    {
      // Only the area method takes the area and corridor volume functions; every other method gets
      // the cross-section ones.
      if (command.Method == QuantiyCalMethod.area)
      {
        return this.CreateQFunctions(report);
      }
      return this.CreateQFunctionsForSectionBase(report);
    }

    /// <summary>
    /// Keeps the same first three entries as CreateQFunctions, with 3D cross section and
    /// cross-section volume in place of area and corridor volume.
    /// </summary>
    protected List<string> CreateQFunctionsForSectionBase(QuantityReportInfo report)
    {
      List<string> result = new List<string>();
      int fID = report.InterestingFeatures.GetItemFromIndex(0).FeatureId;
      result.Add("Qfunc(SegmentStart)");
      result.Add("Qfunc(SegmentEnd)");
      result.Add($"Qfunc(Length3D,FID_{fID})");
      result.Add($"Qfunc(CrossSection3D,FID_{fID})");
      result.Add($"Qfunc(CrossSectionVolume,FID_{fID})");
      return result;
    }

    /// <summary>
    /// Returns one new single-item feature set per matching item, each created empty from the input
    /// set's project, so each report built from it covers exactly one feature. No match returns an
    /// empty list.
    /// </summary>
    protected List<QuadriFeatureSet> FilterFeatures(int featureTypeId, QuadriFeatureSet features)
    {

      var project = features.Project;

      QuantityFeatureType qft = new QuantityFeatureType();
      qft.ID = featureTypeId;

      List<QuadriFeatureItem> items = new FeaturesFilter().Filter(features, qft);
      List<QuadriFeatureSet> list = new List<QuadriFeatureSet>();
      foreach (QuadriFeatureItem item in items)
      {
        QuadriFeatureSet emptyFeatureSet = project.GetEmptyFeatureSet();
        emptyFeatureSet.AddItem(item);
        list.Add(emptyFeatureSet);
      }
      return list;
    }


    /// <summary>
    /// Scales by 1000 and truncates toward zero, so 12.3456 gives 12345 and -0.0004 gives 0.
    /// Stations closer together than a thousandth can therefore share a key.
    /// </summary>
    protected int StationToKey(double station)
    {
      return (int)(station * 1000.0);
    }
  }
}
