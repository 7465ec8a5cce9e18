/*
 * Changes only the first character, using the invariant culture, to map between C# member names
 * and JSON names; str must not be empty.
 */
using System;

namespace Brimeto.Connect.WorkspaceApi.Utils
{
    public class CaseConverter
    {
        public static string CamelToPascalCase(string str)
        {
            return char.ToUpperInvariant(str[0]) + str.Substring(1);
        }

        public static string PascalToCamelCase(string str)
        {
            return char.ToLowerInvariant(str[0]) + str.Substring(1);
        }
    }
}
