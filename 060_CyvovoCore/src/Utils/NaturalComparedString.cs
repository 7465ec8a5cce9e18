using System;

namespace Cyvovo.Core.Utils
{
    /// <summary>
    /// A text that sorts the way a person sorts names (see <see cref="NaturalStringComparer"/>):
    /// a grid cell showing it puts "Task 2" before "Task 10". It shows as the text itself.
    /// </summary>
    public sealed class NaturalComparedString : IComparable
    {
        private static readonly NaturalStringComparer s_Comparer = new NaturalStringComparer();
        private readonly string m_Text;

        public NaturalComparedString(string text)
        {
            m_Text = text;
        }

        public int CompareTo(object obj)
        {
            return s_Comparer.Compare(m_Text, (obj as NaturalComparedString)?.m_Text ?? obj?.ToString());
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
