/*
 * Exposes the settings of a GeoSuiteGOM task as typed properties stored through the
 * TaskSerializerBase helpers, each keyed by one of the static TaskPropertyDefinition objects
 * below. SetupDefinition registers those definitions, in a fixed order, into the task type
 * definition that InitializeDefinition returns. Nullable accessors return null when nothing is
 * stored, while Medium, MediumText and Phase fall back to defaults. One static coordinate system
 * is shared by every instance and is handed over whenever the selected area is stored, so it has
 * to be assigned before that area.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.IO.Properties;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO.GOMToolScope
{
	public class GOMTaskSerializer : TaskSerializerBase, IPhase
	{
		/// <summary>
		/// Passed as the type tag of the TaskTypeDefinition built in SetupDefinition.
		/// </summary>
		public const string TAG = "GeoSuiteGOM";

		/// <summary>
		/// Static, so every instance shares the same definition objects; the arguments are the
		/// property key, the resource caption and description, the value type and two flags.
		/// </summary>
		protected static readonly TaskPropertyDefinition SelectedExtrudedSurfaces = new TaskPropertyDefinition("SELECTEDEXTRUDEDSURFACES", Resources.GEOSUITE_GOM_EXTRUDINGSURFACES_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_EXTRUDEDSURFACES_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery, true, false);
		protected static readonly TaskPropertyDefinition SelectTopGOMSurface = new TaskPropertyDefinition("SELECTEDTOPGOMSURFACE", Resources.GEOSUITE_GOM_TOPSURFACESELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_TOPSURFACESELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery, true, false);
		protected static readonly TaskPropertyDefinition SelectBottomGOMSurface = new TaskPropertyDefinition("SELECTEDBOTTOMGOMSURFACE", Resources.GEOSUITE_GOM_BOTTOMSURFACESELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_BOTTOMSURFACESELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery, true, false);
		protected static readonly TaskPropertyDefinition SelectedGlobalAttributteTypeId = new TaskPropertyDefinition("SELECTEDGLOBALATTRIBUTTETYPEID", Resources.GEOSUITE_GOM_GLOBALATTRIBUTETYPEIDSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_GLOBALATTRIBUTETYPEIDSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true, true);
		protected static readonly TaskPropertyDefinition SelectedMedium = new TaskPropertyDefinition("MEDIUM", Resources.MEDIUM_PROPERTY_CAPTION, Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, false);
		protected static readonly TaskPropertyDefinition SelectedPhase = new TaskPropertyDefinition("PHASE", Resources.PHASE_PROPERTY_CAPTION, Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String, true, true);
		protected static readonly TaskPropertyDefinition SelectedMediumText = new TaskPropertyDefinition("MEDIUMTEXT", Resources.MEDIUM_PROPERTY_CAPTION, Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String, true, true);
		protected static readonly TaskPropertyDefinition SelectedOutputFeatureTypeId = new TaskPropertyDefinition("SELECTEDOUTPUTFEATURETYPEID", Resources.GEOSUITE_GOM_OUTPUTFEATURETYPEIDSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_OUTPUTFEATURETYPEIDSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true, true);
		protected static readonly TaskPropertyDefinition SelectedResolution = new TaskPropertyDefinition("SELECTEDRESOLUTION", Resources.GEOSUITE_GOM_RESOLUTIONSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_RESOUTIONSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Double, true, true);
		protected static readonly TaskPropertyDefinition SelectedBoreHoleTypeId = new TaskPropertyDefinition("SELECTEDBOREHOLETYPEID", Resources.GEOSUITE_GOM_BOREHOLETYPEIDSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_BOREHOLETYPEIDSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true, true);
		protected static readonly TaskPropertyDefinition SelectedBaseSurfaceTypeId = new TaskPropertyDefinition("SELECTEDBASESURFACETYPEID", Resources.GEOSUITE_GOM_BASESURFACETYPEIDSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_BASESURFACETYPEIDSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true, true);
		protected static readonly TaskPropertyDefinition SelectedUnspecifiedLandCoverAreaTypeId = new TaskPropertyDefinition("SELECTEDUNSPECIFIEDLANDCOVERAREATYPEID", Resources.GEOSUITE_GOM_UNSPECIFIEDLANDCOVERAREATYPEIDSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_UNSPECIFIEDLANDCOVERAREATYPEIDSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true, true);
		protected static readonly TaskPropertyDefinition SelectedLayerClassificationTypeID = new TaskPropertyDefinition("SELECTEDLAYERCLASSIFICATIONTYPEID", Resources.GEOSUITE_GOM_LAYERCLASSIFICATIONTYPEIDSELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_LAYERCLASSIFICATIONIDSELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true, true);
		protected static readonly TaskPropertyDefinition SelectedDrawingRule = new TaskPropertyDefinition("SELECTEDDRAWINGRULE", Resources.GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_DRAWINGRULESELECTED_PROPERTY_DESCRIPTION, TaskPropertyType.String, true, true);
		protected static readonly TaskPropertyDefinition UserSelectedArea = new TaskPropertyDefinition("USERSELECTEDAREA", Resources.GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_CAPTION, Resources.GEOSUITE_GOM_USERSELECTEDAREA_PROPERTY_DESCRIPTION, TaskPropertyType.LineString2D, true, false);

		/// <summary>
		/// Static rather than per instance: assigning CRS on any GOMTaskSerializer changes it for
		/// all of them, including the value that SelectedArea's setter passes on.
		/// </summary>
		protected static CoordinateSystemID m_crs;

		/// <summary>
		/// Delegates to SetupDefinition, which builds the definition from the static property
		/// definitions only and needs no instance state.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			return SetupDefinition();
		}

		/// <summary>
		/// Plain wrapper over the shared static field, with no validation and no effect on values
		/// already stored.
		/// </summary>
		public CoordinateSystemID CRS
		{
			get => GetCRS();
			set => SetCRS(value);
		}

		private void SetCRS(CoordinateSystemID crs)
		{
			m_crs = crs;
		}

		private CoordinateSystemID GetCRS()
		{
			return m_crs;
		}

		/// <summary>
		/// Input Surface Selection for Extruding to GOM surface
		/// </summary>
		public QuadriFeatureQuery ExtrudedSurfaces
		{
			get => GetSelectionProperty(SelectedExtrudedSurfaces);
			set => SetSelectionProperty(SelectedExtrudedSurfaces, value);
		}

		/// <summary>
		/// Input Selection Query for Top GOMSurface
		/// </summary>
		public QuadriFeatureQuery TopGOMSurface
		{
			get => GetSelectionProperty(SelectTopGOMSurface);
			set => SetSelectionProperty(SelectTopGOMSurface, value);
		}

		/// <summary>
		/// Input Selection Query for Bottom GOMSurface
		/// </summary>
		public QuadriFeatureQuery BottomGOMSurface
		{
			get => GetSelectionProperty(SelectBottomGOMSurface);
			set => SetSelectionProperty(SelectBottomGOMSurface, value);
		}

		/// <summary>
		/// Input UseSelected Area
		/// </summary>
		public LineString2D SelectedArea
		{
			get => GetLineStringProperty(UserSelectedArea);
			// The current static CRS is stored along with the line string, so CRS must be assigned
			// before SelectedArea or the area is saved with whatever system was set last.
			set => SetLineStringProperty(UserSelectedArea, value, m_crs);
		}

		public string DrawingRule
		{
			get => GetStringProperty(SelectedDrawingRule);
			set => SetStringProperty(SelectedDrawingRule, value);
		}

		/// <summary>
		/// Selected Type of GOMGenererated Surface
		/// </summary>
		public int? BaseSurfaceTypeId
		{
			get => GetIntegerProperty(SelectedBaseSurfaceTypeId);
			// The setter reads value.Value, so assigning null throws InvalidOperationException
			// instead of clearing the property; the other int? and double? setters below behave
			// the same way.
			set => SetIntegerProperty(SelectedBaseSurfaceTypeId, value.Value);
		}

		/// <summary>
		/// Selected Type of GOMGenererated LandCoverArea
		/// </summary>
		public int? UnspecifiedLandCoverAreaTypeId
		{
			get => GetIntegerProperty(SelectedUnspecifiedLandCoverAreaTypeId);
			set => SetIntegerProperty(SelectedUnspecifiedLandCoverAreaTypeId, value.Value);
		}

		/// <summary>
		/// Selected Type of Ground Classification
		/// </summary>
		public int? LayerClassificationTypeID
		{
			get => GetIntegerProperty(SelectedLayerClassificationTypeID);
			set => SetIntegerProperty(SelectedLayerClassificationTypeID, value.Value);
		}

		/// <summary>
		/// Selected Type of GOM Generated BoreHoles
		/// </summary>
		public int? BoreHoleTypeId
		{
			get => GetIntegerProperty(SelectedBoreHoleTypeId);
			set => SetIntegerProperty(SelectedBoreHoleTypeId, value.Value);
		}

		public int? OutputFeatureTypeId
		{
			get => GetIntegerProperty(SelectedOutputFeatureTypeId);
			set => SetIntegerProperty(SelectedOutputFeatureTypeId, value.Value);
		}

		public double? Resolution
		{
			get => GetDoubleProperty(SelectedResolution);
			set => SetDoubleProperty(SelectedResolution, value.Value);
		}

		public int? GlobalAttributteTypeId
		{
			get => GetIntegerProperty(SelectedGlobalAttributteTypeId);
			set => SetIntegerProperty(SelectedGlobalAttributteTypeId, value.Value);
		}

		public int Medium
		{
			// An unset medium reads as 0, so an unset value and an explicit 0 look the same.
			get => GetIntegerProperty(SelectedMedium) ?? 0;
			set => SetIntegerProperty(SelectedMedium, value);
		}

		public string MediumText
		{
			// Unset text reads as an empty string, so callers get no null from here.
			get => GetStringProperty(SelectedMediumText) ?? "";
			set => SetStringProperty(SelectedMediumText, value);
		}

		// IPhase implementation
		public string Phase
		{
			// When no phase is stored, the getter returns the description text of
			// QuadriPhaseAttributeEnumType.Construction, so an unset phase never comes back null.
			get => GetStringProperty(SelectedPhase) ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Construction);
			set => SetStringProperty(SelectedPhase, value);
		}

		private static TaskTypeDefinition SetupDefinition()
		{
			// Created with an empty property array and version 1.10; the definitions are then
			// added one at a time in the order below.
			var typeDefinition = new TaskTypeDefinition(TAG, Resources.GOMTaskSerializer_NAME, Resources.GOMTaskSerializer_DESCRIPTION, ConfigurationResources.GOM_16, new TaskPropertyDefinition[] { }, null, version: new System.Version(1, 10));
			typeDefinition.AddProperty(SelectTopGOMSurface);
			typeDefinition.AddProperty(SelectBottomGOMSurface);
			typeDefinition.AddProperty(SelectedExtrudedSurfaces);
			typeDefinition.AddProperty(SelectedGlobalAttributteTypeId);
			typeDefinition.AddProperty(SelectedMedium);
			typeDefinition.AddProperty(SelectedPhase);
			typeDefinition.AddProperty(SelectedMediumText);
			typeDefinition.AddProperty(SelectedOutputFeatureTypeId);
			typeDefinition.AddProperty(SelectedResolution);
			typeDefinition.AddProperty(SelectedBoreHoleTypeId);
			typeDefinition.AddProperty(SelectedBaseSurfaceTypeId);
			typeDefinition.AddProperty(SelectedUnspecifiedLandCoverAreaTypeId);
			typeDefinition.AddProperty(SelectedLayerClassificationTypeID);
			typeDefinition.AddProperty(SelectedDrawingRule);

			return typeDefinition;
		}
	}
}
