/*
 * Builds an Excel geology report from the reference line. It sorts geology zones of type code 4
 * and type code 2 into two chainage-keyed lists, then writes each list to its own worksheet: first
 * to sheet 1, then to sheet 2. Each sheet gets header cells, then one row per zone whose chainage
 * lies strictly between fromProfile and toProfile. Strikes are turned relative to the tunnel axis
 * and wrapped by GetValidStrike. GetNextToProfile steps through Q-value intervals and keeps
 * IsEndOfList, IsNewFromProfile and newFromProfile between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using structure;
using System.Collections;
using PriveLiaClassLibrary.Source;


namespace PriveLia.RockSupport
{
    class DiscontinunityReportExcel : PriveLiaClassLibrary.Export.ExcelDocumentClass
    {
        /// <summary>
        /// Set by GetNextToProfile when its search ran past the last Q interval, and read on the
        /// next call so that call can jump ahead to the following interval.
        /// </summary>
        private bool IsEndOfList;
        /// <summary>
        /// True only after a GetNextToProfile call moved fromProfile to the start of the next
        /// interval; newFromProfile then holds that chainage.
        /// </summary>
        private bool IsNewFromProfile;
        private double newFromProfile;

        public DiscontinunityReportExcel(string templateFileName, RefLine m_RefLine, double fromProfile, double toProfile, 
                                                    string MyProjectFileName, string MyTunnelGeometryFileName, string MyCurrentRoadModel)
            : base(templateFileName)
        {
            // When ExcelApp is null, nothing is written, and the wait cursor and culture are never
            // touched.
            if (ExcelApp == null)
            {
                return;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The culture returned here is put back on the thread at the end of the constructor.
            System.Globalization.CultureInfo CurrCultureInfo = PriveLiaClassLibrary.Export.ExcelDocumentClass.FixCultureInfoBug();


            // Data rows on both sheets start at row 10, below the header cells in C3 to C6.
            int nNoOfRows = 10;
            int nNoOfRowsRock = 10;
            object sheets = GetProperty(ExcelBook,
                                                       "Worksheets");

            int sheetCount = (int)(GetProperty(sheets,
                                                       "Count"));
            object discontinuityQSheet = GetProperty(sheets,
                                                                      "Item",
                                                                      1);

            object rockSupportSheet = GetProperty(sheets,
                                                                      "Item",
                                                                      2);

            // SortedList orders entries by key, so both sheets list zones in ascending chainage.
            // Each key must be unique, which is why equal chainages are nudged below.
            SortedList structureIntervals = new SortedList();
            SortedList rockIntervals = new SortedList();
            double key;


            /*****************************************
             * 
             * First read information from objects
             * 
             * ***************************************/
            int sameKeyCount = 0;
            m_RefLine.GetAllGeology(false);

            foreach (structure.GeologyRegistration geo in m_RefLine.GetAllGeology(false))
            {
               
                switch ((int)(geo.GetType()))
                {
                    // Structural geology
                    case 4:
                        {
                            StrikeDip sd2 = ((structure.GeologyZone)(geo)).GetStrikeDip();
                            key = sd2.GetChainage();
                            // Equal chainages get a tiny offset. If 100 and 100.000001 are both
                            // taken, the tries go 100, 100, 100.000001, 100.000002, because the
                            // first retry uses an offset of 0.
                            while (structureIntervals.ContainsKey(key))
                            {
                                key = sd2.GetChainage() + (sameKeyCount++) * 0.000001;
                            }

                            structureIntervals.Add(key, (structure.GeologyZone)(geo));
                            // The counter is reset so the next duplicate again starts from a zero
                            // offset.
                            sameKeyCount = 0;
                        }
                        break;
                    case 2:
                        {
                            StrikeDip sd2 = ((structure.GeologyZone)(geo)).GetStrikeDip();
                            key = sd2.GetChainage();
                            while (rockIntervals.ContainsKey(key))
                            {
                                key = sd2.GetChainage() + (sameKeyCount++) * 0.000001;
                            }

                            rockIntervals.Add(key, (structure.GeologyZone)(geo));
                            sameKeyCount = 0;
                        }
                        break;
                }
            }

            /*****************************************
             * 
             * 
             * Then write to worksheets
             * 
             * ***************************************/

            /***********************************
             *  WorkSheet
             * ********************************/
            this.ExcelSheet = discontinuityQSheet;

            // In DCM mode the header shows model and task names; otherwise it shows project,
            // geometry and road file paths.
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
            foreach (DictionaryEntry structEntry in structureIntervals) 
            {
                structure.GeologyZone gZone = (structure.GeologyZone)structEntry.Value;
                StrikeDip strikeDip = gZone.GetStrikeDip();

                /************************************
                 * Check if interval is within limits
                 * 
                 * **********************************/
                if (fromProfile < strikeDip.GetChainage() && strikeDip.GetChainage() < toProfile)
                {
                    Cell("A", nNoOfRows, strikeDip.GetChainage());

                    // Int32.MaxValue marks a missing strike, and both the strike cell and the
                    // relative-strike cell then stay empty.
                    if (strikeDip.GetStrike() != Int32.MaxValue)
                    {
                        Cell("B", nNoOfRows, strikeDip.GetStrike());

                        int newStrike = strikeDip.GetStrike();


                        /************************************
                         *  Strike is referenced from 
                         *  true North. Need to convert into 
                         *  tunnel values
                         * 
                         * *********************************/

                        PriveLiaClassLibrary.Source.GlobalData g = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();


                        // The axis direction comes in radians and is converted to degrees, then
                        // truncated. Example: strike 30 with an axis of 1.0 rad gives 57, so 30 -
                        // 57 = -27. An inverted blast direction makes that -207, and
                        // GetValidStrike turns -207 into 153.
                        double ang = g.CurrRefLine.GetAxisDirectionAtChainage(gZone.GetStrikeDip().GetChainage());
                        ang = ang * 180 / Math.PI;

                        newStrike = newStrike - (int)ang;
                        newStrike = newStrike - (g.IsBlastDirectionInverted ? 180 : 0);

                        int validStrike = GetValidStrike(newStrike);

                        Cell("E", nNoOfRows, validStrike);
                    }

                    // THIS IS THE DIP
                    if (strikeDip.GetDip() != Int32.MaxValue)
                    {
                        Cell("C", nNoOfRows, strikeDip.GetDip());
                    }

                    // THIS IS THE Frequency
                    double maxValue = Double.MaxValue;
                    // Double.MaxValue marks a missing frequency.
                    if (gZone.GetFrequency() < maxValue)
                    {
                        Cell("D", nNoOfRows, gZone.GetFrequency());
                    }

                    // The dip is written a second time, into column F.
                    if (strikeDip.GetDip() != Int32.MaxValue)
                    {
                        Cell("F", nNoOfRows, strikeDip.GetDip());
                    }
                    nNoOfRows++;
                }
            }

            // The rock sheet uses a different layout: relative strike in column D, dip in both C
            // and E, and no frequency column.
            this.ExcelSheet = rockSupportSheet;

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

            foreach (DictionaryEntry rockEntry in rockIntervals)
            {
                structure.GeologyZone gZone = (structure.GeologyZone)rockEntry.Value;
                StrikeDip strikeDip = gZone.GetStrikeDip();

                if (fromProfile < strikeDip.GetChainage() && strikeDip.GetChainage() < toProfile)
                {
                    Cell("A", nNoOfRowsRock, strikeDip.GetChainage());

                    if (strikeDip.GetStrike() != Int32.MaxValue)
                    {
                        Cell("B", nNoOfRowsRock, strikeDip.GetStrike());

                        int ang = strikeDip.GetStrike();

                        PriveLiaClassLibrary.Source.GlobalData g = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();

                        // This follows the same axis and blast-direction conversion as the
                        // structure sheet.
                        double ang2 = g.CurrRefLine.GetAxisDirectionAtChainage(gZone.GetStrikeDip().GetChainage());
                        ang2 = ang2 * 180 / Math.PI;

                        ang = ang - (int)ang2;
                        ang = ang - (g.IsBlastDirectionInverted ? 180 : 0);
                        int validStrike = GetValidStrike(ang);

                        Cell("D", nNoOfRowsRock, validStrike);
                    }

                    // THIS IS THE DIP
                    if (strikeDip.GetDip() != Int32.MaxValue)
                    {
                        Cell("C", nNoOfRowsRock, strikeDip.GetDip());
                    }

                    if (strikeDip.GetDip() != Int32.MaxValue)
                    {
                        Cell("E", nNoOfRowsRock, strikeDip.GetDip());
                    }

                    nNoOfRowsRock++;
                }
            }

            // Excel is shown only after both sheets are filled, and the cursor and culture are put
            // back afterwards.
            SetProperty(ExcelApp, "Visible", true);
            SetProperty(ExcelApp, "StatusBar", "Ready");
            SetProperty(ExcelApp, "Cursor", ExcelCursor);
            System.Threading.Thread.CurrentThread.CurrentCulture = CurrCultureInfo;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Wraps an angle in degrees by whole turns. 725 gives 5 and -27 gives 333. A negative
        /// exact multiple of 360 such as -360 gives 360, because one extra turn is added.
        /// </summary>
        private int GetValidStrike(int ang)
        {
            int tmp_ang = ang;
            if (ang >= 360)
            {
                int intPart = (int)(ang / 360.0);
                tmp_ang = tmp_ang - intPart * 360;
            }
            else if (ang < 0)
            {
                int intPart = (int)(Math.Abs(ang / 360.0)) + 1;
                tmp_ang = tmp_ang + intPart * 360;
            }

            return tmp_ang;
        }
        /// <summary>
        /// Finds the chainage where the search from fromProfile should stop, by widening a query of
        /// Q intervals from chainage 0 in 1-metre steps. It assumes at least one interval exists,
        /// since indexing qIntervals.Count - 1 throws on an empty list.
        /// </summary>
        private double GetNextToProfile(RefLine m_RefLine, double fromProfile, double maxToChainage)
        {
            double defaultChainageIntervall = 0.001;
            
            List<structure.QInterval> qIntervals = m_RefLine.GetAllQValueIntervals(0.0, fromProfile + defaultChainageIntervall);
            // prevStart is the number of intervals that start at or before fromProfile plus 0.001.
            // A change in this count means a new interval has begun.
            int prevStart = qIntervals.Count;
            bool keepLooking = true;
            List<structure.QInterval> qIntervalsWithStart = m_RefLine.GetAllQValueIntervals(0.0, maxToChainage); ;
            IsNewFromProfile = false;
            // If the last call stopped at the end of the list and more intervals exist up to
            // maxToChainage, fromProfile moves to the start of the first interval not yet counted,
            // which sits at index qIntervals.Count.
            if (IsEndOfList && fromProfile + defaultChainageIntervall > qIntervals[qIntervals.Count - 1].GetToChainage())
            {
                if ( qIntervalsWithStart.Count > qIntervals.Count)
                {
                    fromProfile = qIntervalsWithStart[qIntervals.Count].GetFromChainage();
                    prevStart++;
                    IsEndOfList = false;
                    IsNewFromProfile = true;
                    this.newFromProfile = fromProfile;
                }
            }

            while (keepLooking)
            {
                // The step grows by one metre on each pass. Example: fromProfile 100 with a new
                // interval starting at 102.5 queries 101.001, 102.001 and then 103.001, where the
                // count rises, so the method returns 103.0.
                defaultChainageIntervall++;
                System.Diagnostics.Debug.WriteLine("FromProfile:" + (fromProfile + defaultChainageIntervall));
                qIntervals = m_RefLine.GetAllQValueIntervals(0.0, fromProfile + defaultChainageIntervall);
                if (prevStart != qIntervals.Count)
                {
                    // Subtracting 0.001 removes the initial offset, so the result is fromProfile
                    // plus a whole number of metres.
                    return fromProfile + defaultChainageIntervall - 0.001;
                }
                else if (fromProfile + defaultChainageIntervall > qIntervals[qIntervals.Count - 1].GetToChainage())
                {
                    IsEndOfList = true;
                    return qIntervals[qIntervals.Count - 1].GetToChainage();
                }
                else
                {
                    prevStart = qIntervals.Count;
                }

            }

            // The loop leaves only through its return statements.
            return 0.0;

        }

    }

}
