using structure;
using structure.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using static PriveLiaClassLibrary.Forms.CFormManager;

namespace PriveLiaClassLibrary.PointCloudImport
{
    public class FileContentToPointCloudConverter : IFileContentConverter<List<CVector3d>>
    {
        /// <summary>
        /// Only lines whose Result holds exactly three columns become points; any other count is
        /// skipped, so an empty or unsplit line yields no point.
        /// </summary>
        public List<CVector3d> Convert(FileContent content)
        {
            List<CVector3d> convertedResult = new List<CVector3d>();
            if (content != null)
            {
                double d;
                foreach (FileLine line in content)
                {
                    //assume the structure of coords in a line is x y z
                    if (line.Result.Count == 3)
                    {
                        // A column that fails to parse leaves its coordinate at 0 instead of
                        // dropping the point, so "1.5 abc 2" gives (1.5, 0, 2).
                        double x = 0;
                        double y = 0;
                        double z = 0;
                        // Invariant culture with Float style expects '.' as decimal mark, so "1,5"
                        // fails regardless of the machine's region settings.
                        if (double.TryParse(line.Result[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) x = d;
                        if (double.TryParse(line.Result[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) y = d;
                        if (double.TryParse(line.Result[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) z = d;

                        convertedResult.Add(new CVector3d(x, y, z));
                    }                                             
                }
            }
            return convertedResult;
        }
        /// <summary>
        /// Parses with the current culture first and, on failure, swaps '.' and ',' to the local
        /// decimal separator before trying once more; returns 0 if both attempts fail.
        /// </summary>
        private double ToDouble(string input)
        {
            double number = 0;
            //if the normal parse fails
            if (!double.TryParse(input, out number))
            {
                //depending on the region settings, replace the other separator in the string with the one that is to be expected
                Char currentDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                Char complement = '.';
                if (currentDecimalSeparator == '.')
                    complement = ',';

                //write String value that can be parsed
                input = input.Replace(complement, currentDecimalSeparator);
                input = RemoveThousandsSeparator(input);

                //parse and use directly
                double.TryParse(input, out number);
            }
            return number;
        }

    }
}
