using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class CollectionTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "Collection";
        /// <summary>
        /// The key SELECTION is inherited from the base class, so it is shared with any other
        /// serializer that uses it.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SelectionPropertyDefinition = new TaskPropertyDefinition(SELECTION, Resources.SELECTION_PROPERTY_CAPTION, Resources.SELECTION_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// Gets or sets the quadri selection property.
        /// </summary>
        public QuadriSelection Selection
        {
            get { return base.GetSelection(m_SelectionPropertyDefinition); }
            set { base.SetSelection(m_SelectionPropertyDefinition, value); }
        }

        /// <summary>
        /// The TaskDefinition is a static definition class that defines the type of task and with a set of properties.
        /// Creation of this definition should be lightweight.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The SVG is rasterised to a 16x16 bitmap; the raw SVG is also passed so the icon can
            // be drawn at other sizes.
            var base64Image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(nameof(ConfigurationResources.HomeCollection_svg), ConfigurationResources.HomeCollection_svg, 16, 16);
            return new TaskTypeDefinition(
                TAG,
                Resources.CollectionTaskSerializer_NAME,
                Resources.CollectionTaskSerializer_DESCRIPTION,
                base64Image,   // The icon, 16x16 pixels               
                ConfigurationResources.HomeCollection_svg, new[] { m_SelectionPropertyDefinition});
        }
    }
}
