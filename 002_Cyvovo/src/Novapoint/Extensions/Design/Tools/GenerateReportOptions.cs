/*
 * Plain holder for six report settings: a section start and end, a fixed interval, a template
 * string, a section mode and a full-length flag. Each property reads and writes its backing field
 * directly, with no range or null checks. The constructor sets both section values and the
 * interval to 0.0, the template to an empty string, the mode to CalculateInterval and FullLength
 * to false.
 */
namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class GenerateReportOptions
    {
        /// <summary>
        /// The explicit numbers fix each mode's integer value, so casting a mode to or from int
        /// gives 0 to 3 in this order.
        /// </summary>
        public enum SectionMode
            { CalculateInterval = 0
            , FixedInterval = 1
            , NoSection = 2
            , QAMode = 3
            }

        private double m_SectionStart;
        private double m_SectionEnd;
        private string m_Template;
        private double m_FixedInterval ;
		private SectionMode m_SectionMode;
		private bool m_FullLength;

        public GenerateReportOptions()
        {
            m_SectionStart = 0.0;
            m_SectionEnd = 0.0;
            m_FixedInterval = 0.0;
            m_Template = "";
            m_SectionMode = SectionMode.CalculateInterval;
            m_FullLength = false;
        }

        public double SectionStart
        {
            get { return m_SectionStart; }
            set { m_SectionStart = value; }
        }

        public double SectionEnd
        {
            get { return m_SectionEnd; }
            set { m_SectionEnd = value; }
        }

        public double FixedInterval
        {
            get { return m_FixedInterval; }
            set { m_FixedInterval = value; }
        }

        public string Template
        {
            get { return m_Template; }
            set { m_Template = value; }
        }

        public SectionMode Mode
        {
            get { return m_SectionMode; }
            set { m_SectionMode = value; }
        }

        public bool FullLength
        {
            get { return m_FullLength; }
            set { m_FullLength = value; }
        }    
    }




}
