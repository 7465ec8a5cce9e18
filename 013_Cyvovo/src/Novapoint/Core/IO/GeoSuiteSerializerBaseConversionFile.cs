
/*
 * Exposes the input and result conversion files of a GeoSuite task type through a
 * ConversionFileProperties helper created over this instance. Each getter first reads the stored
 * file name from the helper. If that is null or empty, it scans the configured conversion files
 * and returns the first one whose name contains a fixed fragment. The Apply methods forward a full
 * file name to the helper. SetupDefinition adds the comment, creation-date and helper
 * conversion-file definitions to a supplied definition.
 */
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GeoSuiteSerializerBaseConversionFile : GeoSuiteSerializerBase, IConversionFileSerializer
    {
        /// <summary>
        /// Receives this instance in the constructor; all stored conversion-file values are read
        /// and written through it.
        /// </summary>
        private readonly ConversionFileProperties m_ConversionFileProperties;

        public GeoSuiteSerializerBaseConversionFile(TaskTypeDefinition definition) : base(definition)
        {
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }

        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // A null definition throws ArgumentNullException before any property is added.
            if (definition == null)
            {
                throw new System.ArgumentNullException(nameof(definition));
            }

            definition.AddProperty(CommentPropDef);
            definition.AddProperty(CreationDatePropDef);

            // The helper adds its own conversion-file definitions after the comment and date ones.
            ConversionFileProperties.SetupDefinitions(definition);

            return definition;
        }

        public string ConversionFileToMakeResult
        {
            get
            {
                string conversionFileGeoSToQuadri = m_ConversionFileProperties.ConversionFileToMakeResult;

                // An empty string counts the same as null here. The first matching file ends the
                // scan, and when nothing matches the stored null or empty value is returned
                // unchanged.
                if (string.IsNullOrEmpty(conversionFileGeoSToQuadri))
                {
                    var findFilesToFindDependencies = NovapointConfiguration.GetConversionFiles(new ConversionFileFilter(), false);
                    foreach (var file in findFilesToFindDependencies)
                    {
                        if (file.Contains("GeoSuite to Qua"))
                        {
                            conversionFileGeoSToQuadri = file;
                            break;
                        }
                    }
                }

                return conversionFileGeoSToQuadri;
            }
        }

        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            // Forwards the full file name to the helper; a later read of
            // ConversionFileToMakeResult returns it unless it is null or empty.
            m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);
        }

        public string ConversionFileToGetInput
        {
            get
            {
                string conversionFileQuadriToGeoS = m_ConversionFileProperties.ConversionFileToGetInput;

                // Same fallback as the result getter, using the fragment "Quadri to GeoS"; a
                // stored non-empty name always takes precedence.
                if (string.IsNullOrEmpty(conversionFileQuadriToGeoS))
                {
                    var findFilesToFindDependencies = NovapointConfiguration.GetConversionFiles(new ConversionFileFilter(), false);
                    foreach (var file in findFilesToFindDependencies)
                    {
                        if (file.Contains("Quadri to GeoS"))
                        {
                            conversionFileQuadriToGeoS = file;
                            break;
                        }
                    }
                }

                return conversionFileQuadriToGeoS;
            }
        }

        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            // Forwards the full file name to the helper as the input conversion file.
            m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);
        }
    }
}
