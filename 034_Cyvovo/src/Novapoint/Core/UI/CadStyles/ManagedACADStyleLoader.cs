using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;

namespace Cyvovo.Novapoint.Core.UI.CadStyles
{
    /// <summary>
    /// Loads drawing styles from their AutoCAD notation.
    /// </summary>
    public static class ManagedACADStyleLoader
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(ManagedACADStyleLoader));

        /// <summary>
        /// Loads a hatch pattern from its definition lines (see <see cref="PatternStyleWrapper"/>);
        /// a "*NAME, description" header line and ";" comment lines are skipped.
        /// </summary>
        /// <returns>The pattern; null when a line does not hold at least an angle, an origin and a delta.</returns>
        public static PatternStyleWrapper LoadPatternStyle(string defineString)
        {
            if (string.IsNullOrWhiteSpace(defineString))
                return null;

            var lines = new List<PatternStyleWrapper.PatternLine>();
            foreach (string text in defineString.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string line = text.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '*')
                    continue;

                double[] numbers;
                if (!TryParseNumbers(line, out numbers) || numbers.Length < 5)
                {
                    m_Log.DebugFormat("Not a pattern line: '{0}'", line);
                    return null;
                }
                lines.Add(new PatternStyleWrapper.PatternLine
                {
                    Angle = numbers[0],
                    OriginX = numbers[1],
                    OriginY = numbers[2],
                    DeltaX = numbers[3],
                    DeltaY = numbers[4],
                    Dashes = numbers.Skip(5).ToArray()
                });
            }
            return lines.Count == 0 ? null : new PatternStyleWrapper(defineString, lines);
        }

        /// <summary>
        /// Loads a line style from its definition (see <see cref="LineStyleWrapper"/>): the dash and gap
        /// lengths after the alignment field "A"; a "*NAME, description" header line and ";" comment
        /// lines are skipped, as are complex elements in brackets (texts and shapes).
        /// </summary>
        /// <returns>The style; null when the definition holds no length or a field is no number.</returns>
        public static LineStyleWrapper LoadLineStyle(string defineString)
        {
            if (string.IsNullOrWhiteSpace(defineString))
                return null;

            var dashes = new List<double>();
            foreach (string text in defineString.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string line = text.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '*')
                    continue;

                int depth = 0;
                foreach (string raw in line.Split(','))
                {
                    string field = raw.Trim();
                    if (field.StartsWith("["))
                        depth++;
                    bool inComplex = depth > 0;
                    if (field.EndsWith("]"))
                        depth--;
                    if (inComplex || field.Length == 0 || (dashes.Count == 0 && field.Equals("A", StringComparison.OrdinalIgnoreCase)))
                        continue;

                    double length;
                    if (!double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out length))
                    {
                        m_Log.DebugFormat("Not a line style: '{0}'", line);
                        return null;
                    }
                    dashes.Add(length);
                }
            }
            return dashes.Count == 0 ? null : new LineStyleWrapper(defineString, dashes);
        }

        private static bool TryParseNumbers(string line, out double[] numbers)
        {
            string[] fields = line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            numbers = new double[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                if (!double.TryParse(fields[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                    return false;
            }
            return true;
        }
    }
}
