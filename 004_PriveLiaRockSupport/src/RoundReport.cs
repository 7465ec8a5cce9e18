/*
 * Builds an Excel report of the blast rounds in a diary. RoundReport.Show collects the rounds in
 * one of two ways. It reads them straight from the diary, or in DCM mode it reloads faces and
 * rounds from the connected structures into a cloned diary. Each round is wrapped in a RoundItem
 * that carries the tube name, face name and road path found through the round's face id. The items
 * are sorted by tube, face, date and time, and RoundReportExcel writes them into a template with a
 * running length total for each tube/face. TubeToRoadModelMapping groups faces under one tube name
 * and road model path, ShiftWrapperUtil turns the wrapper's ArrayLists into typed lists, and
 * RoundArgs carries round data as event arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Novapoint.Environment.Wrapper;
//for Diary, Round and Structure
using structure;
using System.Text;
using PriveLiaClassLibrary.Export;
using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
    #region RoundArgs class
    /// <summary>
    /// Event data for one round: the chainages and blast direction are fixed at construction, while
    /// the round number, new round number and the two flags can be changed by whoever receives the
    /// event.
    /// </summary>
    internal class RoundArgs : EventArgs
    {
        private string m_RoundNumber;
        private string m_NewRoundNumber;
        private double m_From;
        private double m_To;
        private bool m_BlastdirectionAscending;
        private bool m_RoundNumberUnique;
        private bool m_Update;

        public RoundArgs(string roundnumber, double from, double to, bool ascending)
        {
            m_RoundNumber = roundnumber;
            // NewRoundNumber starts equal to RoundNumber, so it reads as unchanged unless someone
            // sets it; m_Update is not set here and stays false.
            m_NewRoundNumber = roundnumber;
            m_From = from;
            m_To = to;
            m_BlastdirectionAscending = ascending;
            m_RoundNumberUnique = false;
        }

        public string RoundNumber
        {
            get { return m_RoundNumber; }
            set { m_RoundNumber = value; }
        }
        public string NewRoundNumber
        {
            get { return m_NewRoundNumber; }
            set { m_NewRoundNumber = value; }
        }
        public double FromChainage
        {
            get { return m_From; }
        }
        public double ToChainage
        {
            get { return m_To; }
        }
        public bool IsBlastdirectionAscending
        {
            get { return m_BlastdirectionAscending; }
        }
        public bool RoundNumberUnique
        {
            get { return m_RoundNumberUnique; }
            set { m_RoundNumberUnique = value; }
        }
        public bool Update
        {
            get { return m_Update; }
            set { m_Update = value; }
        }
    }
    #endregion


    #region ShiftWrapperUtil class
    /// <summary>
    /// Copies the ArrayList results of the wrapper calls into typed lists; the cast in each foreach
    /// throws InvalidCastException if an element is not of the expected type.
    /// </summary>
    internal class ShiftWrapperUtil
    {
        internal static List<DiaryItem> GetDiaryItems(Diary d)
        {
            // Get all modifications
            ArrayList arr = new ArrayList();
            d.GetDiaryItems(arr);

            List<DiaryItem> listDiaryItems = new List<DiaryItem>();

            // Enumerate the modifications
            foreach (DiaryItem item in arr)
            {
                listDiaryItems.Add(item);
            }

            return listDiaryItems;
        }
        internal static List<Round> GetRounds(DiaryItem di)
        {
            // Get all rounds
            ArrayList arr = new ArrayList();
            di.GetRounds(arr);

            List<Round> listRounds = new List<Round>();

            // Enumerate the rounds
            foreach (Round round in arr)
            {
                listRounds.Add(round);
            }
            
            return listRounds;
        }

    }
    #endregion


    #region TubeToRoadModelMapping class
    /// <summary>
    /// <![CDATA[
    /// Use this class with caution !!!!
    /// USE LINQ for 
    /// Sort(Unsortable) - unsortable,( like a List<> with diffrent classtypes ) Not possible.
    /// Filter(unfullfillable) - unfullfillable, No gurantee to fullfill regarding tunnelname.
    /// ]]>
    /// </summary>
	internal class TubeToRoadModelMapping : IComparable
	{
		/// <summary>
		/// These two values mirror the faces: AddFace takes them from the newest face and the
		/// setters push them back to every face held.
		/// </summary>
		private string m_RoadModelPath;
        private string m_TubeName;
        
		//A tube could be mapped against more than one roadpath
        //A Roadpath could be mapped against more than one tube
        private List<Face> m_Faces = new List<Face>();

        #region constructor

        /// <summary>
        /// Takes the tubename and the roadmodelpath from the supplied face.
        /// </summary>
        /// <param name="f"></param>
        public TubeToRoadModelMapping(Face f)
        {
            // A null face gives an empty mapping whose tube name and road path stay null.
            if (f != null)
            {
                this.AddFace(f);
            }
        }
        #endregion

        #region properties

        public string TubeName
        {
            get
            {
                return m_TubeName;
            }
            set
            {
                m_TubeName = value;
                // Setting the name writes it to every held face as well, so the mapping and its
                // faces keep the same value.
                foreach (Face f in m_Faces)
                {
                    f.SetTubeName(value);
                }
            }
        }
		public string RoadModelPath
        {
            get
            {
				return m_RoadModelPath;
			}
			set
			{
				m_RoadModelPath = value;
                foreach (Face f in m_Faces)
                {
                    f.SetRoadModelPath(value);
                }
			}
		}
        /// <summary>
        /// Exists any BlastFaces where the attribute FaceName is untouched empty.
        /// </summary>
        public bool MissingFaceName
        {
            get
            {
                foreach (Face f in m_Faces)
                {
                    // Only a name equal to string.Empty counts as missing; a null name does not.
                    if (f.GetFaceName() == string.Empty)
                        return true;
                }
                return false;
            }
        }
        
        #endregion

        #region public functions

        #region Save
        public void Save()
        {
        }
        #endregion

        #region AddFace
        public void AddFace(Face f)
        {
            m_Faces.Add(f);
            // Because the setters rewrite all held faces, each face ends up with the road path and
            // tube name of the face added last.
            RoadModelPath = f.GetRoadModelPath();
            TubeName = f.GetTubeName();
        }
		public List<Face> GetFaceList()
        {
            // Returns the list itself, not a copy, so changes made by the caller change this
            // mapping.
            return m_Faces;
        }
        public void SetFaceList(List<Face> lFaces)
        {
            // Replaces the list without updating m_TubeName or m_RoadModelPath, so those keep
            // their old values until a setter or AddFace runs.
            m_Faces = lFaces;
        }
        #endregion

        #region RoadModelExist function
		/// <summary>
        /// Filter out any faulty roadmodels
        /// </summary>
        public bool RoadModelExist
        {
            get
            {                
                // File.Exists gives false for a null or empty path or for a file that cannot be
                // accessed, not only for a missing file.
                return File.Exists(RoadModelPath);
            }
        }
        #endregion

        #region CompareTo
        public int CompareTo(object obj)
        {
            if (obj is TubeToRoadModelMapping)
            {
                TubeToRoadModelMapping other = (TubeToRoadModelMapping)obj;
				// Orders mappings by road model path with a culture-sensitive string compare, so
				// sorting puts mappings that share a path next to each other; a null path on this
				// instance throws.
				return RoadModelPath.CompareTo(other.RoadModelPath);
            }
            // Any other argument, null included, throws ArgumentException, because the is test
            // fails for null.
            throw new ArgumentException("Object is not a ProjectFileNameToFaces");
        }
        #endregion
        #endregion
    }
    #endregion
    #region RoundComparerByDate

    /// <summary>
    /// Sorts by tube name, then face name, then date, then time, so each face's rounds come out in
    /// time order. Example: two rounds in the same tube and face, both dated the same day, at 14:00
    /// and 08:00: the 08:00 round sorts first.
    /// </summary>
    internal class RoundComparerByDate : IComparer<RoundItem>
    {
        public int Compare(RoundItem x, RoundItem y)
        {
            if (x.TubeName != y.TubeName)
            {
                return x.TubeName.CompareTo(y.TubeName);
            }
            else if (x.FaceName != y.FaceName)
            {
                return x.FaceName.CompareTo(y.FaceName);
            }
            else if (x.Round.GetDate() < y.Round.GetDate())
            {
                return -1;
            }
            else if (x.Round.GetDate() > y.Round.GetDate())
            {
                return 1;
            }
            else if (x.Round.GetTime() < y.Round.GetTime())
            {
                return -1;
            }
            else if (x.Round.GetTime() > y.Round.GetTime())
            {
                return 1;
            }
            // Equal items return 0, and List.Sort is unstable, so rounds with identical keys may
            // come out in any order.
            return 0;
        }
    }
    #endregion
    /// <summary>
    /// One report row: a round together with the names looked up from its face.
    /// </summary>
    public class RoundItem
    {
        private Round m_Round;
        private string m_TubeName;
        private string m_RoadPath;
        private string m_FaceName;

        public Round Round
        {
            get { return m_Round; }
            set { m_Round = value; }
        }
        public string TubeName
        {
            get { return m_TubeName; }
            set { m_TubeName = value; }
        }
        public string RoadPath
        {
            get { return m_RoadPath; }
            set { m_RoadPath = value; }
        }

        public string FaceName
        {
            get { return m_FaceName; }
            set { m_FaceName = value; }
        }
    }

    #region RoundReport class
    /// <summary>
    /// Report of the blast rounds in a diary.
    /// </summary>
    public class RoundReport
    {
        private structure.Diary m_Diary;
        private String m_ShiftLogFileName;
        private string m_GeoTaskGUID;
        
        //a pointer to the excel document.
        private RoundReportExcel m_ExcelReport;

        /// <summary>
        /// Generate a report of the rounds in the xml-file.
        /// </summary>
        public RoundReport(Diary diary, string filename, string sSourceGeoTaskGUID)
        {
            // Only stores the inputs; nothing is read until Show is called.
            m_Diary = diary;
            m_ShiftLogFileName = filename;
            m_GeoTaskGUID = sSourceGeoTaskGUID;
        }

		#region Show
		/// <summary>
        /// A show function.
		/// Generate an Excel report
		/// </summary>
		public void Show()
		{
            List<RoundItem> roundItems;
            // In DCM mode the rounds are reloaded from the connected structures and filtered by
            // the GeoTask GUID; otherwise they are read from the diary as it is.
            if(GlobalData.GetSingleton().IsDCM)
            {
                roundItems = GetRoundsForRoundReport(m_Diary, m_GeoTaskGUID);
            }
            else
            {
                roundItems = GetRounds(m_Diary);
            }
            RoundComparerByDate rbd = new RoundComparerByDate();
            roundItems.Sort(rbd);

			// Only the template lookup and the Excel creation are inside the try; an exception
			// while collecting or sorting rounds reaches the caller instead.
			try
			{
                //Clear memory
			    ClearOldExcelReport();

		        // Looks for the template under Tunnel\Config in a folder named after the language
		        // code first, then falls back to Tunnel\Config itself.
		        string filename = string.Format("{0}\\{1}\\{2}\\{3}", NpEnviro.GetAppPath(), @"Tunnel\Config", NpEnviro.GetLanguageCode(), "BlastReport.xlt");

                if (!File.Exists(filename))
                {
                    filename = string.Format("{0}\\{1}\\{2}", NpEnviro.GetAppPath(), @"Tunnel\Config", "BlastReport.xlt");
                }
                if (!File.Exists(filename))
                {
                    // Shows the missing path as the message text; by this point the previous
                    // report has already been disposed, so no report stays open.
                    MessageBox.Show(filename, Properties.Resource.strErrFileNotFound);
                    return;
                }

			    //Generate the report
				m_ExcelReport = new RoundReportExcel(roundItems, m_ShiftLogFileName, filename);
			}
			catch (Exception e)
			{
				MessageBox.Show(Properties.Resource.strCreatingExcelReportFailed + Environment.NewLine + e.ToString(), "Exception!");
			}
		}
        #endregion
        #region PrintDebugString
        /// <summary>
        /// Appends one line per round to the caller's builder, with number, date, time, face id and
        /// both chainages.
        /// </summary>
        public static void PrintDebugString(List<Round> rounds, StringBuilder b  )
        {
            foreach (Round round in rounds)
            {
                string myRound = string.Format("#:{0} - date:{1} - time:{2} - face:{3} - to:{4} from:{5}",round.GetRoundNumber(),round.GetDate().ToShortDateString(),round.GetTime().ToShortTimeString(),round.GetFaceId(), round.GetToChainage(),round.GetFromChainage());                
                b.Append(myRound + Environment.NewLine);
            }
        }
        #endregion
        #region GetRounds
        /// <summary>
        /// Each lookup scans all faces of the diary for every round, so the work grows with rounds
        /// times faces. A face id that matches no face gives empty names and an empty road path.
        /// </summary>
        public static List<RoundItem> GetRounds(Diary diary)
        {                       
            List<RoundItem> rounds = new List<RoundItem>();
      
            ArrayList diaryItems = new ArrayList();
            diary.GetDiaryItems(diaryItems);

            foreach (DiaryItem item in diaryItems)
            { 
                ArrayList arr = new ArrayList();
                item.GetRounds(arr);

                // Enumerate the rounds
                foreach (Round round in arr)
                {    
                    RoundItem roundItem = new RoundItem();
                    roundItem.Round = round;
                    roundItem.TubeName = GetTubeNameFromId(diary, round.GetFaceId()); 
                    roundItem.FaceName = GetFaceNameFromId(diary, round.GetFaceId()); 
                    roundItem.RoadPath = GetRoadPathFromId(diary, round.GetFaceId());
                    rounds.Add(roundItem);
                }
            }
            return rounds;
        }
        #region GetRoundsForRoundReport
        /// <summary>
        /// sGeoTaskGUID must be non-null, because its Length is read. An empty GUID takes rounds
        /// from every connection, while any other value takes rounds only from the connection
        /// string equal to it. Faces are taken from all connections either way.
        /// </summary>
        public static List<RoundItem> GetRoundsForRoundReport(Diary iDiary, string sGeoTaskGUID)
        {            
            List<RoundItem> rounds = new List<RoundItem>();

            ArrayList connections = new ArrayList();
            ArrayList diaryItems = new ArrayList();
            ArrayList nonDCMMine = new ArrayList();
            Diary localDiary = null;
            string strGeometry = "";
            int iCount = 0;
            int iOpenFlags = 1;

            // Clearing and reloading below act on the clone returned here, not on the iDiary
            // object itself.
            localDiary = iDiary.CloneElement();
            localDiary.GetDCMConnections(connections);
            
            localDiary.GetDiaryItems(diaryItems);
            // Existing rounds are removed so the items hold only rounds transferred from the
            // structures.
            for (int i = 0; i < diaryItems.Count; i++)
            {
                ((DiaryItem)diaryItems[i]).ClearRounds();
            }

            // Faces are cleared so the later name lookups resolve against faces loaded from the
            // structures.
            localDiary.ClearFaces();
            //Load a list of all structurs linked to the Diary.
            foreach (string s in connections)
            {
                Structure s2 = new Structure();
                s2.LoadStructure(s, nonDCMMine, ref strGeometry, out iCount, null, 0);
                s2.TransferFacesToDiary(localDiary, iOpenFlags);

                //Transfer only the rounds from the structures where the
                //DCM-connection is specified.
                if (sGeoTaskGUID.Length < 1 || sGeoTaskGUID == s)
                {
                    // Rounds are transferred only for the matching connection, but faces from
                    // every connection were already transferred above, so rounds can still find
                    // their face names.
                    s2.TransferRoundsToDiary(localDiary, iOpenFlags);
                }
                // Each structure is disposed once its faces and rounds have been handed to the
                // diary.
                s2.Dispose();
                // Open flag 1 is passed only for the first structure's transfers; every later
                // structure gets 0.
                iOpenFlags = 0;
            }

            // Rounds are read from the item objects fetched before the loop, after all transfers
            // have run.
            foreach (DiaryItem item in diaryItems)
            {
                ArrayList arr = new ArrayList();
                item.GetRounds(arr);

                // Enumerate the rounds
                foreach (Round round in arr)
                {
                    RoundItem roundItem = new RoundItem();
                    roundItem.Round = round;
                    // Lookups use localDiary, whose faces came from the structures, rather than
                    // the caller's diary.
                    roundItem.TubeName = GetTubeNameFromId(localDiary, round.GetFaceId());
                    roundItem.FaceName = GetFaceNameFromId(localDiary, round.GetFaceId());
                    roundItem.RoadPath = GetRoadPathFromId(localDiary, round.GetFaceId());
                    rounds.Add(roundItem);
                }
            }
            return rounds;
        }
        #endregion
        #region Functions
        /// <summary>
        /// A kind of Foreign key function, no fk:s in xml.
        /// </summary>
        /// <param name="diary"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetTubeNameFromId(Diary diary, long id)
        {
            // Linear search in which the first face with a matching id wins; no match returns
            // String.Empty.
            ArrayList arr = new ArrayList();
            diary.GetFaces(arr);

            // Enumerate the faces
            foreach (Face face in arr)
            {
                if (id == face.GetFaceId())
                {
                    return face.GetTubeName();
                }
            }
            return String.Empty;
        }
        public static string GetFaceNameFromId(Diary diary, long id)
        {
            ArrayList arr = new ArrayList();
            diary.GetFaces(arr);

            // Enumerate the faces
            foreach (Face face in arr)
            {
                if (id == face.GetFaceId())
                {
                    return face.GetFaceName();
                }
            }
            return String.Empty;
        }
        public static string GetRoadPathFromId(Diary diary, long id)
        {
            ArrayList arr = new ArrayList();
            diary.GetFaces(arr);

            // Enumerate the faces
            foreach (Face face in arr)
            {
                if (id == face.GetFaceId())
                {
                    return face.GetRoadModelPath();
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Collects the round numbers of rounds whose road path equals roadPath exactly (ordinal,
        /// case-sensitive). An empty roadPath also matches rounds whose face id was not found.
        /// </summary>
        public static ArrayList GetRoundIdsFilterRoadPath(Diary diary, string roadPath)
        {
            ArrayList ids = new ArrayList();
            List<RoundItem> rounds = GetRounds(diary);

            // Enumerate the rounds
            foreach (RoundItem roundItem in rounds)
            {
                if (roadPath == roundItem.RoadPath)
                {
                    ids.Add(roundItem.Round.GetRoundNumber());
                }              
            }
            return ids;
        }

        #endregion
        #endregion
        #region ClearOldExcelReport
        /// <summary>
        /// Disposes the previous workbook before a new one is created, so repeated Show calls do
        /// not pile up reports.
        /// </summary>
        private void ClearOldExcelReport()
		{
			if (m_ExcelReport != null)
			{
				m_ExcelReport.Dispose();
				m_ExcelReport = null;
			}
		}
		#endregion
    }
    #endregion

    #region RoundReportExcel class
    internal class RoundReportExcel : ExcelDocumentClass
    {
        /// <summary>
        /// Constructor for the excelreport
        /// </summary>
        /// <param name="rounds"></param>
        /// <param name="filename"></param>
        /// <param name="templateFileName"></param>
        public RoundReportExcel(List<RoundItem> rounds, string filename, string templateFileName)
            : base(templateFileName)
        {
			// Exit here if the populating part crashed.
			if (ExcelApp == null)
			{
				// If the base class could not start Excel, nothing is written and the culture is
				// left unchanged.
				return;
			}
            // This culture info bug hunts me. I need to change the current thread culture info to pass formulas to the engine.
            System.Globalization.CultureInfo stdCulture = FixCultureInfoBug();

            // Data rows start at row 12; rows 7 and 8 of column B hold the shift log file name and
            // the generation time.
            int iPos = 12;
            // Keyed by "tube/face"; holds the running sum of rounded round lengths for that face.
            Dictionary<string, int> tubeChains = new Dictionary<string, int>();

            Cell("B", 7, filename);
            Cell("B", 8,  DateTime.Now.ToString());

            foreach (RoundItem roundp in rounds)
            {                 
                if (roundp.Round != null)
                {
                    double from = roundp.Round.GetFromChainage();
                    double to = roundp.Round.GetToChainage();

                    Cell("A", iPos, roundp.Round.GetRoundNumber());          
                    Cell("B", iPos, roundp.Round.GetDate().ToShortDateString());
                    Cell("C", iPos, roundp.Round.GetTime().ToShortTimeString());
                    Cell("D", iPos, roundp.TubeName);
                    Cell("E", iPos, roundp.FaceName);
                    
                    // A chainage of zero or below is shown as an empty cell, but the length below
                    // still uses the raw value. Example: from 0, to 120 gives an empty F and 120
                    // in H.
                    if (from <= 0)                    
                        Cell("F", iPos, string.Empty);                    
                    else
                        Cell("F", iPos, roundp.Round.GetFromChainage());                

                    if (to <= 0)
                        Cell("G", iPos, string.Empty);
                    else
                        Cell("G", iPos, roundp.Round.GetToChainage());

                    // The absolute value keeps lengths positive for descending rounds. Example:
                    // from 150.4 to 145.2 gives 5.2, which Convert.ToInt32 rounds to 5; halves go
                    // to the even number, so 2.5 becomes 2.
                    double len = Math.Abs(to - from);

                    try
                    {
                        // Convert.ToInt32 throws for NaN or a length outside the int range.
                        Cell("H", iPos, System.Convert.ToInt32(len));
                    }
                    catch(Exception)
                    {
                        Cell("H", iPos, Properties.Resource.strErrorRoundChainages);
                        // On failure the row gets the error text, the round is left out of the
                        // running total and column J, and the row advances here because continue
                        // skips the increment at the end of the loop.
                        iPos++;
                        continue;
                    }

                    string tubeFaceName = roundp.TubeName + "/" + roundp.FaceName;
                    if (tubeChains.ContainsKey(tubeFaceName))
                    {
                        // Each length is rounded before it is added, so the total is a sum of
                        // rounded values. Example: rounds of 5.2 and 5.6 in one face show 5 and
                        // then 11 in column I.
                        tubeChains[tubeFaceName] += System.Convert.ToInt32(len);
                    }
                    else
                    {
                        tubeChains.Add(tubeFaceName, System.Convert.ToInt32(len));
                    }
                    Cell("I", iPos, System.Convert.ToInt32(tubeChains[tubeFaceName]));
                    Cell("J", iPos, roundp.Round.GetComment());
                }
                else
                {
                    // A null round still takes up a row, with error text in column A only.
                    Cell("A", iPos, "Error in dataset!");
                }
                iPos++;
            }

			// Excel is made visible only after all rows are written; the thread culture saved by
			// FixCultureInfoBug is restored last.
			SetProperty(ExcelApp, "Visible", true);
			SetProperty(ExcelApp, "StatusBar", "Ready");
			SetProperty(ExcelApp, "Cursor", ExcelCursor);
			System.Threading.Thread.CurrentThread.CurrentCulture = stdCulture;
		}
    }
    #endregion
}
