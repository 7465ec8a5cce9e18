/*
 * Builds a discontinuity Excel report for a profile range along a reference line, using a report
 * configuration file found under the application's tunnel config folder. The constructor stores
 * the line, the range and the report file name. The three string properties should be set before
 * Show, because Show passes their values at that moment to the Excel report constructor. Each Show
 * call disposes the previous report before creating a new one, so an instance holds at most one
 * live report.
 */
using System;
using System.IO;


using System.Windows.Forms;

using Novapoint.Environment.Wrapper;

namespace PriveLia.RockSupport
{
  public class DiscontinunityReport
  {

    private double m_FromProfile;
    private double m_ToProfile;
    private structure.RefLine m_RefLine;
    private string m_ReportName;
    DiscontinunityReportExcel m_ExcelReport;
    private string m_sCurrentRoadModel = "";
    private string m_sProjectFileName = "";
    private string m_sCurrentTunnelGeometryName = "";
    public DiscontinunityReport(structure.RefLine refLine, double fromProfileNumber, double toProfileNumber, string reportName)
    {
      m_RefLine = refLine;
      // Puts the range in ascending order, e.g. from 500 and to 200 are stored as from 200 and to
      // 500.
      if (fromProfileNumber > toProfileNumber)
      {
        double dTemp = toProfileNumber;
        toProfileNumber = fromProfileNumber;
        fromProfileNumber = dTemp;
      }
      m_FromProfile = fromProfileNumber;
      m_ToProfile = toProfileNumber;
      m_ReportName = reportName;

    }
    public void Show()
    {
      try
      {
        ClearOldExcelReport();

        // Tries the language-specific subfolder first and falls back to the Config folder itself
        // when no file exists there.
        string sTunnelConfig = string.Format(@"{0}\{1}\{2}\{3}", NpEnviro.GetAppPath(), @"Tunnel\Config", NpEnviro.GetLanguageCode(), m_ReportName);
        if (!File.Exists(sTunnelConfig))
        {
          sTunnelConfig = string.Format(@"{0}\{1}\{2}", NpEnviro.GetAppPath(), @"Tunnel\Config", m_ReportName);
        }

        if (!File.Exists(sTunnelConfig))
        {
          // Shows the missing path as the message text and the resource string as the caption.
          MessageBox.Show(sTunnelConfig, Properties.Resource.strErrFileNotFound);
          return;
        }
        m_ExcelReport = new DiscontinunityReportExcel(sTunnelConfig, m_RefLine, m_FromProfile, m_ToProfile, MyProjectFileName, MyTunnelGeometryFileName, MyCurrentRoadModel);
      }
      catch (Exception ex)
      {
        // Any failure, including one inside the report constructor, is reported to the user and
        // not rethrown.
        MessageBox.Show(Properties.Resource.strCreatingExcelReportFailed + Environment.NewLine + ex.ToString(), "Exception!");
      }
    }
    public string MyCurrentRoadModel
    {
      get
      {
        return m_sCurrentRoadModel;
      }
      set
      {
        m_sCurrentRoadModel = value;
      }
    }
    public string MyProjectFileName
    {
      get
      {
        return m_sProjectFileName;
      }
      set
      {
        m_sProjectFileName = value;
      }
    }
    public string MyTunnelGeometryFileName
    {
      get
      {
        return m_sCurrentTunnelGeometryName;
      }
      set
      {
        m_sCurrentTunnelGeometryName = value;
      }
    }
    /// <summary>
    /// Nulling after Dispose keeps a later call from disposing the same report twice.
    /// </summary>
    private void ClearOldExcelReport()
    {
      if (m_ExcelReport != null)
      {
        m_ExcelReport.Dispose();
        m_ExcelReport = null;
      }
    }




  }
}
