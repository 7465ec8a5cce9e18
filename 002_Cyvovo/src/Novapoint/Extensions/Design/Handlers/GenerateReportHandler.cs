/*
 * Shows a GenerateReportControl dialog for a section range and returns the report options the user
 * confirmed. A handler creates one GenerateReportOptions in its constructor. It also reads the
 * quantity take-off template folder and the English name of the UI culture at that point. Every
 * public ExecuteReportControl overload funnels into the internal one. That method writes the
 * section range into the shared options, builds the dialog around them and passes on the QA
 * callback. It returns the same options object on OK, or null for any other dialog result.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Beldalio.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Handlers
{
    public class GenerateReportHandler
    {
        public static string RoadConfig = "RoadExcelReport.Cfg";
        public static string RailwayConfig = "RailwayExcelReport.Cfg";
        public static string WsConfig = "WSExcelReport.Cfg";
        /// <summary>
        /// Created once per handler, so every call on the same handler hands the dialog, and
        /// returns, this single instance.
        /// </summary>
        private GenerateReportOptions m_ReportOptions;
        private GenerateReportControl m_ReportControl;
        private string m_ReportPath;
        private string m_LanguageCulture;

        public GenerateReportHandler()
        {
            m_ReportOptions = new GenerateReportOptions();
            m_ReportPath = ConfigurationHelper.GetQuantityTakeOffTemplateFolder();
            m_LanguageCulture = ApplicationBase.Instance.Environment.UiCulture.EnglishName;
        }

        /// <summary>
        /// Passed to the dialog on each call; leaving it null switches the dialog's QA mode off
        /// through ActiveQAMode.
        /// </summary>
        public GenerateReportControl.RunQAMode RunQAMode { get; set; }

        internal GenerateReportOptions ExecuteReportControl(double startSection, double endSection, string configFileName, 
            bool isValidSection, RailwayCmd railwayCommand, StationEquationHelper staEquationHelper)
        {
            PrepareOptions(startSection, endSection);
            m_ReportControl = new GenerateReportControl(m_ReportOptions, m_ReportPath, configFileName, m_LanguageCulture, 
                isValidSection, railwayCommand, staEquationHelper);
            m_ReportControl.OnRunQAMode = RunQAMode;
            m_ReportControl.ActiveQAMode = RunQAMode != null;
            // Any result other than OK, such as Cancel, yields null, so callers must check for
            // null before using the options.
            if (m_ReportControl.ShowDialog() == DialogResult.OK)
                return m_ReportOptions;
            else
                return null;
        }

        public GenerateReportOptions ExecuteReportControl(double startSection, double endSection, string configFileName, 
            bool isValidSection, StationEquationHelper staEquationHelper)
        {
            return ExecuteReportControl(startSection, endSection, configFileName, isValidSection, 
                null, staEquationHelper);
        }

        /// <summary>
        /// For use when no section range applies: start and end are 0, the section counts as valid,
        /// and no railway command or station equation helper is given.
        /// </summary>
        public GenerateReportOptions ExecuteReportControl(string configFileName)
        {
            return ExecuteReportControl(0, 0, configFileName, true, 
                null, null);
        }

        private void PrepareOptions(double startSection, double endSection)
        {
            m_ReportOptions.SectionStart = startSection;
            m_ReportOptions.SectionEnd = endSection;
        }
    }
}
