using System;
using System.Text.RegularExpressions;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// An attribute value of a conversion rule as the editor shows it: a plain value, or an
    /// expression written as /pattern/options (options: i ignore case, m multi line, s single
    /// line, x ignore pattern white space), with the format the value is written in.
    /// </summary>
    public class AttributeValue
    {
        /// <summary>
        /// The empty value offered first in the value lists.
        /// </summary>
        public static readonly AttributeValue Empty = new AttributeValue();

        private readonly int m_kind;

        public AttributeValue()
            : this(string.Empty)
        {
        }

        public AttributeValue(string value)
            : this(value, string.Empty, 0)
        {
        }

        /// <summary>
        /// A value with its format. A kind other than 0 marks a special entry of a value list
        /// (such as the entry that opens the value editor), never equal to a typed value.
        /// </summary>
        public AttributeValue(string value, string format, int kind = 0)
        {
            Value = value ?? string.Empty;
            Format = format ?? string.Empty;
            m_kind = kind;
        }

        public AttributeValue(AttributeValue other)
            : this(other.Value, other.Format, other.m_kind)
        {
            IsExpression = other.IsExpression;
        }

        public string Value { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// True when the value is to be matched as a regular expression.
        /// </summary>
        public bool IsExpression { get; set; }

        /// <summary>
        /// Whether the value is written as an expression (/pattern/options). With checkSyntax the
        /// pattern must also compile and the options be known ones.
        /// </summary>
        public bool IsRegEx(bool checkSyntax)
        {
            return IsRegEx(Value, checkSyntax);
        }

        public static bool IsRegEx(string value, bool checkSyntax)
        {
            string pattern;
            RegexOptions options;
            if (!Split(value, out pattern, out options))
            {
                return false;
            }
            if (!checkSyntax)
            {
                return true;
            }
            Regex exp = null;
            return MakeExp(pattern, options, ref exp) == null;
        }

        /// <summary>
        /// Builds the regular expression of the value into exp. Returns null when the value is no
        /// expression (exp stays null) or when it compiles; else the reason it does not.
        /// </summary>
        public string MakeExp(ref Regex exp)
        {
            exp = null;
            string pattern;
            RegexOptions options;
            if (!Split(Value, out pattern, out options))
            {
                return null;
            }
            return MakeExp(pattern, options, ref exp);
        }

        private static string MakeExp(string pattern, RegexOptions options, ref Regex exp)
        {
            if (options == (RegexOptions)(-1))
            {
                return "Unknown regular expression option";
            }
            try
            {
                exp = new Regex(pattern, options);
                return null;
            }
            catch (ArgumentException e)
            {
                exp = null;
                return e.Message;
            }
        }

        /// <summary>
        /// Splits /pattern/options. Unknown options give the options -1.
        /// </summary>
        private static bool Split(string value, out string pattern, out RegexOptions options)
        {
            pattern = null;
            options = RegexOptions.None;
            if (string.IsNullOrEmpty(value) || value.Length < 2 || value[0] != '/')
            {
                return false;
            }
            int end = value.LastIndexOf('/');
            if (end <= 0)
            {
                return false;
            }
            pattern = value.Substring(1, end - 1);
            foreach (char c in value.Substring(end + 1))
            {
                switch (c)
                {
                    case 'i': options |= RegexOptions.IgnoreCase; break;
                    case 'm': options |= RegexOptions.Multiline; break;
                    case 's': options |= RegexOptions.Singleline; break;
                    case 'x': options |= RegexOptions.IgnorePatternWhitespace; break;
                    default: options = (RegexOptions)(-1); return true;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            AttributeValue other = obj as AttributeValue;
            return other != null && other.Value == Value && other.Format == Format
                && other.IsExpression == IsExpression && other.m_kind == m_kind;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode() ^ Format.GetHashCode() ^ m_kind;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
