namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// One side of a conversion as the editor is opened for it: the format and its version, and the
    /// feature catalogue the side takes (an installed one by id, one named by owner and producer,
    /// or a local catalogue file).
    /// </summary>
    public class FormatInfo
    {
        public string Format { get; set; }

        public string Version { get; set; }

        /// <summary>The id of the side's installed feature catalogue; 0 when none.</summary>
        public int TypeRegistryId { get; set; }

        /// <summary>The owner of the side's feature catalogue, when it is named by owner and producer.</summary>
        public string Owner { get; set; }

        /// <summary>The producer of the side's feature catalogue, when it is named by owner and producer.</summary>
        public string Producer { get; set; }

        /// <summary>The side's local feature catalogue file, when it takes one.</summary>
        public string FeatureCatalogFileName { get; set; }
    }
}
