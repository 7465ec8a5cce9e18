/*
 * Keeps the settings for reading drawing data in two forms: sub-option objects grouped by topic,
 * and flat fields that mirror some of their values. UpdateSettingsFromSubOptions copies sub-option
 * values into the flat fields. The flat properties therefore match the sub-options only as of its
 * last call, and setting a flat property never writes back. Assign copies only base state and
 * sub-options between instances.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Tools;
using System;
using System.Collections.Generic;
namespace Cyvovo.Novapoint.ImportExport
{
	public class ReadOptions : ReadOptionsBase
	{
		#region Private fields and constructors
		/// <summary>
		/// Flat copies of sub-option values, filled by UpdateSettingsFromSubOptions; the layer list
		/// field further down belongs to the same group.
		/// </summary>
		private bool m_IgnoreHiddenLayers;
		private bool m_IgnoreFrozenLayers;
		private bool m_IgnoreLockedLayers;
		private bool m_ReadPaperspace;
		private bool m_IgnoreUcs;
		private bool m_PromptUcs;
		private bool m_ExplodeBlock;
		private bool m_ExplodeXrefs;
		private bool m_CreateSurfaceFromClosedPolylines;
		private SurfaceOptions.MergeFaceOptions m_Merge3dFaces;
		private bool m_IgnoreLayerZero;
		private bool m_IgnoreOrigin;
		private bool m_useTriangulation;
		private bool m_explodeSolidBeforeConvertToTriangle;
		private double m_maxFacetEdgeLength;
		private double m_normalTolerance;
		private int m_pointsPerEdge;
		private short m_betweenKnots;
		/// <summary>
		/// Sub-options are created with the instance, so they are non-null after construction;
		/// their getters hand out these same objects for callers to change in place.
		/// </summary>
		protected LayerSettingsOptions m_LayerSettingsOption = new LayerSettingsOptions();
		protected IgnoreFeaturesOptions m_IgnoreFeaturesOption = new IgnoreFeaturesOptions();
		protected PaperspaceOptions m_PaperspaceOption = new PaperspaceOptions();
		protected UcsOptions m_UcsOption = new UcsOptions();
		protected BlocksOptions m_BlocksOption = new BlocksOptions();
		protected SurfaceOptions m_ClosedPolylinesOption = new SurfaceOptions();
		protected TriangulationOptions m_triangulateOption = new TriangulationOptions();
		protected MeasurementOptions m_measureOpt = new MeasurementOptions();
		protected SolidOptions m_solidOpt = new SolidOptions();
		protected PointImportOptions m_pointOpt = new PointImportOptions();
		#endregion

		#region Constructor
		/// <summary>
		/// Syncs the flat fields from the freshly created sub-options so both forms start from the
		/// same values.
		/// </summary>
		public ReadOptions()
		{
			UpdateSettingsFromSubOptions();
		}

		/// <summary>
		/// This constructor does not call UpdateSettingsFromSubOptions, so the copy's flat fields
		/// and layer list keep their defaults (false, zero or null) until it is called.
		/// </summary>
		public ReadOptions(ReadOptions other)
		{
			base.Assign(other);
			Assign(other);
		}

		/// <summary>
		/// Calls Assign on each of this instance's own sub-option objects, so their identity is
		/// kept; flat fields and the layer list are left as they were.
		/// </summary>
		public void Assign(ReadOptions other)
		{
			base.Assign(other);
			m_LayerSettingsOption.Assign(other.m_LayerSettingsOption);
			m_IgnoreFeaturesOption.Assign(other.m_IgnoreFeaturesOption);
			m_PaperspaceOption.Assign(other.m_PaperspaceOption);
			m_UcsOption.Assign(other.m_UcsOption);
			m_BlocksOption.Assign(other.m_BlocksOption);
			m_ClosedPolylinesOption.Assign(other.m_ClosedPolylinesOption);
			m_triangulateOption.Assign(other.m_triangulateOption);
			m_measureOpt.Assign(other.m_measureOpt);
			m_solidOpt.Assign(other.m_solidOpt);
			m_pointOpt.Assign(other.m_pointOpt);
		}
		#endregion

		#region Dispose
		public override void Dispose()
		{

		}
		#endregion

		#region Public methods
		/// <summary>
		/// Besides what base.Reset does, only the point sub-option is reset here; the flat fields
		/// are left unchanged.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			m_pointOpt.Reset();
		}
		#endregion

		/// <summary>
		/// Null until UpdateSettingsFromSubOptions or the Layers setter supplies a list; the
		/// lookups below treat null as no layers.
		/// </summary>
		private List<Layer> m_Layers = null;

		/// <summary>
		/// Searches by handle first, then by name; a name match gets the handle written onto it so
		/// later lookups hit on the first search. For example, with handle 42 and name "Road", the
		/// first call misses by handle, finds "Road" by name and sets its Handle to 42; the next
		/// call returns it from the handle search. Returns null when the list is null or neither
		/// search matches.
		/// </summary>
		public Layer GetLayer(ulong handle, string layerName)
		{
			if (m_Layers != null)
			{
				Layer layer = m_Layers.Find(l => l.Handle == handle);
				if (layer != null)
					return layer;
				else
				{
					layer = m_Layers.Find(l => l.LayerName == layerName);
					if (layer != null)
						layer.Handle = handle;
		
					return layer;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Case-sensitive exact name match; a null list counts as no match.
		/// </summary>
		private bool HasLayer(string layername)
		{
			if (m_Layers != null)
			{
				Layer found = m_Layers.Find(delegate (Layer layer) { return layer.LayerName.Equals(layername); });
				if (found != null)
					return true;
			}
			return false;
		}

		#region others
		public LayerSettingsOptions LayerSettingsOption { get { return m_LayerSettingsOption; } }
		public IgnoreFeaturesOptions IgnoreFeaturesOption { get { return m_IgnoreFeaturesOption; } }
		public PaperspaceOptions PaperspaceOption { get { return m_PaperspaceOption; } }
		public UcsOptions UcsOption { get { return m_UcsOption; } }
		public BlocksOptions BlocksOption { get { return m_BlocksOption; } }
		public SurfaceOptions ClosedPolylinesOption { get { return m_ClosedPolylinesOption; } }
		public TriangulationOptions TriangulateOption { get { return m_triangulateOption; } }
		public MeasurementOptions MeasureOpt { get { return m_measureOpt; } }
		public SolidOptions SolidOpt { get { return m_solidOpt; } }
		public PointImportOptions PointOpt { get { return m_pointOpt; } }
		#endregion

		/// <summary>
		/// Calls the base version first, then takes over the list from LayerSettingsOption.Layers
		/// and the current sub-option values. Call it after changing a sub-option, because the flat
		/// properties read only the flat fields; any flat value set directly is overwritten here.
		/// </summary>
		public void UpdateSettingsFromSubOptions()
		{
			base.UpdateSettingsFromSubOptions();
			m_Layers = LayerSettingsOption.Layers;
			m_IgnoreHiddenLayers = LayerSettingsOption.IgnoreHiddenLayers;
			m_IgnoreFrozenLayers = LayerSettingsOption.IgnoreFrozenLayers;
			m_IgnoreLockedLayers = LayerSettingsOption.IgnoreLockedLayers;

			m_ReadPaperspace = PaperspaceOption.ReadPaperspace;

			m_IgnoreUcs = UcsOption.IgnoreUcs;
			m_PromptUcs = UcsOption.PromptUcs;

			m_ExplodeBlock = BlocksOption.Blocks;
			m_ExplodeXrefs = BlocksOption.ExplodeXrefs;

			m_CreateSurfaceFromClosedPolylines = ClosedPolylinesOption.ClosedPolylines;
			m_Merge3dFaces = ClosedPolylinesOption.MergeFaces;

			m_IgnoreLayerZero = IgnoreFeaturesOption.IgnoreLayerZero;
			m_IgnoreOrigin = IgnoreFeaturesOption.IgnoreEntitiesInOrigin;

			m_useTriangulation = SolidOpt.UseTriangulation;
			m_explodeSolidBeforeConvertToTriangle = SolidOpt.ExplodeSolidBeforeConvertToTriangle;
			m_maxFacetEdgeLength = SolidOpt.MaxFacetEdgeLength;
			m_normalTolerance = SolidOpt.NormalTolerance;
			m_pointsPerEdge = SolidOpt.PointsPerEdge;
			m_betweenKnots = SolidOpt.BetweenKnots;
		}

		/// <summary>
		/// The setter replaces only this instance's list; the layer settings sub-option is not
		/// updated.
		/// </summary>
		public List<Layer> Layers
		{
			get
			{
				return m_Layers;
			}
			set
			{
				m_Layers = value;
			}
		}

		public bool IgnoreHiddenLayers
		{
			get
			{
				return m_IgnoreHiddenLayers;
			}
			set
			{
				m_IgnoreHiddenLayers = value;
			}
		}

		public bool IgnoreFrozenLayers
		{
			get
			{
				return m_IgnoreFrozenLayers;
			}
			set
			{
				m_IgnoreFrozenLayers = value;
			}
		}

		public bool IgnoreLockedLayers
		{
			get
			{
				return m_IgnoreLockedLayers;
			}
			set
			{
				m_IgnoreLockedLayers = value;
			}
		}

		public bool ReadPaperspace
		{
			get
			{
				return m_ReadPaperspace;
			}
			set
			{
				m_ReadPaperspace = value;
			}
		}

		public bool IgnoreUcs
		{
			get
			{
				return m_IgnoreUcs;
			}
			set
			{
				m_IgnoreUcs = value;
			}
		}

		public bool PromptUcs
		{
			get
			{
				return m_PromptUcs;
			}
			set
			{
				m_PromptUcs = value;
			}
		}

		public bool ExplodeBlock
		{
			get
			{
				return m_ExplodeBlock;
			}
			set
			{
				m_ExplodeBlock = value;
			}
		}

		public bool ExplodeXrefs
		{
			get
			{
				return m_ExplodeXrefs;
			}
			set
			{
				m_ExplodeXrefs = value;
			}
		}

		public bool CreateSurfaceFromClosedPolylines
		{
			get
			{
				return m_CreateSurfaceFromClosedPolylines;
			}
			set
			{
				m_CreateSurfaceFromClosedPolylines = value;
			}
		}

		public SurfaceOptions.MergeFaceOptions Merge3dFaces
		{
			get
			{
				return m_Merge3dFaces;
			}
			set
			{
				m_Merge3dFaces = value;
			}
		}

		public bool IgnoreLayerZero
		{
			get
			{
				return m_IgnoreLayerZero;
			}
			set
			{
				m_IgnoreLayerZero = value;
			}
		}

		public bool IgnoreOrigin
		{
			get
			{
				return m_IgnoreOrigin;
			}
			set
			{
				m_IgnoreOrigin = value;
			}
		}

		public bool UseTriangulation
		{
			get
			{
				return m_useTriangulation;
			}
			set
			{
				m_useTriangulation = value;
			}
		}

		public bool ExplodeSolidBeforeConvertToTriangle
		{
			get
			{
				return m_explodeSolidBeforeConvertToTriangle;
			}
			set
			{
				m_explodeSolidBeforeConvertToTriangle = value;
			}
		}

		/// <summary>
		/// Solid settings copied from SolidOpt; setting them here does not change SolidOpt.
		/// </summary>
		public double MaxFacetEdgeLength
		{
			get
			{
				return m_maxFacetEdgeLength;
			}
			set
			{
				m_maxFacetEdgeLength = value;
			}
		}

		public double NormalTolerance
		{
			get
			{
				return m_normalTolerance;
			}
			set
			{
				m_normalTolerance = value;
			}
		}

		public short BetweenKnots
		{
			get
			{
				return m_betweenKnots;
			}
			set
			{
				m_betweenKnots = value;
			}
		}

		public int PointsPerEdge
		{
			get
			{
				return m_pointsPerEdge;
			}
			set
			{
				m_pointsPerEdge = value;
			}
		}
	}
}
