using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Novapoint.Environment.Wrapper;
using structure;
using PriveLiaClassLibrary.Export;
using PriveLiaClassLibrary.Source;
using System.Collections;

namespace PriveLia.RockSupport
{
    #region QvalueReport class
    public class QvalueReport
    {
        private double m_FromProfile; //Start chainage of ShiftReportInterval
        private double m_ToProfile;	//End chainage of ShiftReportInterval
        
        private RefLine  m_RefLine;
        private string m_ReportName;

        private QvalueReportExcel m_ExcelReport;

        //To be able to check if all qv-interval in the seleted StrucSur 
        //is mapped against a roadmodel in the current instance/ProjectFileName
        private string m_sCurrentRoadModel = "";
        //To be able to check if the seleted StrucSur 
        //is mapped against the current project /ProjectFileName
        private string m_sProjectFileName = "";
        //To be able to check if the seleted StrucSur held the current GeometriFileName
        private string m_sCurrentTunnelGeometryName = "";
        /// <summary>
        /// Generates a Qvalue report for the supplied chainage interval.
        /// </summary>
        /// <param name="fromProfileNumber">Start chainage of ShiftReportInterval</param>
        /// <param name="toProfileNumber">End chainage of ShiftReportInterval</param>
        public QvalueReport(RefLine refLine, double fromProfileNumber, double toProfileNumber, string reportName)
        {
            m_RefLine = refLine;
            // Swapped so that m_FromProfile is never greater than m_ToProfile; the interval filter
            // in QvalueReportExcel compares against both bounds and assumes from <= to.
            if (fromProfileNumber > toProfileNumber)
            {
                double tmp = toProfileNumber;
                toProfileNumber = fromProfileNumber;
                fromProfileNumber = tmp;
            }
            m_FromProfile = fromProfileNumber;
            m_ToProfile = toProfileNumber;
            m_ReportName = reportName;
        }
        /// <summary>
        /// Displays the report in Excel or any other installed Excel sheet editor.
        /// </summary>
        public void Show()
        {
            // The try - catch will take care of any exceptions thrown by the excel dll
            try
            {
                //Clear memory
                ClearOldExcelReport();

                // Looks for a language-specific template first
                // (AppPath\Tunnel\Config\<language>\<report>), then falls back to the
                // language-neutral folder.
                string firstPath = string.Format("{0}\\{1}\\{2}\\{3}", NpEnviro.GetAppPath(), @"Tunnel\Config", NpEnviro.GetLanguageCode(), m_ReportName);
                if (!File.Exists(firstPath))
                {
                    firstPath = string.Format("{0}\\{1}\\{2}", NpEnviro.GetAppPath(), @"Tunnel\Config", m_ReportName);
                }
                // Both locations missing: the path is shown to the user and no report is built.
                if (!File.Exists(firstPath))
                {
                    MessageBox.Show(firstPath, Properties.Resource.strErrFileNotFound);
                    return;
                }

                // Generate the report
                m_ExcelReport = new QvalueReportExcel(firstPath, m_RefLine, m_FromProfile, m_ToProfile, MyProjectFileName, MyTunnelGeometryFileName, MyCurrentRoadModel);
            }
            catch (Exception e)
            {
                MessageBox.Show(Properties.Resource.strCreatingExcelReportFailed + Environment.NewLine + e.ToString(), "Exception!");
            }
        }
        /// <summary>
        /// Used to be able to check if all qv-interval in the seleted StrucSur 
        /// is mapped against a roadmodel in the current instance/ProjectFileName.
        /// </summary>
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
        /// <summary>
        /// To be able to check if the seleted StrucSur 
        /// is mapped against the current project /ProjectFileName.
        /// </summary>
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
        /// <summary>
        /// To be able to check if the seleted StrucSur held the 
        /// current GeometriFileName.
        /// </summary>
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
        /// Disposes the previous Excel document before a new one is created, so repeated Show calls
        /// do not leave the earlier report object alive.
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
    #endregion


