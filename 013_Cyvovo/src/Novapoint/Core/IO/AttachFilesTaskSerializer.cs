/*
 * Declares the "AttachFiles" task type: the feature selection to attach files to, the file names,
 * and the links added and removed. InitializeDefinition delegates to SetupDefinition, which builds
 * a new TaskTypeDefinition and registers the four static property definitions on it. The typed
 * properties read and write task values through the base-class accessors. They pass those same
 * static definition objects as keys, so the type definition and the property accessors always
 * refer to one shared set of descriptors.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class AttachFilesTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// Identifier of this task type; SetupDefinition passes it as the first argument of
        /// TaskTypeDefinition.
        /// </summary>
        public const string TAG = "AttachFiles";

        /// <summary>
        /// Each call returns a freshly built TaskTypeDefinition, but the property definitions
        /// inside it are the shared static instances.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            return SetupDefinition();
        }

        #region TASKTYPEDEFINITION
        /// <summary>
        /// Static and shared by every instance, so the definition built in SetupDefinition and the
        /// accessors below use the same key object for "INPUTFILES".
        /// </summary>
        protected static readonly TaskPropertyDefinition InputFilesPropDef =
            new TaskPropertyDefinition(
                "INPUTFILES",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ATTACH_FILES_FILES_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ATTACH_FILES_FILES_PROPERTY_DESCRIPTION,
                TaskPropertyType.String,
                true,
                false);

        protected static readonly TaskPropertyDefinition InputFeaturesSelectionPropDef =
            new TaskPropertyDefinition(
                "INPUTFEATURESSELECTION",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.INPUTFEATURES_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.INPUTFEATURES_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery);

        protected static readonly TaskPropertyDefinition LinksAddedPropDef =
            new TaskPropertyDefinition(
                "LINKSADDED",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ATTACH_FILES_LINKS_ADDED_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ATTACH_FILES_LINKS_ADDED_PROPERTY_DESCRIPTION,
                TaskPropertyType.String,
                true,
                false);

        protected static readonly TaskPropertyDefinition LinksRemovedPropDef =
            new TaskPropertyDefinition(
                "LINKSREMOVED",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ATTACH_FILES_LINKS_REMOVED_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ATTACH_FILES_LINKS_REMOVED_PROPERTY_DESCRIPTION,
                TaskPropertyType.String,
                true,
                false);

        /// <summary>
        /// Each accessor below goes through the base-class getters and setters, keyed by one of the
        /// static definitions declared above.
        /// </summary>
        public QuadriSelection InputFeaturesSelection
        {
            get { return GetSelection(InputFeaturesSelectionPropDef); }
            set { SetSelection(InputFeaturesSelectionPropDef, value); }
        }
        public string FileNames
        {
            get { return GetStringProperty(InputFilesPropDef); }
            set { SetStringProperty(InputFilesPropDef, value); }
        }
        public string LinksAdded
        {
            get { return GetStringProperty(LinksAddedPropDef); }
            set { SetStringProperty(LinksAddedPropDef, value); }
        }
        public string LinksRemoved
        {
            get { return GetStringProperty(LinksRemovedPropDef); }
            set { SetStringProperty(LinksRemovedPropDef, value); }
        }

        /// <summary>
        /// Builds the type definition in two steps: construct it with an empty property array, then
        /// add each property with AddProperty.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Rasterises the embedded SVG to a 16 by 16 bitmap; the raw SVG resource is also
            // passed to the constructor below.
            System.Drawing.Image icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("HomeAttachment_svg", ConfigurationResources.HomeAttachment_svg, 16, 16);

            TaskTypeDefinition lReturnValue = new TaskTypeDefinition(
                    TAG,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.AttachFilesTaskSerializer_NAME,
                    Cyvovo.Novapoint.Core.IO.Properties.Resources.AttachFiles_DESCRIPTION,
                    icon,
                    ConfigurationResources.HomeAttachment_svg,
                    new TaskPropertyDefinition[0]);

            // Properties are added in this order, so the definition lists files, feature
            // selection, links added, then links removed.
            lReturnValue.AddProperty(InputFilesPropDef);
            lReturnValue.AddProperty(InputFeaturesSelectionPropDef);
            lReturnValue.AddProperty(LinksAddedPropDef);
            lReturnValue.AddProperty(LinksRemovedPropDef);
            return lReturnValue;
        }
        #endregion
    }
}
