/*
 * Defines the 3D presentation task type on top of VRPresentationTaskSerializerBase. Static
 * definitions for transparency, level of detail, sky and horizon, and the web export settings are
 * combined with the inherited definitions in SetupDefinition, and the result is passed to the base
 * constructor. Accessors go through the base helpers and replace missing values with defaults: 1.0
 * transparency, 0.5 web image resolution, false for the flags and Absolute for the resolution
 * concept. Two version constants supply the definition version and the value returned by
 * GetLastPreDrawingRuleAsAttachmentVersion.
 */
using System;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.IO.Properties;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
using Cyvovo.Core.UI.Utils;

namespace Cyvovo.Novapoint.Core.IO
{
	public class VRPresentationTaskSerializer : VRPresentationTaskSerializerBase
	{
		public const string TAG = "3D_PRESENTATION";
		private static readonly TaskPropertyDefinition m_TransparencyAreaPropDef = new TaskPropertyDefinition("TransparencyArea", Resources.TransparencyArea_PropertyCaption, Resources.TransparencyArea_PropertyDescription, TaskPropertyType.NormalInputQuery);
		private static readonly TaskPropertyDefinition m_TransparentObjectsPropDef = new TaskPropertyDefinition("TransparentObjects", Resources.TransparentObjects_PropertyCaption, Resources.TransparentObjects_PropertyDescription, TaskPropertyType.NormalInputQuery);
		private static readonly TaskPropertyDefinition m_TransparencyPropDef = new TaskPropertyDefinition("Transparency", Resources.Transparency_PropertyCaption, Resources.Transparency_PropertyDescription, TaskPropertyType.Double);
		private static readonly TaskPropertyDefinition m_HasLevelOfDetailPropDef = new TaskPropertyDefinition("HasLevelOfDetail", Resources.LevelOfDetail_PropertyCaption, Resources.LevelOfDetail_PropertyDescription, TaskPropertyType.Boolean);
		private static readonly TaskPropertyDefinition m_HasSkyAndHorizonPropDef = new TaskPropertyDefinition("HasSkyAndHorizon", Resources.HasSkyAndHorizon_PropertyCaption, Resources.HasSkyAndHorizon_PropertyDescription, TaskPropertyType.Boolean);
		private static readonly TaskPropertyDefinition m_WebEnabledPropDef = new TaskPropertyDefinition("WebEnabled", Resources.WebEnabled_PropertyCaption, Resources.WebEnabled_PropertyDescription, TaskPropertyType.Boolean, true, true);
		private static readonly TaskPropertyDefinition m_WebImageResolutionPropDef = new TaskPropertyDefinition("WebImageResolution", Resources.WebImageResolution_PropertyCaption, Resources.WebImageResolution_PropertyDescription, TaskPropertyType.Double, true, true);
		/// <summary>
		/// Enum-typed definition whose allowed values are the two ImageResolutionConcepts members,
		/// stored as their integers 0 and 1.
		/// </summary>
		private static readonly TaskPropertyDefinition m_WebImageResolutionConceptPropDef = new TaskPropertyDefinition("WebImageResolutionConcept", Resources.WebImageResolutionConcept_PropertyCaption, Resources.WebImageResolutionConcept_PropertyDescription, new[] {
			new TaskPropertyEnumValue((int)ImageResolutionConcepts.Absolute, "Absolute"),
			new TaskPropertyEnumValue((int)ImageResolutionConcepts.Relative, "Relative")
		}, true);

		protected static readonly Version m_LastPreDrawingRuleAsAttachmentVersion = new Version(1, 20);
		/// <summary>
		/// Used as the version of the type definition; it sits one minor step above
		/// m_LastPreDrawingRuleAsAttachmentVersion.
		/// </summary>
		protected static readonly Version m_CurrentVersion = new Version(1, 21);

		public enum ImageResolutionConcepts
		{
			Absolute = 0,
			Relative = 1
		}

		/// <summary>
		/// The definition is built by the static SetupDefinition before the base constructor runs;
		/// static field initializers have run by the time it reads the definitions.
		/// </summary>
		public VRPresentationTaskSerializer() : base(SetupDefinition())
		{
		}

		public QuadriSelection TransparencyArea
		{
			get => GetSelection(m_TransparencyAreaPropDef);
			set => SetSelection(m_TransparencyAreaPropDef, value);
		}

		public QuadriSelection TransparentObjects
		{
			get => GetSelection(m_TransparentObjectsPropDef);
			set => SetSelection(m_TransparentObjectsPropDef, value);
		}

