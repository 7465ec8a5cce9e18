/*
 * Describes a 3D building task as a set of named, typed properties and gives typed access to their
 * stored values. InitializeDefinition creates one TaskPropertyDefinition per setting, keeps each
 * in a field and returns them all inside a TaskTypeDefinition. The public properties then read and
 * write values through the base class helpers, passing those fields. The property fields are
 * assigned only in InitializeDefinition, so it must have run before any accessor is used. Most
 * getters replace an unset value with a default, and building part ids are kept as one
 * comma-separated string rather than an integer list.
 */
using System;
using UnitTransformationWrapper = Cyvovo.Core.UnitTransformationWrapper;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.XPath;
using Cyvovo.Core;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.Math;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
	/// <summary>
	/// Serializer for the 3D building task.
	/// </summary>
	public class Building3DTaskSerializer : TaskSerializerBase, IPhase
	{
		#region Public constants

		/// <summary>
		/// Passed as the tag of the TaskTypeDefinition built in InitializeDefinition.
		/// </summary>
		public const string TAG = "3DBuilding";

		#endregion

        #region Private property names

        /// <summary>
        /// Each constant is the name argument of exactly one TaskPropertyDefinition created in
        /// InitializeDefinition.
        /// </summary>
        private const string SURFACE_TO_FOLLOW_FEATURE = "SURFACE_TO_FOLLOW_FEATURE";
        private const string BUILDING_BOUNDARY_FEATURES_PROPERTY = "BUILDING_BOUNDARY_FEATURES";
        private const string BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY = "BUILDING_PART_FEATURE_TYPE_IDS";
        private const string POLYGON_FEATURE_TYPE_ID_PROPERTY = "POLYGON_FEATURE_TYPE_ID";
        private const string PHASE_PROPERTY = "PHASE";
        private const string MEDIUM_PROPERTY = "MEDIUM";
		private const string MEDIUM_TEXT_PROPERTY = "MEDIUMTEXT";
		private const string BUILDING_FEATURE_TYPES_ID_PROPERTY = "BUILDING_FEATURE_TYPE_IDS";
        private const string ROOF_FEATURE_TYPES_ID_PROPERTY = "ROOF_FEATURE_TYPES_IDS";
        private const string INPUT_FEATURE_TYPE_ID_PROPERTY = "INPUT_FEATURE_TYPE_IDS";
        private const string TAKKANT_FEATURE_TYPE_ID = "TAKKANT_FEATURE_TYPE_ID";
		private const string MONELINJE_FEATURE_TYPE_ID = "MONELINJE_FEATURE_TYPE_ID";
		private const string BYGNINGSLINJE_FEATURE_TYPE_ID = "BYGNINGSLINJE_FEATURE_TYPE_ID";
		private const string TAKSPRANG_FEATURE_TYPE_ID = "TAKSPRANG_FEATURE_TYPE_ID";
        private const string EXTRUDE_OFFSET = "EXTRUDE_OFFSET";
        #endregion

        #region Instance fields that contain references to task properties

        /// <summary>
        /// All of these are null until InitializeDefinition assigns them, and every accessor below
        /// passes one of them to a base class getter or setter.
        /// </summary>
        private TaskPropertyDefinition m_BuildingBoundaryFeaturesProperty;
        private TaskPropertyDefinition m_ExtrudeOffsetProperty;
        private TaskPropertyDefinition m_BuildingPartFeatureTypeIdsProperty;
        private TaskPropertyDefinition m_PolygonFeatureTypeIdProperty;
        private TaskPropertyDefinition m_PhaseProperty;
        private TaskPropertyDefinition m_MediumProperty;
	    private TaskPropertyDefinition m_MediumTextProperty;
		private TaskPropertyDefinition m_BuildingFeatureTypesIdProperty;
        private TaskPropertyDefinition m_InputFeatureTypeIdsProperty;
        private TaskPropertyDefinition m_RoofFeatureTypeIdsProperty;
        private TaskPropertyDefinition m_TakkantFeatureTypeIdProperty;
        private TaskPropertyDefinition m_MonelinjeFeatureTypeIdProperty;
        private TaskPropertyDefinition m_BygningslinjeFeatureTypeIdProperty;
        private TaskPropertyDefinition m_TaksprangFeatureTypeIdProperty;
        private TaskPropertyDefinition m_SurfaceToFollowFeature;

        #endregion

        #region Public methods

        /// <summary>
        /// Appends one id to the stored comma-separated string, for example "5" plus 7 gives "5,7"
        /// and an empty value gives "7". Duplicates are not checked here; the
        /// BuildingPartFeatureTypeIds getter drops them. Adding to an empty value stores only the
        /// new id, so the five default ids that the getter returns for an empty value are replaced,
        /// not extended.
        /// </summary>
        public void AddBuildingPartFeatureTypeId(int fTypeId)
		{
			var propertyValue = GetStringProperty(m_BuildingPartFeatureTypeIdsProperty);
			if(string.IsNullOrEmpty(propertyValue))
			{
				propertyValue = fTypeId.ToString();
			}
			else
			{
				propertyValue = propertyValue + "," + fTypeId.ToString();
			}
			SetStringProperty(m_BuildingPartFeatureTypeIdsProperty, propertyValue);
        }
		#endregion

		#region Private

        /// <summary>
        /// Initializes the generic task definition related to this specific task serializer
        /// </summary>
        /// <returns>The specific template definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Create all the necessary property definitions.
            m_BuildingBoundaryFeaturesProperty = new TaskPropertyDefinition(
              BUILDING_BOUNDARY_FEATURES_PROPERTY,
              Resources.BUILDING_BOUNDARY_FEATURES_PROPERTY_CAPTION,
              Resources.BUILDING_BOUNDARY_FEATURES_PROPERTY_DESCRIPTION,
              TaskPropertyType.NormalInputQuery);

			// Declared as String, not IntegerList, because the ids are kept as a comma-separated
			// text that the accessor parses itself.
			m_BuildingPartFeatureTypeIdsProperty = new TaskPropertyDefinition(
				  BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY,
				  Resources.BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_CAPTION,
				  Resources.BUILDING_PART_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION,
				  TaskPropertyType.String);

			m_PolygonFeatureTypeIdProperty = new TaskPropertyDefinition(
				  POLYGON_FEATURE_TYPE_ID_PROPERTY,
				  Resources.POLYGON_FEATURE_TYPE_ID_PROPERTY_CAPTION,
				  Resources.POLYGON_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION,
				  TaskPropertyType.Integer);

			m_PhaseProperty = new TaskPropertyDefinition(
				  PHASE_PROPERTY,
				  Resources.PHASE_PROPERTY_CAPTION,
				  Resources.PHASE_PROPERTY_DESCRIPTION,
				  TaskPropertyType.String);

			// Unlike the other definitions, this one passes an extra false argument to the
			// constructor.
			m_MediumProperty = new TaskPropertyDefinition(
				  MEDIUM_PROPERTY,
				  Resources.MEDIUM_PROPERTY_CAPTION,
				  Resources.MEDIUM_PROPERTY_DESCRIPTION,
				  TaskPropertyType.Integer, false);

			// Reuses the caption and description resources of the MEDIUM property.
			m_MediumTextProperty = new TaskPropertyDefinition(
				MEDIUM_TEXT_PROPERTY,
				Resources.MEDIUM_PROPERTY_CAPTION,
				Resources.MEDIUM_PROPERTY_DESCRIPTION,
				TaskPropertyType.String);

			m_BuildingFeatureTypesIdProperty = new TaskPropertyDefinition(
			   BUILDING_FEATURE_TYPES_ID_PROPERTY,
			   Resources.BUILDING_FEATURE_TYPE_ID_PROPERTY_CAPTION,
			   Resources.BUILDING_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION,
			   TaskPropertyType.IntegerList);

			m_InputFeatureTypeIdsProperty = new TaskPropertyDefinition(
				INPUT_FEATURE_TYPE_ID_PROPERTY,
				 Resources.INPUT_FEATURE_TYPE_IDS_PROPERTY_CAPTION,
				 Resources.INPUT_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION,
				 TaskPropertyType.IntegerList);

			m_RoofFeatureTypeIdsProperty = new TaskPropertyDefinition(
				ROOF_FEATURE_TYPES_ID_PROPERTY,
				Resources.ROOF_FEATURE_TYPE_IDS_PROPERTY_CAPTION,
				Resources.ROOF_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION,
				TaskPropertyType.IntegerList);

			m_TakkantFeatureTypeIdProperty = new TaskPropertyDefinition(
				 TAKKANT_FEATURE_TYPE_ID,
				 Resources.TAKKANT_FEATURE_TYPE_ID_PROPERTY_CAPTION,
				 Resources.TAKKANT_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION,
				 TaskPropertyType.Integer);

			m_MonelinjeFeatureTypeIdProperty = new TaskPropertyDefinition(
				 MONELINJE_FEATURE_TYPE_ID,
				 Resources.MONELINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION,
				 Resources.MONELINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION,
				 TaskPropertyType.Integer);

			m_BygningslinjeFeatureTypeIdProperty = new TaskPropertyDefinition(
				 BYGNINGSLINJE_FEATURE_TYPE_ID,
				 Resources.BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_CAPTION,
				 Resources.BYGNINGSLINJE_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION,
				 TaskPropertyType.Integer);

			m_TaksprangFeatureTypeIdProperty = new TaskPropertyDefinition(
				TAKSPRANG_FEATURE_TYPE_ID,
				Resources.TAKSPRANG_FEATURE_TYPE_ID_PROPERTY_CAPTION,
				Resources.TAKSPRANG_FEATURE_TYPE_ID_PROPERTY_DESCRIPTION,
				TaskPropertyType.Integer);

            // Built from a measurement type instead of a TaskPropertyType; the ExtrudeOffset
            // accessor reads and writes it as a double.
            m_ExtrudeOffsetProperty = new TaskPropertyDefinition(
               EXTRUDE_OFFSET,
                 Resources.EXTRUDE_OFFSET_PROPERTY_CAPTION,
                 Resources.EXTRUDE_OFFSET_PROPERTY_DESCRIPTION,
                 UnitTransformationWrapper.MeasurementType.SingleMeasurement, true, true);


			// After this definition, the task image is rendered from its SVG resource as a 16x16
			// bitmap. All fifteen definitions are then passed, in the listed order, into the
			// TaskTypeDefinition together with version 1.20.
			m_SurfaceToFollowFeature = new TaskPropertyDefinition(
				SURFACE_TO_FOLLOW_FEATURE,
				Resources.SURFACE_TO_FOLLOW_PROPERTY_CAPTION,
				Resources.SURFACE_TO_FOLLOW_PROPERTY_DESCRIPTION,
				TaskPropertyType.NormalInputQuery);

			// Load task image
			Image bitmap = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingBuilding_svg", ConfigurationResources.ModelingBuilding_svg, 16, 16);

            // Create resulting definition
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, bitmap, ConfigurationResources.ModelingBuilding_svg, new TaskPropertyDefinition[] 
                {

                   m_BuildingBoundaryFeaturesProperty,
                   m_BuildingPartFeatureTypeIdsProperty,
                   m_PolygonFeatureTypeIdProperty,
                   m_PhaseProperty,
					m_MediumProperty,
					m_MediumTextProperty,
					m_BuildingFeatureTypesIdProperty,
					m_InputFeatureTypeIdsProperty,  
				    m_RoofFeatureTypeIdsProperty,
					m_TakkantFeatureTypeIdProperty,
					m_MonelinjeFeatureTypeIdProperty,
					m_BygningslinjeFeatureTypeIdProperty,
					m_TaksprangFeatureTypeIdProperty,
				   m_ExtrudeOffsetProperty,
				   m_SurfaceToFollowFeature
            }, null, false, new Version(1,20));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the building boundary selection.
        /// </summary>
        /// <value>The building boundary selection.</value>
        public QuadriSelection BuildingBoundarySelection
        {
            // Reads the selection kept in the boundary input query property.
            get
            {
                return GetSelection(m_BuildingBoundaryFeaturesProperty);
            }
            set
            {
                SetSelection(m_BuildingBoundaryFeaturesProperty, value);
            }
        }

		/// <summary>
		/// The getter returns a fixed list of five default ids when the stored string is null or
		/// empty. Otherwise it splits on commas, parses each part and keeps only the first
		/// occurrence, so "5,7,5" gives [5, 7]. An empty part, as in "5,,7", or a non-numeric part
		/// makes int.Parse throw.
		/// </summary>
		public int[] BuildingPartFeatureTypeIds
		{
			get
			{
				var propertyValue = GetStringProperty(m_BuildingPartFeatureTypeIdsProperty);
				if (string.IsNullOrEmpty(propertyValue))
				{
					return new int[] { 1700036, 1700037, 1700042, 1700032, 1700039 };
				}
				var ids = new List<int>();
				foreach (var part in propertyValue.Split(','))
				{
					var id = int.Parse(part);
					if (!ids.Contains(id))
					{
						ids.Add(id);
					}
				}
				return ids.ToArray();
			}
			// A null or empty array stores null, so the getter falls back to the defaults again. A
			// non-empty array is joined with commas, for example [3, 4] becomes "3,4", and
			// duplicates are kept in the stored text. The IsNullOrEmpty check is true only on the
			// first pass, because an int never formats to an empty string.
			set
			{
				if (value != null)
				{
					int nr = value.Length;
					if (nr > 0)
					{
						string commaValues = null;
						for (var i = 0; i < nr; i++)
						{
							var v = value[i];
							if (string.IsNullOrEmpty(commaValues))
							{
								commaValues = v.ToString();
							}
							else
							{
								commaValues = commaValues + "," + v.ToString();
							}
						}
						SetStringProperty(m_BuildingPartFeatureTypeIdsProperty, commaValues);
					}
					else
					{
						SetStringProperty(m_BuildingPartFeatureTypeIdsProperty, null);
					}
				}
				else
				{
					SetStringProperty(m_BuildingPartFeatureTypeIdsProperty, null);
				}
			}
		}

		/// <summary>
		/// The integer list properties are passed straight to the base helpers, with no default
		/// applied here.
		/// </summary>
		public List<int> InputFeatureTypeIds
		{
			get { return GetIntegerListProperty(m_InputFeatureTypeIdsProperty); }
			set { SetIntegerListProperty(m_InputFeatureTypeIdsProperty, value);}
		}

        public List<int> RoofFeatureTypeIds
        {
            get { return GetIntegerListProperty(m_RoofFeatureTypeIdsProperty); }
            set { SetIntegerListProperty(m_RoofFeatureTypeIdsProperty, value); }
        }

        public List<int> BuildingFeatureTypeIds
        {
            get { return GetIntegerListProperty(m_BuildingFeatureTypesIdProperty); }
            set { SetIntegerListProperty(m_BuildingFeatureTypesIdProperty, value);}
        }

        /// <summary>
        /// Falls back to 2000944 when no value is stored.
        /// </summary>
        public int PolygonFeatureTypeId
		{
			get
			{
				int? v = GetIntegerProperty(m_PolygonFeatureTypeIdProperty);
				return v ?? 2000944;
			}
			set { SetIntegerProperty(m_PolygonFeatureTypeIdProperty, value); }
		}

		/// <summary>
		/// Returns 0 when unset, so an unset Medium cannot be told apart from a stored 0.
		/// </summary>
		public int Medium
		{ 
			get
			{
				int? v = GetIntegerProperty(m_MediumProperty);
				return v ?? 0;
			}
			set { SetIntegerProperty(m_MediumProperty, value); }      
        }

		/// <summary>
		/// Only null triggers the fallback, the description of QuadriPhaseAttributeEnumType.N408. A
		/// stored empty string is returned as it is, unlike the IsNullOrEmpty check used for
		/// building part ids.
		/// </summary>
		public string Phase
		{
			get
			{
				var phase = GetStringProperty(m_PhaseProperty);
				return phase ?? EnumTypeHelper<QuadriPhaseAttributeEnumType >.GetDescription(QuadriPhaseAttributeEnumType.N408);
			}

			set
			{
				SetStringProperty(m_PhaseProperty, value);
			}
		}

		/// <summary>
		/// Returns an empty string instead of null when unset.
		/// </summary>
		public string MediumText
		{
			get
			{
				var mediumText = GetStringProperty(m_MediumTextProperty);
				return mediumText ?? "";
			}

			set
			{
				SetStringProperty(m_MediumTextProperty, value);
			}
		}

		/// <summary>
		/// This getter and the other feature type id getters below return 0 when nothing is stored.
		/// </summary>
		public int TakkantFeatureTypeId
		{
			get {
				int? v = GetIntegerProperty(m_TakkantFeatureTypeIdProperty);
				return v ?? 0;
			}
			set { SetIntegerProperty(m_TakkantFeatureTypeIdProperty, value); }
		}

		public int TaksprangFeatureTypeId
		{
			get
			{
				int? v = GetIntegerProperty(m_TaksprangFeatureTypeIdProperty);
				return v ?? 0;
			}
			set { SetIntegerProperty(m_TaksprangFeatureTypeIdProperty, value); }
		}

		/// <summary>
		/// Returns 0 when no offset is stored.
		/// </summary>
		public double ExtrudeOffset
		{
			get
			{
				double? v = GetDoubleProperty(m_ExtrudeOffsetProperty);
				return v ?? 0;
			}
			set { SetDoubleProperty(m_ExtrudeOffsetProperty, value); }
		}

		public int MonelinjeFeatureTypeId
		{
			get
			{
				int? v = GetIntegerProperty(m_MonelinjeFeatureTypeIdProperty);
				return v ?? 0;
			}
			set { SetIntegerProperty(m_MonelinjeFeatureTypeIdProperty, value); }
		}

		public int BygningslinjeFeatureTypeId
		{
			get
			{
				int? v = GetIntegerProperty(m_BygningslinjeFeatureTypeIdProperty);
				return v ?? 0;
			}
			set { SetIntegerProperty(m_BygningslinjeFeatureTypeIdProperty, value); }
		}

		/// <summary>
		/// Gets or sets the selection of the surface to follow.
		/// </summary>
		/// <value>The selection of the surface to follow.</value>
		public QuadriSelection SurfaceToFollowFeature
		{
			// Same pattern as BuildingBoundarySelection, backed by its own input query property.
			get { return GetSelection(m_SurfaceToFollowFeature); }
			set { SetSelection(m_SurfaceToFollowFeature, value); }
		}
        #endregion

        /// <summary>
        /// These instance fields feed the name and description passed to TaskTypeDefinition. C#
        /// runs field initializers before the base constructor, so they are already set even if
        /// InitializeDefinition is called during base construction.
        /// </summary>
        private readonly string NAME = Resources.Building3DTaskSerializer_NAME;
		private readonly string DESCRIPTION = Resources.Building3DTaskSerializer_DESCRIPTION;
    }
}
