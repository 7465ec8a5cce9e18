/*
 * Lets the user pick a top and a bottom set of surfaces through two feature-query subtools, then
 * on confirm builds either a region polygon or intersection line strings from them through the
 * volume service. Enter points both query tools and the tool options at the same current model, so
 * the queries run in Confirm work against that model. SetupSubTools registers the two query tools
 * as subtools of this tool.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Beldalio.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	/// <summary>
	/// Verb and UI controller for tool performing a 'TIN Intersection' task.
	/// </summary>
	public class TinIntersectionTool : AttachedProjectFileToolBase
	{
		/// <summary>
		/// Query tool for the upper surfaces; the string passed in is its tool ID.
		/// </summary>
		readonly FeatureQueryTool m_TopSurfaceQueryTool = new FeatureQueryTool("TopSurfaceSelection");
		/// <summary>
		/// Query tool for the lower surfaces, kept separate so the two sets can be chosen
		/// independently.
		/// </summary>
		readonly FeatureQueryTool m_BottomSurfaceQueryTool = new FeatureQueryTool("BottomSurfaceSelection");

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="TinIntersectionTool"/>
		/// class.
		/// </summary>
		public TinIntersectionTool() : base(new TinIntersectionToolOptions())
		{
			// Changes to either query's options go to the same handler.
			m_TopSurfaceQueryTool.Options.Changed += FeatureQuery_Changed;
			m_BottomSurfaceQueryTool.Options.Changed += FeatureQuery_Changed;
		}

		private void OnOptionsChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Create a task serializer from the current verb options.
		/// </summary>
		/// <returns>Task serializer.</returns>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			return new TinIntersectionTaskSerializer();
		}

		/// <summary>
		/// Initialize the verb options from a task serializer.
		/// </summary>
		/// <param name="taskSerializer">Task serializer.</param>
		protected override void InitializeOptions(TaskSerializerBase taskSerializer)
		{

		}

		/// <summary>
		/// The verb offered by this controller.
		/// </summary>
		/// <value>The verb.</value>
		public override TaskPerformerVerb Verb { get; }

		/// <summary>
		/// Sets the model and applies the selection between BeginUpdate and EndUpdate, so these
		/// option changes are grouped into one update.
		/// </summary>
		void InitializeFeatureQueryTool(FeatureQueryTool featureQueryTool, QuadriModel qModel, QuadriSelection qSelection)
		{
			featureQueryTool.Options.BeginUpdate();
			featureQueryTool.Options.CurrentModel = qModel;
			SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(qSelection, featureQueryTool.Options, qModel, Helper.CurrentTaskDefinition);
			featureQueryTool.Options.EndUpdate();
		}
		private void FeatureQuery_Changed(object sender, EventArgs e)
		{

		}

		protected override void Options_Changed(object sender, EventArgs e)
		{
			base.Options_Changed(sender, e);
		}

		/// <summary>
		/// The base confirm runs first; the two surface sets are only queried and handed to the
		/// volume service after it.
		/// </summary>
		protected override void Confirm(ref bool doConfirm)
		{
			base.Confirm(ref doConfirm);

			var setOfTopSurf = m_TopSurfaceQueryTool.Options.RunCurrentQuery(true);
			var setOfBottSurf = m_BottomSurfaceQueryTool.Options.RunCurrentQuery(true);

			// Polygon or LineString?
			if (Options.OutputType_ == TinIntersectionToolOptions.OutputType.Polygon)
				VolumeServiceWrapper.CreateRegionFromSurfaces(setOfTopSurf, setOfBottSurf, this.Options.SelectedFeatureType);
			else
				VolumeServiceWrapper.CreateIntersectionLineStringFromSurfaces(setOfTopSurf, setOfBottSurf, this.Options.SelectedFeatureType);
		}

		public TinIntersectionToolOptions Options
		{
			get { return (TinIntersectionToolOptions)base.Options; }
		}
		protected override void Enter()
		{
			QuadriModel qModel = Helper.EnsureCurrentModel();
			m_TopSurfaceQueryTool.Options.CurrentModel = qModel;
			m_BottomSurfaceQueryTool.Options.CurrentModel = qModel;
			Options.CurrentModel = qModel;
		}
		protected override void SetupSubTools(IList<ToolBase> subTools)
		{
			// Top is added before bottom, which fixes their order in the subtool list.
			subTools.Add(m_TopSurfaceQueryTool);
			subTools.Add(m_BottomSurfaceQueryTool);
		}
	}
}
