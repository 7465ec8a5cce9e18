/*
 * Drives a quantity calculation as a fixed pipeline that subclasses shape through virtual hooks
 * and the abstract Calculate. Process lets PreProcess read options, optionally collects
 * whole-geometry quantities, turns every feature into a from/to station range, and records for
 * each segment whether each feature overlaps it and whether it lies inside it. Features inside
 * exactly one segment go to CalculateFeatureInSingleSegment and are then removed from the
 * parameter set. The rest go through CollectGeometries and Calculate, and the two result tables
 * are merged. The station ranges and per-segment flags are instance state shared by these steps,
 * so the helpers that read them work only once Process has built them.
 */
using Cyvovo.Novapoint.Core;
using Quadri.Math;
using static Quadri.Math.Numbers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Novapoint.Core.Modeler.Sections;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Double = System.Double;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
  public abstract class BaseCalculationPlugin : BasePlugin, ICalculationPlugin
  {
    /// <summary>
    /// Per-feature geometry quantity keyed by feature id, filled by subclasses; SumQuantity emits
    /// one summary entry per key here.
    /// </summary>
    protected Dictionary<int , double> m_quantityOfGeometry;
    /// <summary>
    /// Per-feature sum over segments keyed by feature id; every key in m_quantityOfGeometry must
    /// also be here, or the indexer in SumQuantity throws KeyNotFoundException.
    /// </summary>
    protected Dictionary<int , double> m_summaryQuantitySegments;
    /// <summary>
    /// From/to station range of each feature keyed by feature id, filled by CollectFromToStations
    /// and read by AnalyzeStationsInSegments.
    /// </summary>
    private Dictionary<int , Segment> stationsOfFeatures;
    /// <summary>
    /// For each feature id, one flag per entry of the parameter set's Segments, in the same order,
    /// telling whether the feature's station range overlaps that segment.
    /// </summary>
    private Dictionary<int , List<bool>> intersectionSegments;
    /// <summary>
    /// Same layout as intersectionSegments, but each flag tells whether the feature's range lies
    /// inside that segment.
    /// </summary>
    private Dictionary<int , List<bool>> belongSegments;

    protected abstract IElement Calculate(CalculationParamSet @params);

    /// <summary>
    /// The per-segment flag dictionaries are not created here but in AnalyzeStationsInSegments, so
    /// IsFeatureInSegment and the int overload of IsIntersectSegment throw NullReferenceException
    /// if called before Process reaches that step.
    /// </summary>
    public BaseCalculationPlugin(string pluginName , bool overridePlugin)
      : base(pluginName , PluginType.Calculation , overridePlugin)
    {
      #region Valid
      try
      {
        m_quantityOfGeometry = new Dictionary<int , double>();
        m_summaryQuantitySegments = new Dictionary<int , double>();

        stationsOfFeatures = new Dictionary<int , Segment>();
      }
      catch
      {
        // If construction fails, the base cleanup runs before the same exception is rethrown.
        Dispose(true);
        throw;
      }
      #endregion
    }

    public virtual IElement Process(CalculationParamSet @params)
    {
      IElement returnElement = null;
      IElement singleSegmentTable = null;
      IElement constructFeatureTable;
      SortedSet<int> featureIds = null;

      PreProcess(@params);

      // Whole-geometry quantities are collected only when FullLength is set and there is more than
      // one segment; FullLength with 3 segments collects, with 1 segment it skips.
      if (DoClippingWithFullLength(@params))
        CollectQuantityOfGeometries(@params);

      // Station ranges must exist before AnalyzeStationsInSegments, which looks one up for every
      // feature.
      CollectFromToStations(@params);
      AnalyzeStationsInSegments(@params);

      // The single-segment ids are computed and handed over before removal, so
      // CalculateFeatureInSingleSegment still sees those features in the parameter set, while
      // CollectGeometries and Calculate see only features that lie inside zero or several
      // segments.
      featureIds = FindFeatureInSingleSegment();
      singleSegmentTable = CalculateFeatureInSingleSegment(@params , featureIds);

      RemoveFeturesInParamSet(@params , featureIds);

      CollectGeometries(@params);

      constructFeatureTable = Calculate(@params);
      // The base CalculateFeatureInSingleSegment returns null, so without an override the result
      // is Calculate's table alone; otherwise Calculate's table is merged into the single-segment
      // table, and that table is returned.
      if (singleSegmentTable != null)
      {
        singleSegmentTable.Merge(constructFeatureTable);
        returnElement = singleSegmentTable;
      }
      else
        returnElement = constructFeatureTable;

      PostProcess();

      return returnElement;
    }

    /// <summary>
    /// Pairs each feature's geometry quantity with its segment sum and tags the entry with the
    /// plugin name; an empty m_quantityOfGeometry yields an empty list.
    /// </summary>
    public virtual List<SummaryQuantityInfo> SumQuantity()
    {
      #region define variables
      SummaryQuantityInfo summaryQuantityInfo = null;
      #endregion

      #region init variables
      summaryQuantityInfo = null;
      var summaryQuantity = new List<SummaryQuantityInfo>();
      #endregion

      #region method body

      if (m_quantityOfGeometry.Count > 0)
      {
        double sumQtntSegments;
        foreach (var entryGeometry in m_quantityOfGeometry)
        {
          sumQtntSegments = m_summaryQuantitySegments[entryGeometry.Key];

          summaryQuantityInfo = new SummaryQuantityInfo();
          summaryQuantityInfo.FeatureId = entryGeometry.Key;
          summaryQuantityInfo.QuantityOfGeometry = entryGeometry.Value;
          summaryQuantityInfo.SummaryQauntitySegments = sumQtntSegments;
          summaryQuantityInfo.QFuncName = _pluginName;
          summaryQuantity.Add(summaryQuantityInfo);
        }
      }

      return summaryQuantity;

      #endregion
    }

    protected virtual void PreProcess(CalculationParamSet @params)
    {
    }

    protected virtual void CollectQuantityOfGeometries(CalculationParamSet @params)
    {
    }

    #region CollectGeometries 

    protected virtual void CollectGeometries(CalculationParamSet @params)
    {
    }

    #endregion

    protected virtual IElement CalculateFeatureInSingleSegment(CalculationParamSet @params, SortedSet<int> featureIds)
    {
      IElement returnElement = null;

      return returnElement;
    }

    protected virtual void PostProcess()
    {
    }

    protected bool DoClippingWithFullLength(CalculationParamSet @params)
    {
      return (@params.FullLength && @params.Segments.Count > 1);
    }

    /// <summary>
    /// Splits StringParam on commas, drops every token exactly equal to SkipSegments
    /// (case-sensitive, spaces not trimmed) and rejoins the rest; A,SkipSegments,B gives A,B.
    /// StringParam must not be null, because Split is called on it directly.
    /// </summary>
    protected string GetStringParam(CalculationParamSet @params)
    {
      #region Define variables
      string item;
      #endregion

      #region Init variables
      var lstParams = new List<string>(@params.StringParam.Split(','));
      int index;
      #endregion

      #region Method body
      // Walks backwards so that RemoveAt does not shift tokens that are still to be visited.
      for (index = lstParams.Count - 1; index >= 0; index--)
      {
        item = lstParams[index];
        if (item == "SkipSegments")
          lstParams.RemoveAt(index);
      }

      var param = string.Join(",", lstParams);
      return param;
      #endregion
    }

    protected IElement CreateColumn()
    {
      // The column is created with an empty name.
      var column = QuantityModelFactory.CreateColumn("");
      return column;
    }

    protected IElement CreateProperty(string name, int value)
    {
      var property = QuantityModelFactory.CreateIntProperty(name, value);
      return property;
    }

    protected IElement CreateProperty(string name, string value)
    {
      var property = QuantityModelFactory.CreateStringProperty(name, value);
      return property;
    }

    protected IElement CreateProperty(string name, double value)
    {
      var property = QuantityModelFactory.CreateDoubleProperty(name, value);
      return property;
    }

    /// <summary>
    /// A row is appended only when the element reports the Column type; any other element is left
    /// unchanged without an error, and the string, formula and int variants below follow the same
    /// rule.
    /// </summary>
    protected void AppendDoubleRow(IElement column, double value)
    {
      if (column.IsA(IElement.ElementType.Column))
      {
        (column as IColumn).AppendRow(QuantityModelFactory.CreateDoubleRow(value));
      }

    }

    protected void AppendStringRow(IElement column, string value)
    {
      if (column.IsA(IElement.ElementType.Column))
        (column as IColumn).AppendRow(QuantityModelFactory.CreateStringRow(value));
    }

    protected void AppendFormulaRow(IElement column, string value)
    {
      if (column.IsA(IElement.ElementType.Column))
        (column as IColumn).AppendRow(QuantityModelFactory.CreateFormulaRow(value));
    }

    protected void AppendIntRow(IElement column, int value)
    {
      if (column.IsA(IElement.ElementType.Column))
        (column as IColumn).AppendRow(QuantityModelFactory.CreateIntRow(value));
    }

    /// <summary>
    /// Reads the precomputed inside-segment flag, where segmentIndex is the position in the
    /// parameter set's Segments; an unknown feature id throws KeyNotFoundException, and an index
    /// past the segment count throws ArgumentOutOfRangeException.
    /// </summary>
    protected bool IsFeatureInSegment(int featureId , int segmentIndex)
    {
      #region declar variables
      List<bool> belongs = null;
      #endregion

      #region init variables
      belongs = belongSegments[featureId];
      var returnValue = belongs[segmentIndex];
      #endregion

      #region method body
      return returnValue;
      #endregion
    }

    /// <summary>
    /// Ranges that end before the segment starts or start after it ends are rejected first.
    /// Otherwise they overlap if either feature end lies in the segment or the segment start lies
    /// in the feature. The last test catches a feature spanning the whole segment: for a feature
    /// from 0 to 100 over a segment from 20 to 40, neither feature end is inside, but 20 is.
    /// </summary>
    private bool IsIntersectSegment(Segment stationOfFeature , BoundaryDataPerSegment boundarySegment)
    {
      #region Method body
      bool returnValue;
      if (IsStationOutOfLength(stationOfFeature , boundarySegment))
        returnValue = false;
      else
        returnValue = IsStationInLength(stationOfFeature.from , boundarySegment.From , boundarySegment.To) ||
          IsStationInLength(stationOfFeature.to , boundarySegment.From , boundarySegment.To) ||
          IsStationInLength(boundarySegment.From , stationOfFeature.from , stationOfFeature.to);

      return returnValue;
      #endregion
    }

    /// <summary>
    /// Reads the precomputed overlap flag, with the same keying and index rules as
    /// IsFeatureInSegment.
    /// </summary>
    protected bool IsIntersectSegment(int featureId , int segmentIndex)
    {
      #region declar variables
      List<bool> intersects = null;
      #endregion

      #region init variables
      intersects = intersectionSegments[featureId];
      var returnValue = intersects[segmentIndex];
      #endregion

      #region method body
      return returnValue;
      #endregion
    }

    /// <summary>
    /// Converts each feature into a from/to station range from the alignment start station and
    /// length; a feature id that appears twice makes Add throw ArgumentException, and a null
    /// feature list records nothing.
    /// </summary>
    private void CollectFromToStations(CalculationParamSet @params)
    {
      #region Define variables
      QuadriFeatureItem featureItem = null;
      #endregion

      #region Method body
      if (@params.Features == null)
        return;

      foreach (var itm in @params.Features)
      {
        featureItem = itm;
        stationsOfFeatures.Add(featureItem.FeatureId ,
          GeometryInThread.GetFeatureFromTo(@params.StationStartOfAlign ,
            @params.AlignmentLength ,
            featureItem));
      }
      #endregion
    }
    private void AnalyzeStationsInSegments(CalculationParamSet @params)
    {
      #region Method body
      BoundaryDataPerSegment segment = null;
      QuadriFeatureItem featureItem = null;

      // The flag dictionaries are recreated on each call, so they describe the current parameter
      // set; with a null feature list they stay empty.
      intersectionSegments = new Dictionary<int , List<bool>>();
      belongSegments = new Dictionary<int , List<bool>>();

      if (@params.Features == null)
        return;

      // Every feature gets its lists before the segment loop appends to them; looping over
      // segments on the outside makes list position i match Segments[i].
      foreach (var itm0 in @params.Features)
      {
        featureItem = itm0;
        intersectionSegments.Add(featureItem.FeatureId , new List<bool>());
        belongSegments.Add(featureItem.FeatureId , new List<bool>());
      }

      foreach (var itm in @params.Segments)
      {
        segment = itm;
        foreach (var itm1 in @params.Features)
        {
          featureItem = itm1;
          int featureId = featureItem.FeatureId;
          intersectionSegments[featureId].Add(
            IsIntersectSegment(stationsOfFeatures[featureId] , segment)
            );
          belongSegments[featureId].Add(
            IsBelongSegment(stationsOfFeatures[featureId] , segment)
            );
        }
      }
      #endregion
    }
    /// <summary>
    /// Selects the feature ids whose inside-segment flags contain exactly one true:
    /// false,true,false selects the feature, while true,true or all false do not. The SortedSet
    /// keeps ids unique and ascending.
    /// </summary>
    private SortedSet<int> FindFeatureInSingleSegment()
    {
      #region Define variables
      var trueValue = true;
      int trues;
      #endregion

      #region declar variables
      var returnValue = new SortedSet<int>();
      #endregion

      #region Method body
      foreach (var kvp in belongSegments)
      {
        trues = 0;
        foreach (var value in kvp.Value)
          if (value == trueValue)
            trues++;
        if (trues == 1)
          returnValue.Add(kvp.Key);
      }

      return returnValue;
      #endregion
    }

    /// <summary>
    /// Walks backwards so RemoveAt keeps the indices still to be visited valid.
    /// </summary>
    private void RemoveFeturesInParamSet(CalculationParamSet @params , SortedSet<int> featureIds)
    {
      #region Method body
      QuadriFeatureItem featureItem = null;
      if (@params.Features == null)
        return;

      for (var index = @params.Features.Count - 1; index >= 0; index--)
      {
        featureItem = @params.Features[index];

        if (featureIds.Contains(featureItem.FeatureId))
          @params.Features.RemoveAt(index);
      }
      #endregion
    }

    /// <summary>
    /// A feature lies inside a segment when its start is within the closed segment range and its
    /// end is strictly inside it; a feature from 10 to 40 lies inside a segment from 0 to 50.
    /// </summary>
    private bool IsBelongSegment(Segment stationOfFeature , BoundaryDataPerSegment boundarySegment)
    {
      #region init variables
      bool returnValue = false;
      #endregion

      #region method body
      if (IsStationInLength(stationOfFeature.from , boundarySegment.From , boundarySegment.To) &&
        IsStationInLengthForEnd(stationOfFeature.to , boundarySegment.From , boundarySegment.To))
        returnValue = true;
      #endregion

      #region method body
      return returnValue;
      #endregion
    }

    /// <summary>
    /// Closed-range test: both bounds are inclusive, compared through Numbers.compare with a
    /// tolerance of 0.005.
    /// </summary>
    private bool IsStationInLength(double station , double from , double to)
    {
      #region init variables
      bool returnValue = false;
      #endregion

      #region method body
      if (Numbers.compare(station , CompareOperator.GreaterThanEquals , from , 0.005) &&
        Numbers.compare(station , CompareOperator.LessThanEquals , to , 0.005))
        returnValue = true;
      #endregion

      #region method body
      return returnValue;
      #endregion
    }

    /// <summary>
    /// Same test with strict comparisons on both bounds, applied to the end station of a feature.
    /// </summary>
    private bool IsStationInLengthForEnd(double station , double from , double to)
    {
      #region init variables
      bool returnValue = false;
      #endregion

      #region method body
      if (Numbers.compare(station , CompareOperator.GreaterThan , from , 0.005) &&
        Numbers.compare(station , CompareOperator.LessThan , to , 0.005))
        returnValue = true;
      #endregion

      #region method body
      return returnValue;
      #endregion
    }

    /// <summary>
    /// True when the feature range lies wholly before the segment start or wholly after its end,
    /// with the same 0.005 tolerance.
    /// </summary>
    private bool IsStationOutOfLength(Segment stationOfFeature , BoundaryDataPerSegment boundarySegment)
    {
      #region init variables
      bool returnValue = false;
      #endregion

      #region method body
      if (Numbers.compare(stationOfFeature.to , CompareOperator.LessThan , boundarySegment.From , 0.005) ||
        Numbers.compare(stationOfFeature.from , CompareOperator.GreaterThan , boundarySegment.To , 0.005))
        returnValue = true;
      #endregion

      #region method body
      return returnValue;
      #endregion
    }

    #region Dispose 
    /// <summary>
    /// Both branches call the base Dispose in a finally block, so the base cleanup runs even if the
    /// work before it throws.
    /// </summary>
    protected override void Dispose(bool isDisposing)
    {
      if (isDisposing)
      {
        try
        {
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          (stationsOfFeatures as IDisposable)?.Dispose();
          (intersectionSegments as IDisposable)?.Dispose();
          (belongSegments as IDisposable)?.Dispose();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
    #endregion

  }
}
