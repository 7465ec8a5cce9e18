namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// The quality data of a land use plan: when it was first digitised and last updated, how it
    /// was measured and how accurate it is.
    /// </summary>
    public class LandUsePlanQualityOptions
    {
        public LandUsePlanQualityOptions()
        {
            m_FirstDigitalizationDate = "";
            m_UpdateDate = "";
            m_MeasuremenMethod = "";
            m_Accuracy = "";
        }

        public string FirstDigitalizationDate
        {
            get { return m_FirstDigitalizationDate; }
            set { m_FirstDigitalizationDate = value; }
        }

        public string UpdateDate
        {
            get { return m_UpdateDate; }
            set { m_UpdateDate = value; }
        }

        public string MeasuremenMethod
        {
            get { return m_MeasuremenMethod; }
            set { m_MeasuremenMethod = value; }
        }

        public string Accuracy
        {
            get { return m_Accuracy; }
            set { m_Accuracy = value; }
        }

        private string m_FirstDigitalizationDate;
        private string m_UpdateDate;
        private string m_MeasuremenMethod;
        private string m_Accuracy;
    }
}