		public double Transparency
		{
			// An unset transparency reads as 1.0.
			get => GetDoubleProperty(m_TransparencyPropDef) ?? 1.0;
			set
			{
				// The bounds are inclusive: 0.0 and 1.0 are accepted, while 1.2 or -0.1 throw
				// before anything is stored.
				if (value < 0.0 || value > 1.0)
				{
					throw new ArgumentOutOfRangeException("Opacity", value, "must be [0..1]");
				}

				SetDoubleProperty(m_TransparencyPropDef, value);
			}
		}

		public bool HasLevelOfDetail
		{
			get
			{
				var hasLod = GetBooleanProperty(m_HasLevelOfDetailPropDef);
				// A missing flag counts as false.
				return hasLod.HasValue && hasLod.Value;
			}

			set => SetBooleanProperty(m_HasLevelOfDetailPropDef, value);
		}

		public bool SkyAndHorizon
		{
			get
			{
				var hasSH = GetBooleanProperty(m_HasSkyAndHorizonPropDef);
				return hasSH.HasValue && hasSH.Value;
			}

			set => SetBooleanProperty(m_HasSkyAndHorizonPropDef, value);
		}

		public bool WebEnabled
		{
			get => GetBooleanProperty(m_WebEnabledPropDef) ?? false/* the default value ! */;
			set => SetBooleanProperty(m_WebEnabledPropDef, value);
		}

		public ImageResolutionConcepts WebImageResolutionConcept
		{
			// The enum property is read twice. When nothing is stored, the value 0 maps to
			// Absolute, and a stored integer outside the enum, such as 5, also falls back to
			// Absolute instead of becoming an undefined enum value.
			get => Enum.IsDefined(typeof(ImageResolutionConcepts), (GetEnumProperty(m_WebImageResolutionConceptPropDef)?.Value ?? 0)) ? (ImageResolutionConcepts)(GetEnumProperty(m_WebImageResolutionConceptPropDef)?.Value ?? 0) : ImageResolutionConcepts.Absolute;
			set => SetEnumProperty(m_WebImageResolutionConceptPropDef, (int)value);
		}

		public double WebImageResolution
		{
			// An unset resolution reads as 0.5.
			get => GetDoubleProperty(m_WebImageResolutionPropDef) ?? 0.5/* the default value ! */;
			set => SetDoubleProperty(m_WebImageResolutionPropDef, value);
		}

		protected override Version GetLastPreDrawingRuleAsAttachmentVersion()
		{
			return m_LastPreDrawingRuleAsAttachmentVersion;
		}

		private static TaskTypeDefinition SetupDefinition()
		{
			// Inherited definitions come first, then this class's own; the array is passed whole
			// to the TaskTypeDefinition.
			TaskPropertyDefinition[] definitions = new[]
			{
				m_DrawingRulePathPropDef,
				m_DrawingRuleTypePropDef,
				m_SaveDrawingRuleAtTask,
				m_DrawingRuleAttachment,
				m_DrawingRule,
				m_SourceSelectionPropDef,
				m_BackgroundTargetPropDef,
				m_ShowFeaturesWithUndefinedZ,
				m_UndefinedFeatureZ,
				m_EDSTaskPropDef,

				m_TransparencyAreaPropDef,
				m_TransparentObjectsPropDef,
				m_TransparencyPropDef,
				m_HasLevelOfDetailPropDef,
				m_HasSkyAndHorizonPropDef,
				m_WebEnabledPropDef,
				m_WebImageResolutionPropDef,
				m_WebImageResolutionConceptPropDef,
				m_PrerenderedCachePathPropDef
			};

			// When the EnableDrawinglessTools toggle is on, the type declares an Annotation child
			// with Mandatory permission; otherwise null is passed as the child rule.
			var childRule = Cyvovo.Core.Application.ApplicationBase.Instance.Environment.FeatureToggles.EnableDrawinglessTools ?
				new ChildPermissionRule[]
				{
					new ChildPermissionRule("Annotation", ChildPermission.Mandatory)
				}
				: null;
			// The 16x16 bitmap icon is rendered from the SVG resource. If
			// BaseSvgImageHelper.Create() returns null, the bitmap argument is null, but the raw
			// SVG is still passed.
			TaskTypeDefinition typeDefinition = new TaskTypeDefinition(TAG, Resources.VRPresentationTaskType_Caption, Resources.VRPresentationTaskType_Description, BaseSvgImageHelper.Create()?.ConvertSvgToBitmap_FromResource("Present3D_svg", ConfigurationResources.Present3D_svg, 16, 16), ConfigurationResources.Present3D_svg, definitions, childRule, version: m_CurrentVersion);

			return typeDefinition;
		}
	}
}
