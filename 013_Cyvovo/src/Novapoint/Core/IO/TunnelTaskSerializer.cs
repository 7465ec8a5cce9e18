/*
 * Defines the tunnel design task type, a road-referenced task with two numeric profile bounds plus
 * the conversion-file members. SetupDefinition builds the definition, including a child permission
 * rule and a version value. ConversionFileProperties adds its setup to that definition before the
 * base constructor receives it. The constructor then creates the helper that the
 * IConversionFileSerializer members forward to.
 */
using System;
using static Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO {
    public class TunnelTaskSerializer : RoadReferencedTaskSerializerBase, IConversionFileSerializer
    {
        public const string TAG = "TunnelDesign";

        private readonly ConversionFileProperties m_ConversionFileProperties;

        private static readonly TaskPropertyDefinition m_FromProfileTaskPropDef =
            new TaskPropertyDefinition("TunnelFromProfileTask",
                TunnelFromProfile_PROPERTY_CAPTION,
                TunnelFromProfile_PROPERTY_DESCRIPTION,
                TaskPropertyType.Double,
                true);

        private static readonly TaskPropertyDefinition m_ToProfileTaskPropDef =
            new TaskPropertyDefinition("TunnelToProfileTask",
                TunnelToProfile_PROPERTY_CAPTION,
                TunnelToProfile_PROPERTY_DESCRIPTION,
                TaskPropertyType.Double,
                true);

        public TunnelTaskSerializer() : base(SetupDefinition())
        {
            // Created after the base constructor because it takes this; the four conversion-file
            // members below depend on it being set.
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }

        public string ConversionFileToMakeResult => m_ConversionFileProperties.ConversionFileToMakeResult;

        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);
        }

        public string ConversionFileToGetInput => m_ConversionFileProperties.ConversionFileToGetInput;

        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(
                nameof(ConfigurationResources.PriveLia_svg),
                ConfigurationResources.PriveLia_svg,
                16,
                16
            );

            // Passed as the last argument of the definition, with major 3 and minor 1.
            var swCompat = new Version(3, 1);

            // The permission rule from CreateAnyChildPermissionRule with ChildPermission.Tree is
            // the only child rule given; the volume task passes null in the same position.
            var taskTypeDefinition =  new TaskTypeDefinition(
                TAG,
                TunnelTaskSerializer_NAME,
                TunnelTaskSerializer_DESCRIPTION,
                icon,
                ConfigurationResources.PriveLia_svg,
                new[] {m_FromProfileTaskPropDef, m_ToProfileTaskPropDef},
                new[] {ChildPermissionRule.CreateAnyChildPermissionRule(ChildPermission.Tree)},
                false,
                swCompat
            );

            // Must run before the definition is returned so the base constructor gets a definition
            // that already carries the conversion-file setup.
            ConversionFileProperties.SetupDefinitions(taskTypeDefinition);

            return taskTypeDefinition;
        }

        public double FromProfile {
            // Both profile bounds read 0 when unset, so an unset range looks like 0 to 0; nothing
            // here checks that FromProfile is below ToProfile.
            get => GetDoubleProperty(m_FromProfileTaskPropDef) ?? 0;

            set => SetDoubleProperty(m_FromProfileTaskPropDef, value);
        }

        public double ToProfile {
            get => GetDoubleProperty(m_ToProfileTaskPropDef) ?? 0;

            set => SetDoubleProperty(m_ToProfileTaskPropDef, value);
        }
    }
}
