/*
 * Describes a container task type: it registers comment, creation-date and result conversion-file
 * properties, and exposes them as typed properties over the task's property store.
 * InitializeDefinition builds the type definition with a 32 by 32 icon rendered from an SVG
 * resource. The two conversion-file properties work by name fragment. Their getters search the
 * configured conversion files, and their setters fall back to the same search when given null,
 * then store the result as a conversion-file attachment. Both Apply methods throw
 * NotSupportedException, so conversion files are set through the property setters instead.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;


namespace Cyvovo.Novapoint.Core.IO
{
    public class FeatureContainerTaskSerializer : TaskSerializerBase, IConversionFileSerializer
    {
        /// <summary>
        /// Tag string passed to TaskTypeDefinition as the first argument in InitializeDefinition.
        /// </summary>
        public const string TAG = "GeoSuiteFeatureContainer";

        /// <summary>
        /// String definition keyed ConversionFileToGetInput; the setter of the property of the same
        /// name writes through it as a conversion-file attachment.
        /// </summary>
        protected static readonly TaskPropertyDefinition ConversionFileToGetInputPropDef =
            new TaskPropertyDefinition("ConversionFileToGetInput",
                Resources.CONVERSIONFILETOGETINPUT_PROPERTY_CAPTION,
                Resources.CONVERSIONFILETOGETINPUT_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// String definition keyed ConversionFileToMakeResult; it is registered in
        /// InitializeDefinition and written by the matching setter as an attachment.
        /// </summary>
        protected static readonly TaskPropertyDefinition ConversionFileToMakeResultPropDef =
            new TaskPropertyDefinition("ConversionFileToMakeResult",
                Resources.CONVERSIONFILETOMAKERESULT_PROPERTY_CAPTION,
                Resources.CONVERSIONFILETOMAKERESULT_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// String definition keyed COMMENT, read and written by the Comment property.
        /// </summary>
        protected static readonly TaskPropertyDefinition CommentPropDef =
            new TaskPropertyDefinition("COMMENT",
                Resources.GEOSUITE_FEATURECONTAINER_COMMENT_PROPERTY_CAPTION,
                Resources.GEOSUITE_FEATURECONTAINER_COMMENT_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// Date-typed definition behind CreationDate; GetDateProperty yields a nullable value for
        /// it.
        /// </summary>
        protected static readonly TaskPropertyDefinition CreationDatePropDef =
            new TaskPropertyDefinition("CREATIONDATE",
                Resources.GEOSUITE_FEATURECONTAINER_CREATIONDATE_PROPERTY_CAPTION,
                Resources.GEOSUITE_FEATURECONTAINER_CREATIONDATE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Date);

        /// <summary>
        /// Assembles the definition from the tag, the resource name and description, the icon
        /// bitmap, the raw SVG and the property definitions, in that order.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Renders the ExplorerBinder SVG resource to a 32 by 32 bitmap; the same SVG is also
            // passed on unconverted to the definition.
            System.Drawing.Image image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ExplorerBinder_svg", Cyvovo.Novapoint.Core.ConfigurationResources.ExplorerBinder_svg, 32, 32);

            ICollection<TaskPropertyDefinition> definitions = new[]
                                                               {
                                                                   CommentPropDef,
                                                                   CreationDatePropDef,
                                                                   ConversionFileToMakeResultPropDef
                                                               };

            return new TaskTypeDefinition(
                TAG,
                Resources.FeatureContainerTaskSerializer_NAME,
                Resources.FeatureContainerTaskSerializer_DESCRIPTION,
                image,
                Cyvovo.Novapoint.Core.ConfigurationResources.ExplorerBinder_svg,
                definitions);
        }

        public QuadriDateTime CreationDate
        {
            // A missing date comes back as null and is replaced by 0, so an unset property still
            // yields a QuadriDateTime instead of throwing.
            get => new QuadriDateTime(this.GetDateProperty(CreationDatePropDef) ?? 0
                , 0);
            // Only the Date member of the given QuadriDateTime is stored.
            set => this.SetDateProperty(CreationDatePropDef, value.Date);
        }

        public string Comment
        {
            get => this.GetStringProperty(CommentPropDef);
            set => this.SetStringProperty(CommentPropDef, value);
        }

        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            // Throws NotSupportedException; the result file is set through the
            // ConversionFileToMakeResult setter instead.
            throw new NotSupportedException();
        }

        public string ConversionFileToGetInput
        {
            get
            {
                string conversionFileQuadriToGeoS = null;
                // Scans every configured conversion file returned for a default filter. There is
                // no break, so with two matches A then B, B is returned. Null is returned when no
                // name contains "Quadri to GeoS".
                var findFilesToFindDependencies = NovapointConfiguration.GetConversionFiles(new ConversionFileFilter(), false);
                foreach (var file in findFilesToFindDependencies)
                {
                    if (file.Contains("Quadri to GeoS"))
                    {
                        conversionFileQuadriToGeoS = file;
                    }
                }

                return conversionFileQuadriToGeoS;
            }
            set
            {
                string conversionFileQuadriToGeoS = value;
                // Only null triggers the search; an empty string is stored as given.
                if (value == null)
                {
                    var findFilesToFindDependencies = NovapointConfiguration.GetConversionFiles(new ConversionFileFilter(), false);
                    foreach (var file in findFilesToFindDependencies)
                    {
                        if (file.Contains("Quadri to GeoS"))
                        {
                            conversionFileQuadriToGeoS = file;
                        }
                    }
                }
                // Passes null here when the value was null and no configured file matched.
                this.SetAttachmentProperty(ConversionFileToGetInputPropDef, conversionFileQuadriToGeoS, TypeOfAttachment.ConversionFile);
            }
        }
        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            throw new NotSupportedException();
        }
        public string ConversionFileToMakeResult
        {
            get
            {
                string conversionFileGeoSToQuadri = null;
                // Same scan as the input getter but for the fragment "GeoSuite to Qua"; the last
                // matching file wins.
                var findFilesToFindDependencies = NovapointConfiguration.GetConversionFiles(new ConversionFileFilter(), false);
                foreach (var file in findFilesToFindDependencies)
                {
                    if (file.Contains("GeoSuite to Qua"))
                    {
                        conversionFileGeoSToQuadri = file;
                    }
                }

                return conversionFileGeoSToQuadri;
            }
            set
            {
                string conversionFileGeoSToQuadri = value;
                // A null value falls back to the last configured file whose name contains the
                // fragment.
                if (value == null)
                {
                    var findFilesToFindDependencies = NovapointConfiguration.GetConversionFiles(new ConversionFileFilter(), false);
                    foreach (var file in findFilesToFindDependencies)
                    {
                        if (file.Contains("GeoSuite to Qua"))
                        {
                            conversionFileGeoSToQuadri = file;
                        }
                    }
                }
                // Stored as a conversion-file attachment under the result definition, not as a
                // plain string.
                this.SetAttachmentProperty(ConversionFileToMakeResultPropDef, conversionFileGeoSToQuadri, TypeOfAttachment.ConversionFile);
            }
        }
    }

}
