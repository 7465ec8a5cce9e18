using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriReportDefinition: the kind and layout of a quantity report and the fields it lists.
    /// </summary>
    public partial class QuadriReportDefinition
    {
        /// <summary>
        /// The kind of report.
        /// </summary>
        public string TypeOfReport { get; set; }

        /// <summary>
        /// The layout of the report.
        /// </summary>
        public string ReportLayout { get; set; }

        /// <summary>
        /// True when the report lists the length of each section.
        /// </summary>
        public bool DoesIncludeSectionLength { get; set; }

        /// <summary>
        /// A file that shows what the report looks like.
        /// </summary>
        public string ExampleFile { get; set; }

        /// <summary>
        /// The length the report divides the alignment into, when it uses fixed lengths.
        /// </summary>
        public double FixedLength { get; set; }

        /// <summary>
        /// The level the report sums at, when it uses a fixed level.
        /// </summary>
        public int FixedLevel { get; set; }

        /// <summary>
        /// The fields of the report, in order.
        /// </summary>
        public List<QuadriReportFieldItem> ReportFields
        {
            get
            {
                return m_ReportFields;
            }
        }

        private readonly List<QuadriReportFieldItem> m_ReportFields = new List<QuadriReportFieldItem>();
    }
}
