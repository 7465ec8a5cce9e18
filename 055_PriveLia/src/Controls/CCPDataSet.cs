namespace PriveLia.Controls
{
    /// <summary>
    /// Holds one set of input file settings so a later set can be checked against it.
    /// </summary>
    class CCPDataSet
    {
        private string m_ITPData;
        private string m_PerData;
        private bool m_UseOffset;
        private int m_OffsetValue;

        public CCPDataSet(string sITPData, string sPerData, bool bUseOffset, int iOffsetValue)
        {
            m_ITPData = sITPData;
            m_PerData = sPerData;
            m_UseOffset = bUseOffset;
            m_OffsetValue = iOffsetValue;
        }

        public bool Compare(string sITPData, string sPerData, bool bUseOffset, int iOffsetValue)
        {
            if (m_ITPData == sITPData)
            {
                // A stored offset setting lets any per-file value match, but the offset flag and
                // value must still be equal.
                if (m_PerData == sPerData || m_UseOffset == true)    // This is to compensate for the fact that you don't need to pick a per file with the offset option
                    if (m_UseOffset == bUseOffset)
                        if (m_OffsetValue == iOffsetValue)
                        {
                            return true;
                        }
            }
            return false;
        }
    }
}
