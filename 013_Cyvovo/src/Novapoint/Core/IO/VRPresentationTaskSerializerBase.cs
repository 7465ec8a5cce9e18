/*
 * Holds settings shared by 3D presentation serializers: the background target window, whether
 * features without a Z value are shown, and the Z to use for them. Each is read through the base
 * helpers with a default when unset. The constructor takes the complete TaskTypeDefinition from
 * the subclass, and VRPresentationTaskSerializer lists these static definitions in it. The drawing
 * rule type is fixed to Model3DCamera.
 */
using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	public abstract class VRPresentationTaskSerializerBase : BackgroudImageTaskSerializerBase
	{
		protected static TaskPropertyDefinition m_BackgroundTargetPropDef = new TaskPropertyDefinition("Input.BackgroundTarget.GraphicalWindow", Resources.BackgroundImageTarget_PropertyCaption, Resources.BackgroundImageTarget_PropertyDescription, TaskPropertyType.String);
		protected static TaskPropertyDefinition m_ShowFeaturesWithUndefinedZ = new TaskPropertyDefinition("Input.ShowFeaturesWithUndefinedZ", Resources.ShowFeaturesWithUndefinedZ_PropertyCaption, Resources.ShowFeaturesWithUndefinedZ_PropertyDescription, TaskPropertyType.Boolean);
		protected static TaskPropertyDefinition m_UndefinedFeatureZ = new TaskPropertyDefinition("Input.UndefinedFeatureZ", Resources.UndefinedFeatureZ_PropertyCaption, Resources.UndefinedFeatureZ_PropertyDescription, TaskPropertyType.Double);

		protected VRPresentationTaskSerializerBase(TaskTypeDefinition definition) : base(definition)
		{
		}

		/// <summary>
		/// Fixed for every subclass; it is not read from the stored task.
		/// </summary>
		public override DrawingRuleType DrawingRuleType => DrawingRuleType.Model3DCamera;

		public string BackgroundTarget
		{
			get => GetStringProperty(m_BackgroundTargetPropDef);
			set => SetStringProperty(m_BackgroundTargetPropDef, value);
		}

		public bool ShowFeaturesWithUndefinedZ
		{
			get
			{
				var withoutZ = GetBooleanProperty(m_ShowFeaturesWithUndefinedZ);
				// A missing flag counts as false, so features without Z are hidden unless the flag
				// was explicitly set.
				return withoutZ.HasValue && withoutZ.Value;
			}

			set => SetBooleanProperty(m_ShowFeaturesWithUndefinedZ, value);
		}
		public double UndefinedFeatureZ
		{
			// A missing value reads as -999.0.
			get => GetDoubleProperty(m_UndefinedFeatureZ) ?? -999.0;
			set => SetDoubleProperty(m_UndefinedFeatureZ, value);
		}
	}
}
