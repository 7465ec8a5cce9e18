// Stands in for DevExpress: reads the text of a filter condition.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    internal class CriteriaParser
    {
        private readonly List<string> m_tokens = new List<string>();
        private int m_pos;

        public CriteriaParser(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '[')
                {
                    int end = text.IndexOf(']', i);
                    if (end < 0) throw new FormatException("Missing ] in filter: " + text);
                    m_tokens.Add(text.Substring(i, end - i + 1));
                    i = end + 1;
                }
                else if (c == '\'')
                {
                    var sb = new StringBuilder("'");
                    i++;
                    while (i < text.Length)
                    {
                        if (text[i] == '\'' && i + 1 < text.Length && text[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                        if (text[i] == '\'') break;
                        sb.Append(text[i++]);
                    }
                    m_tokens.Add(sb.ToString());
                    i++;
                }
                else if ("(),".IndexOf(c) >= 0) { m_tokens.Add(c.ToString()); i++; }
                else if ("=<>!".IndexOf(c) >= 0)
                {
                    int start = i++;
                    while (i < text.Length && "=<>".IndexOf(text[i]) >= 0) i++;
                    m_tokens.Add(text.Substring(start, i - start));
                }
                else
                {
                    int start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && "()[],'=<>!".IndexOf(text[i]) < 0) i++;
                    m_tokens.Add(text.Substring(start, i - start));
                }
            }
        }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            if (m_pos < m_tokens.Count) throw new FormatException("Unexpected '" + m_tokens[m_pos] + "' in filter");
            return result;
        }

        private string Peek()
        {
            return m_pos < m_tokens.Count ? m_tokens[m_pos] : null;
        }

        private bool Take(string token)
        {
            if (!string.Equals(Peek(), token, StringComparison.OrdinalIgnoreCase)) return false;
            m_pos++;
            return true;
        }

        private CriteriaOperator ParseOr()
        {
            var list = new List<CriteriaOperator> { ParseAnd() };
            while (Take("Or")) list.Add(ParseAnd());
            return list.Count == 1 ? list[0] : new GroupOperator(GroupOperatorType.Or, list);
        }

        private CriteriaOperator ParseAnd()
        {
            var list = new List<CriteriaOperator> { ParseNot() };
            while (Take("And")) list.Add(ParseNot());
            return list.Count == 1 ? list[0] : new GroupOperator(GroupOperatorType.And, list);
        }

        private CriteriaOperator ParseNot()
        {
            return Take("Not") ? new UnaryOperator(ParseNot()) : ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseOperand();
            if (Take("In"))
            {
                if (!Take("(")) throw new FormatException("Missing ( after In");
                var values = new List<CriteriaOperator>();
                while (!Take(")"))
                {
                    values.Add(ParseOperand());
                    Take(",");
                }
                return new InOperator(left, values);
            }
            var sign = Peek();
            BinaryOperatorType type;
            switch (sign)
            {
                case "=": case "==": type = BinaryOperatorType.Equal; break;
                case "<>": case "!=": type = BinaryOperatorType.NotEqual; break;
                case ">": type = BinaryOperatorType.Greater; break;
                case "<": type = BinaryOperatorType.Less; break;
                case "<=": type = BinaryOperatorType.LessOrEqual; break;
                case ">=": type = BinaryOperatorType.GreaterOrEqual; break;
                // Any other word after an operand ends the comparison, so Between, Like and Is
                // Null, which DevExpress reads, make ParseAll fail here.
                default: return left;
            }
            m_pos++;
            return new BinaryOperator(left, ParseOperand(), type);
        }

        private CriteriaOperator ParseOperand()
        {
            var token = Peek() ?? throw new FormatException("Filter ends too soon");
            m_pos++;
            if (token == "(")
            {
                var inner = ParseOr();
                if (!Take(")")) throw new FormatException("Missing ) in filter");
                return inner;
            }
            if (token.StartsWith("[")) return new OperandProperty(token.Substring(1, token.Length - 2));
            if (token.StartsWith("'")) return new OperandValue(token.Substring(1));
            // Every number is read as a double, so 2 gives 2.0, where DevExpress keeps a whole
            // number as an int.
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)) return new OperandValue(number);
            if (string.Equals(token, "True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
            if (string.Equals(token, "False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
            if (string.Equals(token, "Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
            // A bare word becomes a field name, while DevExpress reads a word followed by ( as a
            // function such as Contains([Name], 'x'); here the ( is left unread and ParseAll
            // fails.
            return new OperandProperty(token);
        }
    }
}
