/*
 * Base tool that turns selected curves into network reference links and then locates each curve on
 * its link. A feature query sub-tool holds the selection. Each time the selection changes, the
 * curves are recounted as 2D or 3D, and confirming is allowed only when that count is positive and
 * a conversion method is chosen. On confirm, the selection is filtered to usable curves, and each
 * curve gets an existing or newly built link of the first Link-type net element type. A new line
 * extent then ties the curve to that link from 0 to 1. Options are read from the task serializer
 * in InitializeOptions and written back by SaveTask, and a transaction helper is opened on Enter
 * and ended on Exit.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms.VisualStyles;

using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;

using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.UI;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	/// <summary>
	/// Implements the DesignCurveConverter tool
	/// </summary>
	public abstract class DesignCurveConverterToolBase : TaskPerformerComprehensiveTool
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Transaction helper bound to the tool's Helper; Enter begins and confirms it and Exit
		/// ends it, so the two calls stay paired.
		/// </summary>
		private readonly ToolTransactionHelper m_ToolTransactionHelper = null;

		/// <summary>
		/// Sub-tool holding the curve query; its options carry the current model and selection
		/// query, and their Changed event drives the 2D/3D counts that CanConfirm checks.
		/// </summary>
		protected FeatureQueryTool m_DesignCurveSelection = new FeatureQueryTool("DesignCurveSelection");

		#endregion

		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Constructor
		/// </summary>
		public DesignCurveConverterToolBase()
			: base(new DesignCurveConverterToolOptions())
		{
			m_ToolTransactionHelper = new ToolTransactionHelper(this.Helper);

			// Subscribing here means every selection change recomputes NoOf2DCurves and
			// NoOf3DCurves through DesignCurveSelection_Changed, even before the tool is entered.
			this.m_DesignCurveSelection.Options.Changed += new EventHandler(DesignCurveSelection_Changed);
		}

		#endregion - - - - - - Constructors - - - - - -

		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets the name of the Verb for this tool.
		/// </summary>
		public override string ModusText
		{
			get { return Resources.ToolModus_DesignCurveConverterTool; }
		}

		#endregion - - - - - - Properties - - - - - -

	#region - - - - - - Overrides - - - - - -

		 
	    /// <summary>
	    /// Creates the sub tools used in this tool.
	    /// </summary>
	    protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			// Only the selection query is a sub-tool; all conversion settings live in this tool's
			// own options.
			subTools.Add(m_DesignCurveSelection);
	    }

	    /// <summary>
	    /// Initializes the tool options from the specified task serializer.
	    /// </summary>
	    protected override void InitializeOptions(TaskSerializerBase taskSerializer)
	    {
		    // The model is assigned to both option objects before the saved query is applied, so
		    // the query is resolved against the same model.
		    QuadriModel currentModel = Helper.EnsureCurrentModel();
		    this.Options.CurrentModel = currentModel; // Set the model for the tool options.
		    this.m_DesignCurveSelection.Options.CurrentModel = currentModel;

		    DesignCurveConverterToolOptions toolOptions = this.Options;
		    // These three values are set before the serializer is cast and read, so they are what
		    // remains if that cast or the query application throws.
		    toolOptions.ConversionMethod = DesignCurveConversionMethods.NotSelected;
		    toolOptions.ConversionDistance = 0;
		    toolOptions.IncludeElevation = true;

		    DesignCurveConverterTaskSerializerBase serializer = (DesignCurveConverterTaskSerializerBase)taskSerializer;
		    // BeginUpdate and EndUpdate group the assignments, and EndUpdate sits in finally so
		    // the options are never left in update mode when applying the query throws.
		    toolOptions.BeginUpdate();
		    try
		    {
			    SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
				    serializer.DesignCurveSelection,
				    this.m_DesignCurveSelection.Options,
				    Helper.EnsureCurrentModel(),
				    Helper.CurrentTaskDefinition);
			    
		        toolOptions.ConversionMethod = serializer.ConversionMethod;
		        toolOptions.ConversionDistance = serializer.ConversionDistance;
			    toolOptions.IncludeElevation = serializer.IncludeElevation;
			    // Counts are restored from the serializer's alignment fields, mirroring SaveTask,
			    // so CanConfirm can pass on a reloaded task before the selection changes again.
			    toolOptions.NoOf2DCurves = serializer.NoOf2DAlignments;
			    toolOptions.NoOf3DCurves = serializer.NoOf3DAlignments;
			    toolOptions.HorizontalChordHeight = serializer.HorizontalChordHeight;
			    toolOptions.VerticalChordHeight = serializer.VerticalChordHeight;
			    toolOptions.AlwaysIncludeCurvePointsHorizontalHeight = serializer.AlwaysIncludeCurvePointsHorizontalHeight;
			    toolOptions.AlwaysIncludeCurvePointsVerticalHeight = serializer.AlwaysIncludeCurvePointsVerticalHeight;
		    }
		    finally
		    {
			    toolOptions.EndUpdate();
		    }
	    }

	    /// <summary>
	    /// Gets the primary Verb of this tools.
	    /// </summary>
		public override TaskPerformerVerb Verb
		{
			get { return TaskPerformerVerb.Exhibit; }
		}

		/// <summary>
		/// Gets the options used by this tool.
		/// </summary>
		public new DesignCurveConverterToolOptions Options
		{
			// The base constructor received a DesignCurveConverterToolOptions instance, so this
			// cast holds for the tool's lifetime.
			get { return (DesignCurveConverterToolOptions)base.Options; }
		}

	    public void SetupSelectionCondition() { }

	    /// <summary>
	    /// Called when the tool is activated. Use this method to preset the tool options etc.
		/// </summary>
		protected override void Enter()
	    {
		    base.Enter();
			// The model is refreshed on every entry because the selection sub-tool runs its query
			// against it.
			QuadriModel m_currentModel = Helper.EnsureCurrentModel();
			this.m_DesignCurveSelection.Options.CurrentModel = m_currentModel;

			// The transaction is opened and confirmed at once on entry, and Exit later ends it
			// through the same helper.
			m_ToolTransactionHelper.Begin();
		    m_ToolTransactionHelper.Confirm(); 
	    }


		/// <summary>
		/// Called when the tool is deactivated. Use this method to reset the tool options etc.
		/// </summary>
		protected override void Exit()
	    {
		    // Options go back to fixed values: no method, distance 0, elevation on, horizontal
		    // chord height 0.1, vertical 0.01 and both curve-point flags on; the curve counts are
		    // left as they are.
		    this.Options.ConversionMethod = DesignCurveConversionMethods.NotSelected;
		    this.Options.ConversionDistance = 0;
		    this.Options.IncludeElevation = true;
		    this.Options.HorizontalChordHeight = 0.1;
		    this.Options.VerticalChordHeight = 0.01;
		    this.Options.AlwaysIncludeCurvePointsHorizontalHeight = true;
		    this.Options.AlwaysIncludeCurvePointsVerticalHeight = true;

			  // The transaction is ended before base.Exit runs.
			  m_ToolTransactionHelper.End();
		    base.Exit();
	    }

		/// <summary>
		/// Called to determine whether the execution task can be confirmed.
		/// </summary>
		/// <returns></returns>
		protected override bool CanConfirm()
		{
			bool baseCanConfirm = base.CanConfirm();
			DesignCurveConverterToolOptions options = this.Options;

			// Example: with 2 curves counted as 2D, 0 as 3D and method PointsWithChordHeight, this
			// is true when the base agrees; with no counted curves or method NotSelected it is
			// false.
			return
				baseCanConfirm &&
				(options.NoOf2DCurves + options.NoOf3DCurves) > 0 &&
				options.ConversionMethod != DesignCurveConversionMethods.NotSelected;
		}

		/// <summary>
		/// Called when the toolus execution is confirmed. Use this to perform the operations on model data.
		/// </summary>
		protected override void Confirm()
		{
		   
			List<QuadriFeatureItem> curves;

			// The selection is queried again at confirm time rather than reusing the counted set,
			// then filtered by GetCurves to curves with usable geometry.
			QuadriFeatureSet designCurveSet = this.m_DesignCurveSelection.Options.RunCurrentQuery(true);
			curves = GetCurves(designCurveSet);
			
			// All model edits for all curves are bracketed by one BeginUpdate/EndUpdate pair.
			Binder.Current.ActiveModel.BeginUpdate();

			if (curves != null)
			{
				foreach (QuadriFeatureItem curve in curves)
				{
						// Unnamed curves are reported by their feature type name, as in
						// EnsureRefLinkFromCurve.
						String curveName = curve.Name;
						if (string.IsNullOrWhiteSpace(curveName))
							curveName = curve.FeatureTypeName;

						// A null link means the reason was already logged or no Link-type net
						// element type exists; either way the curve is skipped.
						QuadriRefLink refLink = EnsureRefLinkFromCurve(curve);
						if (refLink == null) continue;

						// The curve is located from 0 to 1 on the link. When the curve's
						// locational type is a plain Line extent that it already holds,
						// CreateLineExtent returns null, so SetLocation returns false and the
						// failure message is logged.
						if (!SetLocation(curve, refLink, 0, 1))
							UserLog.ErrorFormat(Resources.strFailedToLink, curveName);
				}
			}
			Binder.Current.ActiveModel.EndUpdate();


			var helper = Helper;
			helper.EnsureCurrentModel();
			// Execution is marked only after the model update closes, and the options are then
			// stored into the task serializer, which must be a
			// DesignCurveConverterTaskSerializerBase.
			helper.EnsureTaskExecution(true);

			//Saving task
			var taskSerializer = (DesignCurveConverterTaskSerializerBase)Helper.TaskSerializer;
			SaveTask(taskSerializer);
		}

		/// <summary>
		/// Ensures that a ref link exists for the curve, creating one when needed.
		/// </summary>
		/// <param name="Curve"></param>
		/// <returns></returns>
		private QuadriRefLink EnsureRefLinkFromCurve(QuadriFeatureItem Curve)
		{
			// The first net element type whose item type is Link decides the type of every created
			// link; without one the method returns null without logging.
			QuadriNetElementTypeSet netElementTypes = Binder.Current.ActiveModel.Project.GetCompleteNetElementTypeSet();
			var netElementType = GetNetElementTypeLink(netElementTypes);
			if (netElementType == null) return null;

			String curveName = Curve.Name;
			if (string.IsNullOrWhiteSpace(curveName))
				curveName = Curve.FeatureTypeName;

			//If there already is an refLink on the design curve, no need to create one,
			//just return the existing one
			QuadriRefLink refLink = null;
            try
            {
                // An existing link found by GetNetElementFromCurve is returned unchanged; the
                // conversion settings only apply when a new one must be built.
                refLink = GetNetElementFromCurve(Curve);
				if (refLink == null)
                {
                    // A read-only curve cannot get a new link, so an error is logged and null
                    // returned.
                    if (Curve.ReadOnly)
                    {
                        UserLog.ErrorFormat(Resources.strFailedToCreateReflinkReadOnly, curveName);
						 return null;
                    }

						QuadriNetElementSet netElements = (QuadriNetElementSet)Binder.Current.ActiveModel.Project.GetEmptyNetElementSet();
						// Every method other than PointsWithChordHeight builds the link from a
						// spacing distance.
						if (Options.ConversionMethod != DesignCurveConversionMethods.PointsWithChordHeight)
						{
							double conversionDistance = Options.ConversionDistance;
							// The distance has a floor of 0.5: a stored 0 or 0.2 becomes 0.5,
							// while 2.0 passes unchanged.
							if (conversionDistance < 0.5)
								conversionDistance = 0.5;

							netElements.CreateFromFeature(Curve, netElementType.NetElementTypeId, conversionDistance);
						}
						else
						{
							double horizontalChordHeight = Options.HorizontalChordHeight;
							double verticalChordHeight = Options.VerticalChordHeight;

							// Both chord heights have a floor of 0.001: the default vertical
							// height 0.01 passes, while 0.0005 becomes 0.001.
							if (horizontalChordHeight < 0.001)
								horizontalChordHeight = 0.001;
							if (verticalChordHeight < 0.001)
								verticalChordHeight = 0.001;

							netElements.CreateFromFeature(Curve, netElementType.NetElementTypeId, horizontalChordHeight, verticalChordHeight);
						}

						// Only the first created net element is used as the link; if it is not a
						// QuadriRefLink the as-cast yields null and Confirm skips the curve.
						if (netElements.Count > 0)
                        {
                            UserLog.InfoFormat(Resources.strCreatedRefLink, curveName);
                            refLink = netElements.GetItem(0) as QuadriRefLink;
                        }
                        else 
                        {
							UserLog.ErrorFormat(Resources.strFailedToCreateReflink, curveName);
						}
                }
            }
            catch (Exception ex)
            {
				// Any exception is reported to both the technical log and the user log with the
				// curve name, and the method returns whatever refLink held, null if nothing was
				// assigned yet.
				Log.ErrorFormat("RefLinkFromDesignCurve, Exption thrown: {0}", ex.Message);
				string text = string.Format(Resources.strFailedToCreateReflink, curveName);
	            text += ": ";
	            text += ex.Message;
				UserLog.Error(text);
			}
			return refLink;
	    }

		/// <summary>
		/// Gets the Nelement Type RefLink
		/// </summary>
		/// <param name="netElementTypes"></param>
		private QuadriNetElementTypeItem GetNetElementTypeLink(QuadriNetElementTypeSet netElementTypes)
		{
            // Types are scanned in set order, so the first Link type wins when several exist.
            for (int i = 0; i < netElementTypes.Count; i++)
			{
                QuadriNetElementTypeItem netElementType = netElementTypes.GetItem(i);
                if (netElementType.NetElementItemType == QuadriNetElementItemType.Link)
                {
                    return netElementType;
                }
            }
            return null;
        }

		/// <summary>
		/// Gets ref link info 
		/// </summary>
		private QuadriRefLink GetNetElementFromCurve(QuadriFeatureItem Curve)
		{
			Helper.EnsureCurrentModel();
			QuadriRefLink refLink = null;

			try
			{
				// The link is read only from the first locational attribute, taken as a list
				// extent, and from that list's first entry, taken as a line extent; no attributes
				// or an empty list yields null.
				QuadriLocationalAttributeSet locationalAttributes = Curve.LocationalAttributes;
				int locationalAttributesCount = locationalAttributes.Count;
				if (locationalAttributesCount == 0)
					return null;

				QuadriListExtentAttribute extentListAttribute = (QuadriListExtentAttribute)locationalAttributes.GetLocationalAttributeAt(0);
				QuadriLocationalAttributeList locationAttributeList = extentListAttribute.List;
				if (locationAttributeList.Count > 0)
				{
					QuadriLineExtentAttribute lineExtentAttr = (QuadriLineExtentAttribute)locationAttributeList.GetLocationalAttributeAt(0);
					refLink = lineExtentAttr.RefLink;
				}
            }
            catch (Exception ex)
			{
				// A cast failure, when the first attribute is of another kind, lands here and is
				// reported to the user; the method then returns null.
				UserLog.Error(ex.ToString());
            }
			return refLink;
		}

		/// <summary>
		/// Set location for a QuadriFeatureItem
		/// </summary>
		/// <param name="featureItem"></param>
		/// <param name="refLink"></param>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <returns></returns>
		private bool SetLocation(QuadriFeatureItem featureItem, QuadriRefLink refLink, double start, double end)
		{
			// A null feature or link returns false before the model is touched.
			if (featureItem == null)
			{
				return false;
			}
			if (refLink == null)
			{
				return false;
			}

			try
			{
				QuadriLocationalAttributeSet locationalAttributes = featureItem.LocationalAttributes;
				QuadriLocationalAttributeTypeSet locationAttributeTypes = featureItem.FeatureType.LocationalAttributeTypes;
				// Each non-null result of CreateLineExtent is a newly added attribute, so every
				// successful call leaves one more line extent on the feature.
				QuadriLineExtentAttribute lineExtentAttribute = CreateLineExtent(locationalAttributes, locationAttributeTypes);

				if (lineExtentAttribute == null)
				{
					return false;
				}

				lineExtentAttribute.RefLink = refLink;
				lineExtentAttribute.Start = start;
				lineExtentAttribute.End = end;
				// The extent covers the given range in both directions; Confirm passes 0 and 1.
				lineExtentAttribute.Direction = QuadriDirection.Both;
			}
			catch (Exception e)
			{
				// Exceptions are logged and rethrown, so they propagate out of Confirm's loop.
				Log.Error(e.ToString());
				throw;
			}

			return true;
		}

		/// <summary>
        /// Creates a new line extent attribute for the first suitable locational attribute type.
        /// </summary>
        /// <param name="locationalAttributes"></param>
        /// <param name="locationAttributeTypes"></param>
        /// <returns></returns>
        private QuadriLineExtentAttribute CreateLineExtent(QuadriLocationalAttributeSet locationalAttributes, QuadriLocationalAttributeTypeSet locationAttributeTypes)
		{      
            // Only the first type whose extent is Line or List decides the result; types of other
            // extent kinds are passed over.
            for (int i = 0; i < locationAttributeTypes.Count; i++)
			{
				QuadriLocationalAttributeType locAttrType = locationAttributeTypes[i];
				switch (locAttrType.ExtentType)
				{
					case QuadriExtentType.Line:
						// A Line type holds one attribute per feature, so an existing one yields
						// null rather than a second.
						if (!locationalAttributes.ContainsLocationalAttribute(locAttrType.Id))
                        {
                            return locationalAttributes.CreateNewLocationalAttribute(locAttrType.Id) as QuadriLineExtentAttribute;
						}
						else
						{
						//Subloc attr already exist
						return null;
					}
					case QuadriExtentType.List:
                        QuadriLocationalAttributeTypeSet subLocAttrTypes = locAttrType.SubLocationalAttributeTypes;
                        // A List type is used only when its first sub-type is a Line extent.
                        if (subLocAttrTypes.Count == 0 || subLocAttrTypes[0].ExtentType != QuadriExtentType.Line)
						{
							return null;
						}

                        QuadriListExtentAttribute listExtentAttribute;
                        // An existing list attribute is reused, so repeated calls append entries
                        // to one list rather than creating new lists.
                        if (locationalAttributes.ContainsLocationalAttribute(locAttrType.Id))
                        {
                            listExtentAttribute = locationalAttributes.GetLocationalAttribute(locAttrType.Id) as QuadriListExtentAttribute;
                        }
                        else
                        {
                            listExtentAttribute = locationalAttributes.CreateNewLocationalAttribute(locAttrType.Id) as QuadriListExtentAttribute;
                        }

                        if (listExtentAttribute == null)
                        {
                            return null;
                        }

                        // Each call appends a new line extent entry to the list.
                        return listExtentAttribute.List.CreateNewLocationalAttribute() as QuadriLineExtentAttribute;
				}
            }
            return null;
        }

		/// <summary>
		/// Saves task
		/// </summary>
		/// <param name="taskSerializer"></param>
		protected void SaveTask(DesignCurveConverterTaskSerializerBase taskSerializer)
		{
			//Saving task
			if (taskSerializer == null)
			{
				throw new ArgumentNullException("taskSerializer");
			}

			// Every value written here is read back by InitializeOptions, including the selection
			// query and the curve counts stored as alignment counts.
			DesignCurveConverterToolOptions toolOptions = this.Options;
       
		    taskSerializer.ConversionMethod = toolOptions.ConversionMethod;
		    taskSerializer.ConversionDistance = toolOptions.ConversionDistance;
		    taskSerializer.IncludeElevation = toolOptions.IncludeElevation;
			taskSerializer.DesignCurveSelection = this.m_DesignCurveSelection.Options.SelectionQuery;
		    taskSerializer.NoOf2DAlignments = toolOptions.NoOf2DCurves;
		    taskSerializer.NoOf3DAlignments = toolOptions.NoOf3DCurves;
		    taskSerializer.HorizontalChordHeight = toolOptions.HorizontalChordHeight;
		    taskSerializer.VerticalChordHeight = toolOptions.VerticalChordHeight;
		    taskSerializer.AlwaysIncludeCurvePointsHorizontalHeight = toolOptions.AlwaysIncludeCurvePointsHorizontalHeight;
		    taskSerializer.AlwaysIncludeCurvePointsVerticalHeight = toolOptions.AlwaysIncludeCurvePointsVerticalHeight;
		}

		/// <summary>
		/// Called when any option value is changed.
		/// </summary>
		protected override void Options_Changed(object sender, EventArgs e)
		{
			//Do nothing
		}

		/// <summary>
		/// Event if Selection has change then calculate the number of curves
		/// </summary>
		private void DesignCurveSelection_Changed(object sender, EventArgs e)
		{	
			try
			{
				List<int> noOfCurves = GetNoOfCurves();
				// Index 0 of the returned list is the 2D count and index 1 the 3D count.
				if (noOfCurves != null && noOfCurves.Count > 1)
				{
					this.Options.NoOf2DCurves = noOfCurves[0];
					this.Options.NoOf3DCurves = noOfCurves[1];
				}
				else
				{
					this.Options.NoOf2DCurves = 0;
					this.Options.NoOf3DCurves = 0;
				}
			}
			catch (Exception ex)
			{
				// Exceptions during the recount are logged at info level only and are not passed
				// to the user log.
				Log.Info("Exception is expeced when tool is not initiated. No problem.",ex);
			}
		}

		/// <summary>
		/// Get the number of 2D and 3D curves from selection
		/// </summary>
		private List<int> GetNoOfCurves() 
		{
			// The list always starts as two zeros, so callers get both entries even when no model
			// is set.
			List<int> curveCounter = new List<int>();
			curveCounter.Add(0);
			curveCounter.Add(0);

			if (m_DesignCurveSelection.Options.CurrentModel == null) 
			{
				return curveCounter;	
			}
			//RunCurrentQuery(true) to get selection from selection manager
			QuadriFeatureSet designCurveSet = m_DesignCurveSelection.Options.RunCurrentQuery(true);
			List<int> featureSetIdList = designCurveSet.GetFeaturesIdList();
			for (int i = 0; i < featureSetIdList.Count; i++) 
			{
				QuadriFeatureItem curveItem = designCurveSet.GetItemFromID(featureSetIdList[i]);
				QuadriSpatialAttributeSet spatialAttrbSet = curveItem.SpatialAttributes;
				if (spatialAttrbSet != null) 
				{
					// Only the first spatial attribute is inspected, and the checks run in order:
					// design 3D, design 2D, plain 3D, plain 2D.
					QuadriDesignCurve3DAttribute curveDesign3DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
					QuadriDesignCurve2DAttribute curveDesign2DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriDesignCurve2DAttribute;
					QuadriCurve3DAttribute curve3DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriCurve3DAttribute;
					QuadriCurve2DAttribute curve2DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriCurve2DAttribute;
					// Example: a design 3D curve with 4 horizontal and 2 vertical segments adds 1
					// to the 3D count; with 4 horizontal and 0 vertical it adds 1 to the 2D count;
					// with 0 horizontal it is not counted.
					if (curveDesign3DAttrb != null) 
					{
						int noOfHorSegments = curveDesign3DAttrb.DesignCurve.HorizontalSegments.Count;
						int noOfVerSegments = curveDesign3DAttrb.DesignCurve.VerticalSegments.Count;

						if (noOfHorSegments > 0 && noOfVerSegments > 0)
						{
							curveCounter[1] += 1;
						}
						else if (noOfHorSegments > 0 && noOfVerSegments == 0)
						{
							curveCounter[0] += 1;
						}
					}
					else if (curveDesign2DAttrb != null) 
					{
						if (curveDesign2DAttrb.DesignCurve.HorizontalSegments.Count > 0)
						{
							curveCounter[0] += 1;
						}
					}
					else if (curve3DAttrb != null) 
					{
						// Plain 3D curves, like plain 2D ones, are counted as 2D.
						curveCounter[0] += 1;
					}
					else if (curve2DAttrb != null) 
					{
						curveCounter[0] += 1;
					}
				}
			}
			return curveCounter;
		}

		/// <summary>
		/// Get the curves set from selection
		/// </summary>
		private List<QuadriFeatureItem> GetCurves(QuadriFeatureSet featureSet)
		{
			List<QuadriFeatureItem> curves = new List<QuadriFeatureItem>();
			List<int> featureSetIdList = featureSet.GetFeaturesIdList();
			for (int i = 0; i < featureSetIdList.Count; i++)
			{
				QuadriFeatureItem curveItem = featureSet.GetItemFromID(featureSetIdList[i]);
				QuadriSpatialAttributeSet spatialAttrbSet = curveItem.SpatialAttributes;
				if (spatialAttrbSet != null)
				{
					// The same checks as GetNoOfCurves pick exactly the curves it counts: design
					// curves with at least one horizontal segment and any plain 2D or 3D curve,
					// judged by the first spatial attribute.
					QuadriDesignCurve3DAttribute curveDesign3DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
					QuadriDesignCurve2DAttribute curveDesign2DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriDesignCurve2DAttribute;
					QuadriCurve3DAttribute curve3DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriCurve3DAttribute;
					QuadriCurve2DAttribute curve2DAttrb = spatialAttrbSet.GetAttributeAt(0) as QuadriCurve2DAttribute;
					if (curveDesign3DAttrb != null)
					{
						if (curveDesign3DAttrb.DesignCurve.HorizontalSegments.Count > 0)
						{
							curves.Add(curveItem);
						}
					}
					else if (curveDesign2DAttrb != null)
					{
						if (curveDesign2DAttrb.DesignCurve.HorizontalSegments.Count > 0)
						{
							curves.Add(curveItem);
						}
					}
					else if (curve3DAttrb != null)
					{
						curves.Add(curveItem);
					}
					else if (curve2DAttrb != null)
					{
						curves.Add(curveItem);
					}
				}
			}
			return curves;
		}

		#endregion - - - - - - Overrides - - - - - -

		#region - - - - - - private/protected methods - - - - - -

		/// <summary>
		/// The logger is created lazily on first use and shared by all instances; GetCurrentMethod
		/// inside the getter resolves to this base class, so derived tools log under its name.
		/// </summary>
		private static ILog m_Log;
        private static ILog Log
        {
            get
            {
                if (m_Log == null)
                {
                    m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return m_Log;
            }
        }
       
        /// <summary>
        /// Same lazy, shared pattern for the user log that receives the per-curve success and
        /// failure messages.
        /// </summary>
        private static IUserLog m_UserLog;
        private static IUserLog UserLog
        {
            get
            {
                if (m_UserLog == null)
                {
                    m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return m_UserLog;
            }
        }
        #endregion
    }
}
