/*
 * Defines a task type with the tag GeneralDesign. It has one string property and lets child tasks
 * tagged AlignmentDesign be read, updated, created and deleted. Each constructor call runs the
 * static SetupDefinition and hands the resulting TaskTypeDefinition to the base constructor.
 * ExternalSystemTag reads and writes that single property through the base string accessors.
 */
using System;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.UI.Utils;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GeneralDesignTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
    {
        public const string TAG = "GeneralDesign";
        /// <summary>
        /// The same static instance goes into the definition's property list and serves as the
        /// lookup key in ExternalSystemTag.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ExternalSystemTag =
            new TaskPropertyDefinition("EXTERNAL_SYSTEM_TAG",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.EXTERNAL_SYSTEM_TAG_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.EXTERNAL_SYSTEM_TAG_PROPERTY_DESCRIPTION,
                TaskPropertyType.String, true, true);

        public GeneralDesignTaskSerializer()
            : base(SetupDefinition(), false)
        {
        }

        public string ExternalSystemTag {
            get => GetStringProperty(m_ExternalSystemTag);
            set => SetStringProperty(m_ExternalSystemTag, value);
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // When Create returns null, the blank 16 by 16 bitmap made on the next line stays as
            // the icon, so the definition is still built.
            var svgImageHelper = BaseSvgImageHelper.Create();
            System.Drawing.Image image = new System.Drawing.Bitmap(16, 16);

            if (svgImageHelper != null)
            {
                image = svgImageHelper.ConvertSvgToBitmap_FromResource("Connectors_Design_svg", ConfigurationResources.Connectors_Design_svg, 16, 16);
            }

            return new TaskTypeDefinition(TAG, Cyvovo.Novapoint.Core.IO.Properties.Resources.GeneralDesignTaskSerializer_NAME,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GeneralDesignTaskSerializer_DESCRIPTION,
                image, 
                ConfigurationResources.Connectors_Design_svg,
                new[]
                {
                    m_ExternalSystemTag
                },
                new[]
                {
                    new ChildPermissionRule("AlignmentDesign", ChildPermission.Read | ChildPermission.Update | ChildPermission.Create | ChildPermission.Delete),
                },
                false,
                new Version(1, 0));
        }
    }
}
