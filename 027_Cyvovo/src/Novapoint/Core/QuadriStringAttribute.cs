using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Represents a Quadri attribute that containes a string
    /// </summary>
    public partial class QuadriStringAttribute : QuadriBaseAttribute
    {
        /// <summary>
        /// Only read here; it is set in the other part of this partial class.
        /// </summary>
        private bool m_IsWideString;

        /// <summary>
        /// Gest is this attribut contains a wide string
        /// </summary>
        public bool IsWideString
        {
            get
            {
                return m_IsWideString;
            }
        }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            // A null value throws NullReferenceException; any other object is stored as its
            // ToString text.
            Value = value.ToString();
        }
    }
} 
