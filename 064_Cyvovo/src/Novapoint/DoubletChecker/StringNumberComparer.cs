/*
 * Orders strings naturally, so digit runs compare by numeric value: "x9" sorts before "x10".
 * Compare walks both strings in step and hands digit runs to CompareNumbers, which uses ScanNumber
 * to find each run's end and first non-zero digit and then moves both indexes onto the runs' last
 * digits. Null and empty strings sort first, and a string starting with a non-alphanumeric
 * character sorts before one starting with a letter or digit.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public sealed class StringNumberComparer : IComparer<string>
    {
        public int Compare(string s1, string s2)
        {
            if (string.IsNullOrEmpty(s1))
            {
                if (string.IsNullOrEmpty(s2))
                    return 0;

                return -1;
            }

            if (string.IsNullOrEmpty(s2))
                return 1;

            int s1Length = s1.Length;
            int s2Length = s2.Length;

            bool isS1Letter = char.IsLetterOrDigit(s1[0]);
            bool isS2Letter = char.IsLetterOrDigit(s2[0]);
            // Check for letters and digits, they sort after other characters
            if (isS1Letter && !isS2Letter)
                return 1;
            if (!isS1Letter && isS2Letter)
                return -1;

            // Loop through each string
            int i1 = 0;
            int i2 = 0;
            // Both strings have at least one character here, since empty strings returned above.
            do
            {
                // Get the current character
                char char1 = s1[i1];
                char char2 = s2[i2];

                // Check for digits, digits are smallest
                isS1Letter = char.IsDigit(char1);
                // Here the flags mean "is digit": a digit sorts before any non-digit, and two
                // digits start a numeric comparison.
                isS2Letter = char.IsDigit(char2);
                if (!isS1Letter && !isS2Letter)
                {
                    // chars are not digits, do comparison
                    if (char1 != char2)
                    {
                        bool isCharLetter = char.IsLetter(char1);
                        bool isChar2Letter = char.IsLetter(char2);
                        // Letters compare case-insensitively by upper-case code, so "a" and "A"
                        // are equal; two non-letters compare by code; a letter sorts after a
                        // non-letter.
                        if (isCharLetter && isChar2Letter)
                        {
                            char1 = char.ToUpper(char1);
                            char2 = char.ToUpper(char2);
                            int result = char1 - char2;

                            if (result != 0)
                                return result;
                        }
                        else if (!isCharLetter && !isChar2Letter)
                        {
                            int result = char1 - char2;

                            if (result != 0)
                                return result;
                        }
                        else if (isCharLetter)
                        {
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
                else if (isS1Letter && isS2Letter)
                {
                    int result = CompareNumbers(s1, s1Length, ref i1, s2, s2Length, ref i2);

                    if (result != 0)
                        return result;
                }
                else if (isS1Letter)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }

                // After a digit run the indexes sit on its last digit, so this step moves past it.
                // Running out of s1 first gives -1, of both gives 0, and of s2 first falls through
                // to 1.
                i1++;
                i2++;

                if (i1 >= s1Length)
                {
                    if (i2 >= s2Length)
                        return 0;

                    return -1;
                }
            } while (i2 < s2Length);

            return 1;
        }


        /// <summary>
        /// Compares two digit runs by significant length, then digit by digit, then by total
        /// length. nzLength1 holds s2's significant length, so a longer s2 run yields -1: "x10"
        /// against "x9" returns 1. On equal values the run with more leading zeros sorts first:
        /// "07" against "007" returns 1.
        /// </summary>
        static int CompareNumbers(string s1, int s1Length, ref int i1, string s2, int s2Length, ref int i2)
        {
            ScanNumber(s1, s1Length, i1, out int nzStart1, out int end1);
            ScanNumber(s2, s2Length, i2, out int nzStart2, out int end2);

            int startI1 = i1;
            i1 = end1 - 1;

            int startI2 = i2;
            i2 = end2 - 1;

            int nzLength1 = end2 - nzStart2;
            int nzLength2 = end1 - nzStart1;

            if (nzLength1 == nzLength2)
            {
                int i = nzStart1, j = nzStart2;
                while (i <= i1)
                {
                    int result = s1[i] - s2[j];
                    if (result != 0)
                        return result;

                    i++;
                    j++;
                }
                nzLength1 = end1 - startI1;
                nzLength2 = end2 - startI2;
                if (nzLength1 == nzLength2)
                {
                    return (0);
                }
            }
            if (nzLength1 > nzLength2)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Starting on a digit, advances end past consecutive digits and nzStart past leading '0'
        /// characters; "a007b" from index 1 gives nzStart 3 and end 4, and an all-zero run gives
        /// nzStart equal to end.
        /// </summary>
        static void ScanNumber(string s, int length, int start, out int nzStart, out int end)
        {
            nzStart = start;
            end = start;
            bool countZeros = true;
            char c = s[end];
            do
            {
                if (countZeros)
                {
                    if ('0' == c)
                    {
                        nzStart++;
                    }
                    else
                    {
                        countZeros = false;
                    }
                }
                end++;
                if (end >= length)
                    break;

                c = s[end];
            } while (char.IsDigit(c));

        }
    }
}
