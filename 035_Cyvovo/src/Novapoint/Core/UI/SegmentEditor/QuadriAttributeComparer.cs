/*
 * Orders and equates attributes by the values their GetValue returns, comparing enum values
 * through their own underlying values. The non-generic overloads cast their arguments to
 * attributes, so a non-attribute argument becomes null. Two string comparers split an interval
 * string at its first 'm'. CompareSLRS orders by the text before the 'm', then by the number after
 * it. CompareStation orders by the number before the 'm', then by the end value. Strings with no
 * 'm' fall back to plain string comparison. Equality means Compare returns 0, and Default is a
 * shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// Comparer used for comparing quadri attribute values, and values in SLRS intervals (e.g speedlimit 50-60) and stations.
    /// </summary>
    public class QuadriAttributeComparer : IComparer, IEqualityComparer, IComparer<QuadriBaseAttribute>, IEqualityComparer<QuadriBaseAttribute>
    {
        /// <summary>
        /// Two non-attribute arguments both become null, and ReferenceEquals then makes them
        /// compare equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            QuadriBaseAttribute baseAttrX = x as QuadriBaseAttribute;
            QuadriBaseAttribute baseAttrY = y as QuadriBaseAttribute;
            return Compare(baseAttrX, baseAttrY);
        }

        private double ExtractFromValueInSLRS(string slrsValue, int indexOfM)
        {
            string fromValue;
            int indexOfSeparator = slrsValue.IndexOf('-');
            if (indexOfSeparator > indexOfM) // 0-12.12m
                fromValue = slrsValue.Substring(indexOfM + 1, indexOfSeparator - indexOfM - 1); // Hämta ut värdet mellan m och -
            else
                fromValue = slrsValue.Substring(indexOfM + 1); // Hämta ut värdet från m och "till slutet"

            return Convert.ToDouble(fromValue);
        }

        public int CompareSLRS(string x, string y)
        {
            // Comparer<string>.Default sorts null before any string.
            if (x == null || y == null)
            {
                return Comparer<string>.Default.Compare(x, y);
            }


            int indexOfMX = x.IndexOf('m');
            int indexOfMY = y.IndexOf('m');

            // jämför m, ex.70km-70km i 2010 N-model kommer som "70km-70km" istället för "70+000m-70+xyzm"
            if (indexOfMX < 0 || indexOfMY < 0)
            {
                // If either string lacks an 'm', the whole strings are compared as text.
                return Comparer<string>.Default.Compare(x, y);
            }
            // Jämför vägnummer
            string roadnumberX = x.Substring(0, indexOfMX).Trim();
            string roadnumberY = y.Substring(0, indexOfMY).Trim();

            // Road numbers are compared as text, so "10" sorts before "9".
            int resultCompareRN = Comparer<string>.Default.Compare(roadnumberX, roadnumberY);
            if (resultCompareRN != 0)
                return resultCompareRN;

            // vägnummer var samma => Jämför from-värde
            double fromX = ExtractFromValueInSLRS(x, indexOfMX);
            double fromY = ExtractFromValueInSLRS(y, indexOfMY);

            // Only the from values are compared, so intervals with the same road and start compare
            // equal even when their ends differ.
            return Comparer<double>.Default.Compare(fromX, fromY);
        }

        private double ExtractStartStation(string slrsValue, int indexOfM)
        {
            // The text before the 'm' is parsed with the current culture's number format.
            string cedStartStation = slrsValue.Substring(0, indexOfM);
            return Convert.ToDouble(cedStartStation);
        }

        private double ExtractEndStation(string slrsValue, int indexOfM)
        {

            // The extraction skips the 'm' and the character after it and drops the final
            // character. Example: for "10m-25m" the 'm' is at 2, so Substring(4, 2) gives "25".
            indexOfM = indexOfM + 2;
            string cedEndStation = slrsValue.Substring(indexOfM, slrsValue.Length - 1 - indexOfM); // Hämta ut värdet från m och "till slutet"

            return Convert.ToDouble(cedEndStation);
        }

        /// <summary>
        /// Strängen man kommer in med på formen 000+xxx-000-yyyy
        /// </summary>
        public int CompareStation(string x, string y)
        {

            if (x == null || y == null)
            {
                return Comparer<string>.Default.Compare(x, y);
            }

            int indexOfMX = x.IndexOf('m');
            int indexOfMY = y.IndexOf('m');

            // jämför m, ex.70km-70km i 2010 N-model kommer som "70km-70km" istället för "70+000m-70+xyzm"
            if (indexOfMX < 0 || indexOfMY < 0)
            {
                return Comparer<string>.Default.Compare(x, y);
            }

            // Jämför begynnelsepunkter
            double beginPointX = ExtractStartStation(x, indexOfMX);
            double beginPointY = ExtractStartStation(y, indexOfMY);

            // End stations are parsed only when the start stations tie.
            int resultCompareBP = Comparer<double>.Default.Compare(beginPointX, beginPointY);
            if (resultCompareBP == 0)
            {
                // Jämför slutpunkter
                double endPointX = ExtractEndStation(x, indexOfMX);
                double endPointY = ExtractEndStation(y, indexOfMY);

                return Comparer<double>.Default.Compare(endPointX, endPointY);
            }
            return resultCompareBP;
        }

        /// <summary>
        /// Comparer for values and QuadriEnumValue:s
        /// </summary>
        public int CompareAttrValue(object x, object y)
        {
            // Only x's type chooses the path. A y that is not an enum value becomes null, and x
            // then sorts after it.
            if (x is QuadriEnumValue)
                return Compare(x as QuadriEnumValue, y as QuadriEnumValue);
            else
                return Comparer.Default.Compare(x, y);
        }

        /// <summary>
        /// Compare quadri attributes
        /// </summary>
        /// <param name="x">attribute x</param>
        /// <param name="y">attribute y</param>
        /// <returns>int</returns>
        public int Compare(QuadriBaseAttribute x, QuadriBaseAttribute y)
        {
            // Null sorts before any attribute, and two nulls or the same reference are equal.
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            object valueX = x.GetValue();
            object valueY = y.GetValue();

            // Comparer.Default throws ArgumentException when neither value implements IComparable.
            if (valueX is QuadriEnumValue)
                return Compare(valueX as QuadriEnumValue, valueY as QuadriEnumValue);
            else
                return Comparer.Default.Compare(valueX, valueY);
        }

        /// <summary>
        /// Compare QuadriEnumValue:s
        /// </summary>
        public int Compare(QuadriEnumValue x, QuadriEnumValue y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            object valueX = x.GetValue();
            object valueY = y.GetValue();

            return Comparer.Default.Compare(valueX, valueY);
        }

        public bool Equals(object x, object y)
        {
            QuadriBaseAttribute baseAttrX = x as QuadriBaseAttribute;
            QuadriBaseAttribute baseAttrY = y as QuadriBaseAttribute;
            // Non-attribute arguments become null, so two non-attributes count as equal.
            return (Compare(baseAttrX, baseAttrY) == 0);
        }

        public bool Equals(QuadriBaseAttribute x, QuadriBaseAttribute y)
        {
            // Two distinct attributes holding equal values count as equal here.
            return (Compare(x, y) == 0);
        }

        public int GetHashCode(object obj)
        {
            if (obj == null)
            {
                // A null argument throws instead of returning a hash code.
                throw new ArgumentNullException("obj");
            }

            // The hash comes from the object itself, not from its value.
            return obj.GetHashCode();
        }

        public int GetHashCode(QuadriBaseAttribute obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            return obj.GetHashCode();
        }

        /// <summary>
        /// The comparer has no fields, so one instance can be reused anywhere.
        /// </summary>
        public static QuadriAttributeComparer Default = new QuadriAttributeComparer();
    }
}
