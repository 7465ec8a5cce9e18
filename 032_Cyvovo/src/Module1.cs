/*
 * Provides file-local helpers: an integer-key comparison for tuples, a parser that reads decimal
 * text with a comma or a dot as the separator, and a reader that returns one named block from a
 * text file in which lines starting with '*' open blocks and lines starting with ';' are skipped.
 */
using System;
using System.Globalization;
using System.IO;

internal partial class Module1
{
    /// <summary>
    /// Only the integer is compared, so items with equal keys count as equal.
    /// </summary>
    internal static int CompareFeatureItems(Tuple<int, Cyvovo.Novapoint.Core.QuadriFeatureItem> first, Tuple<int, Cyvovo.Novapoint.Core.QuadriFeatureItem> second)
    {
        return first.Item1.CompareTo(second.Item1);
    }

    internal static double AnyStringToDouble(string str)
    {
        if (str.Contains(","))
        {
            // For example, "2,5" becomes "2.5" and parses as 2.5.
            str = str.Replace(",", ".");
        }
        return Convert.ToDouble(str, CultureInfo.InvariantCulture);
    }

    internal static string ReadNamedSection(string pstName, string pstFile)
    {
        string section = "";
        bool inSection = false;
        using (StreamReader reader = new StreamReader(pstFile))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length < 1 || line[0] == ';')
                {
                    continue;
                }
                if (line[0] == '*')
                {
                    if (inSection)
                    {
                        // A header after the matched block ends reading, so only the first
                        // matching block is returned.
                        break;
                    }
                    int comma = line.IndexOf(',');
                    // For example, "*ROAD,3" yields "ROAD"; names are matched case-insensitively.
                    string name = comma > 1 ? line.Substring(1, comma - 1) : line.Substring(1);
                    if (name.ToUpper() == pstName.ToUpper())
                    {
                        inSection = true;
                    }
                }
                else if (inSection)
                {
                    section = section + line + "\n";
                }
            }
        }
        // Returns "" if no header matches; body lines come back trimmed, each ending in "\n".
        return section;
    }
}
