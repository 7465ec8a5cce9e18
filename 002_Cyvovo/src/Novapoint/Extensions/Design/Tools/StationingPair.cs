namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// One chainage given both ways: as the continuous length along the alignment and as the
    /// kilometre stationing text the user reads and types.
    /// </summary>
    public class StationingPair
    {
        /// <summary>
        /// Creates the pair of chainage 0, with no kilometre text.
        /// </summary>
        public StationingPair()
            : this(0, string.Empty)
        {
        }

        /// <summary>
        /// Creates the pair of the continuous chainage <paramref name="continousValue"/> and its
        /// kilometre stationing text <paramref name="kmValue"/>.
        /// </summary>
        public StationingPair(double continousValue, string kmValue)
        {
            ContinousValue = continousValue;
            KmValue = kmValue;
        }

        /// <summary>
        /// The chainage as continuous length along the alignment.
        /// </summary>
        public double ContinousValue { get; private set; }

        /// <summary>
        /// The chainage as kilometre stationing text.
        /// </summary>
        public string KmValue { get; private set; }
    }
}
