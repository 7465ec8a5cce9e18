namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriStringAttribute: its value, a text.
    /// </summary>
    public partial class QuadriStringAttribute
    {
        internal unsafe QuadriStringAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
        {
            m_IsWideString = AttributeType.ValueType == QuadriAttributeValueType.WIDE_STRING;
        }

        /// <summary>
        /// The value of the attribute.
        /// </summary>
        public string Value
        {
            get
            {
                object v = NativeValue;
                return (string)v;
            }
            set
            {
                NativeValue = value;
            }
        }
    }
}
