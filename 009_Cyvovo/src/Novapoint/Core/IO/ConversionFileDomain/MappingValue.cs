namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// One pair of a rule's value mapping: a source value and the destination value it becomes.
    /// </summary>
    public class MappingValue
    {
        public MappingValue(string sourceValue, string destinationValue)
        {
            SourceValue = sourceValue;
            DestinationValue = destinationValue;
        }

        public string SourceValue { get; set; }

        public string DestinationValue { get; set; }
    }
}
