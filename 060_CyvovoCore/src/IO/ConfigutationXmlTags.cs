#pragma warning disable 1591      // disable XMLdoc warning
namespace Cyvovo.Core.IO
{
    // Do not separate in partial files.
    // This makes it much more difficult to keep the sequence of branches in the xml file !
    //
    internal static class ConfigutationXmlTags
    {
        /// <summary>
        /// Must match the NS_IO_CONFIGURATION value in ApplicationConfigXmlTags.
        /// </summary>
        public const string NS_IO = "Cyvovo.Core.IO.Config";

        // IO
        public const string TAG_IO = "IO";

        // ModelDefinitions
        public const string TAG_MODELS_DEFINITIONS = "ModelsDefinitions";
        /// <summary>
        /// The singular tags name the elements inside each plural container tag.
        /// </summary>
        public const string TAG_MODEL_DEFINITION = "ModelDefinition";

        // Adapters
        public const string TAG_ADAPTERS = "Adapters";
        public const string TAG_ADAPTER = "Adapter";

        // ModelFactories
        public const string TAG_MODEL_FACTORIES = "ModelFactories";
        public const string TAG_MODEL_FACTORY = "ModelFactory";

        /// <summary>
        /// ClassID is the same attribute name used by ActionClass elements.
        /// </summary>
        public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
        public const string TAG_ATTRIBUTE_EXTENSIONS = "Extensions";
        public const string TAG_ATTRIBUTE_FORMATNAME = "FormatName";
        public const string TAG_ATTRIBUTE_CANREAD = "CanRead";
        public const string TAG_ATTRIBUTE_CANWRITE = "CanWrite";
        public const string TAG_ATTRIBUTE_IMPORTCONFIGURATION = "ImportConfiguration";
        public const string TAG_ATTRIBUTE_EXPORTCONFIGURATION = "ExportConfiguration";
    }
}
#pragma warning restore 1591
