/*
 * Builds the "PRESENT_AS_FBX_TOOL" task type on top of PresentAsTrimBIMTaskSerializer. It reuses
 * the base's four-argument InitializeDefinition with its own tag, name and description. It first
 * gives the inherited output-file field a definition named OUTPUT_FBX_FILE. It then appends a
 * boolean DONOT_SWAP_YZ property, which DoNotSwapYZ reads as false when it is missing.
 */
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers 
{
    public class PresentAsFBXTaskSerializer : PresentAsTrimBIMTaskSerializer
    {
        /// <summary>
        /// The only allowed value for the TYPE attribute in 'ACTION' elements in task files with this type.
        /// </summary>
        public const string TAG = "PRESENT_AS_FBX_TOOL";
        /// <summary>
        /// Read from resources for each instance and passed to the base InitializeDefinition below.
        /// </summary>
        private readonly string NAME = Resources.PresentAsFBXTaskSerializer_NAME;
        private readonly string DESCRIPTION = Resources.PresentAsFBXTaskSerializer_DESC;



        private const string OUTPUT_FBX_FILE = "OUTPUT_FBX_FILE";
        private const string DONOT_SWAP_YZ   = "DONOT_SWAP_YZ";

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Overwrites the inherited output-file definition field with one named OUTPUT_FBX_FILE
            // and typed as a String.
            m_outputTrimBIMFileDef = new TaskPropertyDefinition(                            
                            OUTPUT_FBX_FILE,
                            Resources.PresentAsTrimBIMTaskSerializer_OUTPUT_FBX_FILE_CAP,
                            Resources.PresentAsTrimBIMTaskSerializer_OUTPUT_FBX_FILE_DES,
                            TaskPropertyType.String);

            TaskTypeDefinition def = InitializeDefinition(TAG, NAME, DESCRIPTION, null);
            // Added to the definition returned by the base overload, on top of the properties that
            // overload builds.
            def.AddProperty(m_doNotSwapYZ);            
            return def;
        }

        private static TaskPropertyDefinition m_doNotSwapYZ = new TaskPropertyDefinition(
                            DONOT_SWAP_YZ,
                            Resources.PresentAsFBXTaskSerializer_DONOT_SWAP_YZ,
                            Resources.PresentAsFBXTaskSerializer_DONOT_SWAP_YZ_DESC,
                            TaskPropertyType.Boolean);

        public bool DoNotSwapYZ 
        { 
            get
            {
                bool? value = GetBooleanProperty(m_doNotSwapYZ);

                // An unset value means the swap is not suppressed.
                if (value == null) return false;
                return value.Value;
            } 
            set
            {
                SetBooleanProperty(m_doNotSwapYZ, value);
            } 
        }
    }
}
