/*
 * Tool for drawing new reference links, backed by a DrawRefLinkInteractionController that holds
 * all of its state. Every property reads and writes straight through to that controller, so the
 * values set on the tool are exactly what the drawing interaction sees. Constructors either take a
 * controller or create a fresh one, and may seed start date, part type, topology level and
 * geometry type.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
	public class NewLinkTool : InteractionTool
	{
		/// <summary>
		/// The setters below write through InteractionController, which returns the controller
		/// passed to the base constructor here.
		/// </summary>
		public NewLinkTool(string toolId, string modusText, QuadriRefLinkPartType refLinkPartType,
		                   int topologyLevel, int geometryObjectType, QuadriDateTime startDate, DrawRefLinkInteractionController interactionCtrl) :
			base(toolId, modusText, interactionCtrl)
		{
			TopologyLevel = topologyLevel;
			RefLinkPartType = refLinkPartType;
			StartDate = startDate;
			GeometryObjectType = geometryObjectType;
		}

		public NewLinkTool(string toolId, string modusText, QuadriRefLinkPartType refLinkPartType,
		                   int topologyLevel, int geometryObjectType, QuadriDateTime startDate) :
			base(toolId, modusText, new DrawRefLinkInteractionController())
		{
			TopologyLevel = topologyLevel;
			RefLinkPartType = refLinkPartType;
			StartDate = startDate;
			GeometryObjectType = geometryObjectType;
		}

		public NewLinkTool(string toolId, string modusText, DrawRefLinkInteractionController interactionController) :
			base(toolId, modusText, interactionController)
		{
		}

		/// <summary>
		/// This is the only constructor taking just two strings, so it is the one that reflective
		/// creation with two string arguments matches. It starts with a new controller.
		/// </summary>
		public NewLinkTool(string toolId, string modusText) : base(toolId, modusText, new DrawRefLinkInteractionController())
		{
			
		}

		/// <summary>
		/// Typed view of the controller handed to the base constructor; every property below goes
		/// through it.
		/// </summary>
		public DrawRefLinkInteractionController InteractionController => base.InteractionController as DrawRefLinkInteractionController;

	    public QuadriDateTime StartDate {
			get { return InteractionController.StartDate; }
			set { InteractionController.StartDate = value; }
		}
		
		public QuadriRefLinkPartType RefLinkPartType {
			get { return InteractionController.RefLinkPartType; }
			set { InteractionController.RefLinkPartType = value; }
		}

		public int TopologyLevel {
			get { return InteractionController.TopologyLevel; }
			set { InteractionController.TopologyLevel = value; }
		}

		public int GeometryObjectType {
			get { return InteractionController.GeometryObjectType; }
			set { InteractionController.GeometryObjectType = value; }
		}

		public int QualityMethod {
			get { return InteractionController.QualityMethod; }
			set { InteractionController.QualityMethod = value; }
		}

		public double QualityAccuracy {
			get { return InteractionController.QualityAccuracy; }
			set { InteractionController.QualityAccuracy = value; }
		}

		/// <summary>
		/// Exposed as double but stored as int on the controller, so the setter truncates toward
		/// zero: 3.9 becomes 3 and -2.5 becomes -2.
		/// </summary>
		public double DetailedLevelTypeId {
			get { return InteractionController.DetailedLevelTypeId; }
			set { InteractionController.DetailedLevelTypeId = (int)value; }
		}

		/// <summary>
		/// Truncates in the same way as DetailedLevelTypeId; for example, 7.8 is stored as 7.
		/// </summary>
		public double CategoryTypeId {
			get { return InteractionController.CategoryTypeId; }
			set { InteractionController.CategoryTypeId = (int)value; }
		}

		public string Lane {
			get	{ return InteractionController.Lane; }
			set	{ InteractionController.Lane = value; }
		}
	}
}
