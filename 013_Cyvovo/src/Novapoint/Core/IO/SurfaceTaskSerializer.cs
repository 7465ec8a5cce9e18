using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Base class for task serializers that create or modify a surface.
	/// </summary>
	public abstract class SurfaceTaskSerializer : TaskSerializerBase, IPhase
	{
		#region Constants

		/// <summary>
		/// These static definitions are shared across all subclasses and are added to each
		/// subclass's definition in SetupDefinition.
		/// </summary>
		private static readonly 
			TaskPropertyDefinition m_FeatureTypeIdPropDef = new TaskPropertyDefinition(
				"FEATURETYPEID", Resources.FEATURETYPEID_PROPERTY_CAPTION,
				Resources.FEATURETYPEID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
		private static readonly TaskPropertyDefinition m_Phase = new TaskPropertyDefinition("PHASE",
																		 Resources.PHASE_PROPERTY_CAPTION, Resources.PHASE_PROPERTY_DESCRIPTION,
																		 TaskPropertyType.String);
		/// <summary>
		/// The input features prop def
		/// </summary>
		protected static readonly TaskPropertyDefinition InputFeaturesPropDef
			= new TaskPropertyDefinition("INPUTFEATURES", Resources.INPUTFEATURES_3D_PROPERTY_CAPTION,
			                             Resources.INPUTFEATURES_3D_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
		/// <summary>
		/// The inner boundaries2 d prop def
		/// </summary>
		protected static readonly TaskPropertyDefinition InnerBoundaries2DPropDef
			= new TaskPropertyDefinition("INNERBOUNDARIES2D", Resources.INNERBOUNDARIES2D_PROPERTY_CAPTION,
			                             Resources.INNERBOUNDARIES2D_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);


		/// <summary>
		/// The outer boundaries2 d prop def
		/// </summary>
		protected static readonly TaskPropertyDefinition
			OuterBoundaries2DPropDef = new TaskPropertyDefinition("OUTERBOUNDARIES2D",
			                                                      Resources.OUTERBOUNDARIES2D_PROPERTY_CAPTION,
			                                                      Resources.OUTERBOUNDARIES2D_PROPERTY_DESCRIPTION,
			                                                      TaskPropertyType.NormalInputQuery);

		/// <summary>
		/// The surface domain prop def
		/// </summary>
		protected static readonly TaskPropertyDefinition SurfaceDomainPropDef
			= new TaskPropertyDefinition("SURFACEDOMAIN", Resources.SURFACEDOMAIN_PROPERTY_CAPTION,
			                             Resources.SURFACEDOMAIN_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

		/// <summary>
		/// The output surface type prop def
		/// </summary>
		protected static readonly

			TaskPropertyDefinition OutputSurfaceTypePropDef =
				new TaskPropertyDefinition("OutputSurfaceType", Resources.OUTPUTSURFACETYPE_PROPERTY_CAPTION,
				                           Resources.OUTPUTSURFACETYPE_PROPERTY_DESCRIPTION,
				                           GetSurfaceGeometryTypeEnumValues(), true);

		private static readonly TaskPropertyDefinition
			m_TargetFeaturesPropDef = new TaskPropertyDefinition("TargetFeatures",
			                                                     Resources.TARGET_FEATURES_PROPERTY_CAPTION,
			                                                     Resources.TARGET_FEATURES_PROPERTY_DESCRIPTION,
			                                                     TaskPropertyType.NormalInputQuery);

		private static readonly TaskPropertyDefinition
			m_GenericProperties = new TaskPropertyDefinition("GenericProperties",
			                                                 Resources.GENERIC_PROPERTY_CAPTION,
			                                                 Resources.GENERIC_PROPERTY_DESCRIPTION,
			                                                 TaskPropertyType.String);
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SurfaceTaskSerializer" /> class.
		/// </summary>
		/// <param name="definition">The definition.</param>
		/// <exception cref="ArgumentNullException">definition was null.</exception>
		protected SurfaceTaskSerializer(TaskTypeDefinition definition)
			: base(SetupDefinition(definition))
		{
			// Created after the base constructor, so it is still null while the base constructor
			// runs.
			m_SurfacePatchSettings = new SurfacePatchProperties(this);
		}

		#endregion

		#region Variables

		private readonly SurfacePatchProperties m_SurfacePatchSettings;

		#endregion

		/// <summary>
		/// Throws ArgumentNullException on a null definition; otherwise it mutates the definition
		/// it is given and returns the same object.
		/// </summary>
		private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
		{
			if(definition == null)
			{
				throw new ArgumentNullException("definition");
			}
			definition.AddProperty(InputFeaturesPropDef);
			definition.AddProperty(OuterBoundaries2DPropDef);
			definition.AddProperty(InnerBoundaries2DPropDef);
			definition.AddProperty(SurfaceDomainPropDef);
			definition.AddProperty(OutputSurfaceTypePropDef);
			definition.AddProperty(m_TargetFeaturesPropDef);
			definition.AddProperty(m_FeatureTypeIdPropDef);
			definition.AddProperty(m_Phase);
			// The patch settings go before the generic properties, so GenericProperties is always
			// added last.
			SurfacePatchProperties.SetupPropertyDefinitions(definition);
			definition.AddProperty(m_GenericProperties);
			return definition;
		}

		private static IEnumerable<TaskPropertyEnumValue> GetSurfaceGeometryTypeEnumValues()
		{
			return new[]
				{
					new TaskPropertyEnumValue((Int32) SurfaceGeometryType.Undefined, Resources.OUTPUTSURFACETYPE_EnumValue_Undefined),
					new TaskPropertyEnumValue((Int32) SurfaceGeometryType.Tin, Resources.OUTPUTSURFACETYPE_EnumValue_Tin,
					                          Resources.OUTPUTSURFACETYPE_EnumValueDescription_Tin),
					new TaskPropertyEnumValue((Int32) SurfaceGeometryType.Grid, Resources.OUTPUTSURFACETYPE_EnumValue_Grid,
					                          Resources.OUTPUTSURFACETYPE_EnumValueDescription_Grid)
				};
		}

		/// <summary>
		/// Gets or sets the inner boundaries2D selection.
		/// </summary>
		/// <value>
		/// The inner boundaries2D selection.
		/// </value>
		public QuadriSelection InnerBoundaries2DSelection
		{
			get
			{
				return GetSelection(InnerBoundaries2DPropDef);
			}
			set
			{
				SetSelection(InnerBoundaries2DPropDef, value);
			}
		}

		/// <summary>
		/// Gets or sets the targetfeatures selection.
		/// </summary>
		/// <value>
		/// The targetfeatures selection.
		/// </value>
		public QuadriSelection TargetFeaturesSelection
		{
			get
			{
				return GetSelection(m_TargetFeaturesPropDef);
			}
			set
			{
				SetSelection(m_TargetFeaturesPropDef, value);
			}
		}

		/// <summary>
		/// Gets or sets the selection of the input features.
		/// </summary>
		/// <value>
		/// The selection of the input features.
		/// </value>
		public QuadriSelection InputFeaturesSelection
		{
			get { return GetSelection(InputFeaturesPropDef); }
			set { SetSelection(InputFeaturesPropDef, value); }
		}

		/// <summary>
		/// Gets or sets the outer boundaries2D Selection.
		/// </summary>
		/// <value>
		/// The outer boundaries2D Selection.
		/// </value>
		public QuadriSelection OuterBoundaries2DSelection
		{
			get
			{
				return GetSelection(OuterBoundaries2DPropDef);
			}
			set
			{
				SetSelection(OuterBoundaries2DPropDef, value);
			}
		}

		/// <summary>
		/// Gets or sets the type of the surface domain.
		/// </summary>
		/// <value>
		/// The type of the surface domain.
		/// </value>
		public Int32 SurfaceDomain
		{
			get
			{
				Int32? value = GetIntegerProperty(SurfaceDomainPropDef);
				return value == null ? 0 : value.Value;
			}
			set
			{
				SetIntegerProperty(SurfaceDomainPropDef, value);
			}
		}

		/// <summary>
		/// The surface patch settings
		/// </summary>
		public SurfacePatchProperties SurfacePatchSettings
		{
			get
			{
				return m_SurfacePatchSettings;
			}
		}

		/// <summary>
		/// Gets or sets the type of the surface geometry..
		/// </summary>
		/// <value>
		/// The type of the surface geometry..
		/// </value>
		public SurfaceGeometryType SurfaceGeometryType
		{
			get
			{
				TaskPropertyEnumValue value = GetEnumProperty(OutputSurfaceTypePropDef);
				// An unset value reads as Undefined; a stored integer outside the enum is cast
				// anyway without a check.
				return value == null ? SurfaceGeometryType.Undefined : (SurfaceGeometryType) value.Value;
			}
			set
			{
				SetEnumProperty(OutputSurfaceTypePropDef, (Int32) value);
			}
		}

		/// <summary>
		/// Gets or sets the feature type id for the surface created bythis task.
		/// </summary>
		/// <value>
		/// The feature type id.
		/// </value>
		public Int32 FeatureTypeId
		{
			get
			{
				Int32? value = GetIntegerProperty(m_FeatureTypeIdPropDef);
				return value == null ? 0 : value.Value;
			}
			set
			{
				SetIntegerProperty(m_FeatureTypeIdPropDef, value);
			}
		}

		/// <summary>
		/// Gets or sets the phase.
		/// </summary>
		/// <value>
		/// The phase.
		/// </value>
		public String Phase
		{
			get
			{
				String value = GetStringProperty(m_Phase);
				// An unset phase falls back to the description text of FinalDesign, so the getter
				// returns display text rather than an enum name.
				return value == null ? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.FinalDesign) : value;
			}
			set
			{
				SetStringProperty(m_Phase, value);
			}
		}

		/// <summary>
		/// Gets or sets the generic properties.
		/// </summary>
		/// <value>
		/// The generic properties.
		/// </value>
		public String GenericProperties
		{
			get
			{
				return GetStringProperty(m_GenericProperties);
			}
			set
			{
				SetStringProperty(m_GenericProperties, value);
			}
		}
	}
}
