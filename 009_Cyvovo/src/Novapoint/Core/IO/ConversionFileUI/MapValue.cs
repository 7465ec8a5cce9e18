/*
 * Holds one editable source-to-destination row of a value mapping and tells whether it was edited
 * since construction.
 */
namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public class MapValue
    {

        public MapValue()
        {
            
        }

        public MapValue(string sourceValue, string destionationValue)
        {
            SourceValue = sourceValue;
            DestinationValue = destionationValue;
            OrginalSourceValue = sourceValue;
            OrginalDestinationValue = destionationValue;
        }

        /// <summary>
        /// Originals are set only by the two-argument constructor; rows from the parameterless one
        /// read as changed once any value is set.
        /// </summary>
        public bool Changed
        {
            get { return SourceValue != OrginalSourceValue || DestinationValue != OrginalDestinationValue; }
        }

        private string OrginalSourceValue { get; set; }
        private string OrginalDestinationValue { get; set; }
        public string SourceValue { get; set; }
        public string DestinationValue { get; set; }
    }
}