    #region QvalueReportExcel class
    /// <summary>
    /// Fills a Q-value template: header cells C3 to C6, then one row per interval from row 9,
    /// columns A to M.
    /// </summary>
    internal class QvalueReportExcel : ExcelDocumentClass
    {
        /// <summary>
        /// Fills the Q-value report with the Q-value intervals of the reference line.
        /// </summary>
        public QvalueReportExcel(string templateFileName,
            RefLine m_RefLine, double fromProfile, double toProfile, string MyProjectFileName, string MyTunnelGeometryFileName, string MyCurrentRoadModel) : base(templateFileName)
        {
            double dKey;
            int iIndex = 0;

            Cursor.Current = Cursors.WaitCursor; //Throbber

            // Exit here if the populating part crashed.
            if (ExcelApp == null)
            {
                return;
            }          

            // This culture info bug hunts me. I need to change the current thread culture info to pass formulas to the engine.
            System.Globalization.CultureInfo stdCulture = FixCultureInfoBug();
            
            #region Standard rows
            //Handle DCM via GetDCMModelName, GetDesignTaskName and GetRoadTaskName
            if (GlobalData.GetSingleton().IsDCM)
            {
                Cell("C", 3, m_RefLine.GetDCMModelName());
                Cell("C", 4, m_RefLine.GetDesignTaskName());
                Cell("C", 5, m_RefLine.GetRoadTaskName());
            }
            else
            {
                Cell("C", 3, m_RefLine.GetPathToTunnelProject());
                Cell("C", 4, m_RefLine.GetPathToGeometryFileName());
                Cell("C", 5, m_RefLine.GetPathToRoadGeom());
                
            }    
            Cell("C", 6, DateTime.Now.ToString());
            #endregion
                       
            int iPos = 9;

            List<structure.QInterval> intervals = m_RefLine.GetAllQValueIntervals(fromProfile, toProfile);
            // SortedList keys on start chainage so rows come out in ascending chainage order; keys
            // must be unique, hence the offset below.
            SortedList qsortOrder = new SortedList();
            foreach (structure.QInterval q in intervals)
            {
                dKey = q.GetFromChainage();
                // Intervals with the same start chainage get a tiny offset, e.g. two at 120.0
                // become 120.0 and 120.000001. iIndex keeps growing across all intervals, so
                // offsets only increase and order among equal starts follows input order.
                while(qsortOrder.ContainsKey(dKey))
                {
                    dKey = q.GetFromChainage() + (iIndex++ * 0.000001);
                }
                qsortOrder.Add(dKey, q);           
            }
            foreach (DictionaryEntry item in qsortOrder)
            {
                structure.QInterval q = (structure.QInterval)item.Value;
				//Only Qvalue interval in Qvalue start and end chainage
				if (fromProfile <= q.GetFromChainage() && q.GetFromChainage() < toProfile
                    || (fromProfile < q.GetToChainage() && q.GetToChainage() < toProfile)
                    || (q.GetFromChainage() < fromProfile && toProfile < q.GetToChainage()))
            	{
            		if (q != null)
	                {
	                    Cell("A", iPos, q.GetFromChainage());
	                    Cell("B", iPos, q.GetToChainage());
	                    QParameter param = q.GetQParameter();
	                    // Without Q parameters only the chainages are written, yet the row is
	                    // still consumed.
	                    if (param != null)
	                    {
	                        string strClass = GetClassOfQuality(param.GetQ());
                            Cell("C", iPos, strClass);
	                        Cell("D", iPos, SetRoundOffQ(param.GetQ()));
							// When Q was typed directly the six component parameters are left
							// blank.
							if (!param.QIsTyped())
	                        {
								Cell("E", iPos, param.GetRQD());
								Cell("F", iPos, param.GetJn());
		                        Cell("G", iPos, param.GetJr());
		                        Cell("H", iPos, param.GetJa());
		                        Cell("I", iPos, param.GetJw());
		                        Cell("J", iPos, param.GetSRF());
	                        }
                            Cell("K", iPos, q.GetDateTime());
                            Cell("L", iPos, q.GetSurveyor());
                            Cell("M", iPos, q.GetComment());
	                    }
						iPos++;
	                }
				}
            }
            SetProperty(ExcelApp, "Visible", true);
            SetProperty(ExcelApp, "StatusBar", "Ready");
            SetProperty(ExcelApp, "Cursor", ExcelCursor);
            // Restores the culture saved by FixCultureInfoBug.
            System.Threading.Thread.CurrentThread.CurrentCulture = stdCulture;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rounds Q for display with more decimals the smaller it is: 57.4 becomes 57, 5.46 becomes
        /// 5.5, 0.456 becomes 0.46, 0.0456 becomes 0.046. Below 0.001 the value is returned
        /// unchanged.
        /// </summary>
        private double SetRoundOffQ(double q)
        {
            if (q >= 40)
                return Math.Round(q, 0);
            else if (q >= 10)
                return Math.Round(q, 0);
            else if (q >= 4)
                return Math.Round(q, 1);
            else if (q >= 1)
                return Math.Round(q, 1);
            else if (q >= 0.1)
                return Math.Round(q, 2);
            else if (q >= 0.01)
                return Math.Round(q, 3);
            else if (q >= 0.001)
                return Math.Round(q, 4);
            else
                return q;
        }
        /// <summary>
        /// Maps Q to class letters A (40 and above) down to G (0.001 to 0.01); lower bounds
        /// inclusive, upper exclusive. Values below 0.001 or at or above 100000 give "Out of
        /// range".
        /// </summary>
        private string GetClassOfQuality(double qValue)
        {
            if (0.001 <= qValue && qValue < 0.01)
            {
                return "G";
            }
            else if (0.01 <= qValue && qValue < 0.1)
            {
                return "F";
            }
            else if (0.1 <= qValue && qValue < 1)
            {
                return "E";
            }
            else if (1 <= qValue && qValue < 4)
            {
                return "D";
            }
            else if (4 <= qValue && qValue < 10)
            {
                return "C";
            }
            else if (10 <= qValue && qValue < 40)
            {
                return "B";
            }
            else if (40 <= qValue && qValue < 100000)
            {
                return "A";
            }
            else
                return "Out of range";
        }
    }
    #endregion
}
