namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriEnumStringValue: a legal text value of an enum attribute type.
    /// </summary>
    public partial class QuadriEnumStringValue
    {
        internal QuadriEnumStringValue(int id, string value)
            : base(id, value, value, false)
        {
            m_Value = value;
        }
    }
}
