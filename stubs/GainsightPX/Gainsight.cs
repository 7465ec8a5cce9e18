// Stand-in for the Gainsight PX analytics client library: a plain stand-in, no analytics service is called.
namespace GainsightPX
{
    using GainsightPX.Model;

    /// <summary>
    /// Holds the one client of the process, made by Initialize.
    /// </summary>
    public static class Gainsight
    {
        /// <summary>
        /// The client made by the last Initialize; null before.
        /// </summary>
        public static IGainsightPXClient Client { get; private set; }

        /// <summary>
        /// Makes the client for the given product key. The options are not used by this stand-in.
        /// </summary>
        public static void Initialize(string productKey, object options)
        {
            Client = new GainsightPXClient(productKey);
        }
    }
}
