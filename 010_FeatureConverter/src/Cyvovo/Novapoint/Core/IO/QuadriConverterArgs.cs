namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// What a conversion by <see cref="QuadriConverter"/> is asked to do: the rule file it converts by,
    /// and whether the source features it converts are deleted from the source model.
    /// </summary>
    public class QuadriConverterArgs
    {
        public QuadriConverterArgs(string conversionFile, bool autoDelete)
        {
            ConversionFile = conversionFile;
            AutoDelete = autoDelete;
        }

        /// <summary>The conversion rule file.</summary>
        public string ConversionFile { get; set; }

        /// <summary>True when each converted source feature is deleted from the source model.</summary>
        public bool AutoDelete { get; set; }
    }
}
