namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriDateTime: made from a System.DateTime. The moment is kept in UTC; a local or unspecified
    /// time is taken as local time, and DateTime.MinValue stays the empty value.
    /// </summary>
    public partial struct QuadriDateTime
    {
        public QuadriDateTime(System.DateTime dateTime)
        {
            if (dateTime == System.DateTime.MinValue)
            {
                m_DateTime = System.DateTime.MinValue;
            }
            else if (dateTime.Kind == System.DateTimeKind.Utc)
            {
                m_DateTime = dateTime;
            }
            else
            {
                m_DateTime = dateTime.ToUniversalTime();
            }
        }
    }
}
