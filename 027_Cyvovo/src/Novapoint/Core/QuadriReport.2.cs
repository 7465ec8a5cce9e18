namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriReport: where a quantity report goes (and to which printer), and its format.
    /// </summary>
    public partial class QuadriReport
    {
        /// <summary>
        /// Where the report goes.
        /// </summary>
        public ReportDestination Destination { get; set; }

        /// <summary>
        /// The printer, when the report goes to a printer.
        /// </summary>
        public string PrinterName
        {
            get
            {
                return m_printerName;
            }
            set
            {
                m_printerName = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The format (file type) of the report.
        /// </summary>
        public string ReportFormat { get; set; }
    }
}
