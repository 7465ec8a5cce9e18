/*
 * Defines a task type with a single integer property, the output feature type id, plus a typed
 * accessor for it. The definition is built in the InitializeDefinition override rather than passed
 * to a base constructor.
 */
using System.Drawing;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    public class HighlightTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "Highlight";

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Renders the SVG resource to a 16x16 bitmap. Both the bitmap and the raw SVG resource
            // are then passed to the definition.
            Image iconImage = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("HomeCollection_svg", ConfigurationResources.HomeCollection_svg, 16, 16);

            return new TaskTypeDefinition(
                    TAG,
                    Properties.Resources.HighlightTaskSerializer_NAME,
                    Properties.Resources.HighlightTaskSerializer_DESCRIPTION,
                    iconImage,
                    ConfigurationResources.HomeCollection_svg,
                    new[]
                    {
                        m_OutputFeatureTypeIdPropDef
                    });
        }

        private static readonly TaskPropertyDefinition m_OutputFeatureTypeIdPropDef =
            new TaskPropertyDefinition("OUTPUT_FEATURETYPE_ID",

        Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION,
                Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION,

        TaskPropertyType.Integer);

        #region Properties

        public int OutputFeatureTypeId
        {
            // Reads 0 when the property is unset, so an unset id and an explicit 0 look alike.
            get => GetIntegerProperty(m_OutputFeatureTypeIdPropDef) ?? 0;
            set => SetIntegerProperty(m_OutputFeatureTypeIdPropDef, value);
        }

        #endregion
    }
}
