/*
 * Defines a fixed list of three summation choices. Each choice pairs a display Name with a stored
 * Value string, and the list serves as data source for a grid combo column.
 */
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class SumType
    {
        public string Name { get; private set; }
        public string Value { get; private set; }

        public SumType(string name, string value)
        {
            Name = name;
            Value = value;
        }

        private static readonly List<SumType> possibleSumTypes = new List<SumType>()
        {
            new SumType("None", "Summation_None"),
            new SumType("3D Length", "Summation_3DLength"),
            new SumType("3D Volume", "Summation_3DVolume")
        };

        public static List<SumType> GetSumTypes()
        {
            // Returns the one shared static list, not a copy, so a caller that adds or removes
            // entries changes the choices for every later caller.
            return possibleSumTypes;
        }
    }
}
