/*
 * Turns the country name held in ApplicationBase.Instance.Environment.CountryCode into a market id
 * string and a list of data region names. Each method reads that value again on every call, and
 * neither keeps any state.
 */
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint {
    internal static class CountryCodeUtilities {
        /// <summary>
        /// Matches full country names, case-sensitively: "Spain" gives "10", while "spain" or "ES"
        /// gives "0". Any unlisted value, including null, falls to the default.
        /// </summary>
        public static string GetMarketId() {
            switch (ApplicationBase.Instance.Environment.CountryCode)
            {
                case "Norway":
                    return "1";
                case "Sweden":
                    return "2";
                case "Denmark":
                    return "3";
                case "Finland":
                    return "4";
                case "Belgium":
                    return "5";
                case "Estonia":
                    return "6";
                case "France":
                    return "7";
                case "Iceland":
                    return "8";
                case "Ireland":
                    return "9";
                case "Spain":
                    return "10";
                case "United Kingdom":
                    return "11";
                default:
                    return "0"; //0 = Unspecified
            }
        }
        
        /// <summary>
        /// The eleven countries that have a market id get only "az-eu1". "US" has no market id but
        /// gets "az-us1". Any other value gets both regions, "az-us1" first. Every call returns a
        /// new array.
        /// </summary>
        public static string[] GetDataOceanRegions()
        {
            switch (ApplicationBase.Instance.Environment.CountryCode)
            {
                case "Norway":
                case "Sweden":
                case "Denmark":
                case "Finland":
                case "Belgium":
                case "Estonia":
                case "France":
                case "Iceland":
                case "Ireland":
                case "Spain":
                case "United Kingdom":
                    return new []{"az-eu1"};
                case "US":
                    return new[] { "az-us1" };
                default:
                    return new[] { "az-us1", "az-eu1" };
            }
        }
    }
}
