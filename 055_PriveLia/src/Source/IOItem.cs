using System;
using System.Collections.Generic;

namespace PriveLia.Source
{
    /// <summary>
    /// The surface edge is one class, the class type is 1
    /// </summary>
    public class IOItem : IComparable
    {
        // Identifies the type
        private GraphRectangle.ItemType        m_Type;
        private double      m_FromChainage, m_ToChainage;
        private long        m_ID;
        private int         m_LineNo;
        private int         m_ClassType           = 0;
        // Signal and Requirement parsed from the CRU output
        private Dictionary<string, string> m_Signals, m_Requirements;
        private string[]    m_Exceptions;
        // ItemTypes that are required before this item can be processed.
        private GraphRectangle.ItemType[]  m_Dependencies;
        // Crucial parameter string, used to control how this item is processed.
        private string      m_CrucialParameters;
        private string      m_Description;
        private string      m_Name;

        public IOItem(GraphRectangle.ItemType iType, double dFrom, double dTo, long lID, string sCrucialParameters,
                    GraphRectangle.ItemType[] aDep, string sDescription, string sName)
        {
            // A null or empty dependency list is stored as null, so callers of Dependencies must
            // check for null. The array is copied, so later changes to the caller's array do not
            // reach this item.
            if (aDep != null && (aDep.Length > 0))
            {
                m_Dependencies = new GraphRectangle.ItemType[aDep.Length];
                for (int i = 0; i < aDep.Length; i++)
                    m_Dependencies[i] = aDep[i];
            }
            else
                m_Dependencies = null;

            m_Type                      = iType;
            m_FromChainage              = dFrom;
            m_ToChainage                = dTo;
            m_ID                        = lID;
            m_CrucialParameters         = sCrucialParameters;
            m_Signals                   = new Dictionary<string, string>();
            m_Requirements              = new Dictionary<string, string>();
            m_Description               = sDescription;
            m_Name                      = sName;
            // This runs after both dictionaries exist, because parsing writes into them. A null
            // parameter string throws here.
            ParseCrucialParameters(m_CrucialParameters);
        }

        // Properties

        /// <summary>
        /// Returns the IOItem's type information.
        /// </summary>
        public GraphRectangle.ItemType ItemType
        {
            get { return m_Type; }            
        }

        /// <summary>
        /// Class type of the requirement
        /// </summary>
        public int ClassType
        {
            get {return m_ClassType;}
            set {m_ClassType = value;}
        }
        /// <summary>
        /// Fromchainage property
        /// </summary>
        public double FromChainage
        {
            get {return m_FromChainage;}
            set {m_FromChainage = value;}
        }

        /// <summary>
        /// ToChainage property
        /// </summary>
        public double ToChainage
        {
            get {return m_ToChainage;}
            set {m_ToChainage = value;}
        }

        /// <summary>
        /// ID property
        /// </summary>
        public long ID
        {
            get {return m_ID;}
            set {this.m_ID = value;}
        }
        
        /// <summary>
        /// Native line number property
        /// </summary>
        public int LineNo
        {
            // The constructor never sets this, so it stays 0 until assigned.
            get {return m_LineNo;}
            set {m_LineNo=value;}
        }

        public GraphRectangle.ItemType[] Dependencies
        {
            get { return m_Dependencies; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string GetSignalParameter(string sName)
        {
            // An empty string is returned both for a missing key and for a key stored with an
            // empty value.
            if (m_Signals.ContainsKey(sName))
                return m_Signals[sName];
            else
                return "";
        }

        /// <summary>
        /// Fills out the array with all signals, so array[0]=KeyNumber 1, array[1] = Value of Signal 1
        /// and so forth
        /// </summary>
        public string[] GetAllSignalParameters()
        {
            int                                     i = 0;
            string[]                                theArray;
            Dictionary<string, string>.Enumerator   e;

            // Keys and values alternate, so the array length is twice the count. Pair order
            // follows dictionary enumeration.
            theArray = new string[m_Signals.Count * 2];
            e = m_Signals.GetEnumerator();
            while (e.MoveNext())
            {
                theArray[i]     = e.Current.Key;
                theArray[i + 1] = e.Current.Value;
                i += 2;
            }
            return theArray;
        }

		/// <summary>
		/// Fills out the array with all requirements, so array[0]=KeyNumber 1, array[1] = Value of Requirement 1
		/// and so forth
		/// </summary>
		public string[] GetAllRequirementParameters()
        {
            int                                     i = 0;
            string[]                                theArray;
            Dictionary<string, string>.Enumerator   e;

            // Keys and values alternate, as in GetAllSignalParameters.
            theArray = new string[m_Requirements.Count * 2];
            e = m_Requirements.GetEnumerator();
            while (e.MoveNext())
            {
                theArray[i]     = e.Current.Key;
                theArray[i + 1] = e.Current.Value;
                i += 2;
            }
            return theArray;
        }

        /// <summary>
        /// Returns all exceptions in an string array
        /// </summary>
        public string[] GetAllExceptions()
        {
            return m_Exceptions;
        }

        /// <summary>
        /// Implements the CompareTo method of IComparable 
        /// </summary>
        /// <param name="O"></param>
        /// <returns></returns>
        public Int32 CompareTo(Object O)
        {
            // Any argument that is not an IOItem throws InvalidCastException. A null argument
            // compares as equal, returning 0. Items order by type ascending, then by FromChainage
            // descending: within one type, an item starting at 500 sorts before one starting at
            // 200. ToChainage is never compared.
            IOItem      newO = (IOItem)O;

            if (newO == null)
                return 0;
            else if (this.m_Type < newO.m_Type)
                return -1;
            else if (this.m_Type > newO.m_Type)
                return 1;
            else if (this.FromChainage > newO.FromChainage)
                return -1;
            else if (this.FromChainage < newO.FromChainage)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Parses the crucial parameters into the appropriate dictionaries
        /// </summary>
        /// <param name="sCru"></param>
        private void ParseCrucialParameters(string sCru)
        {
            // Example: "SIGNAL:A=1;REQUIRE:B=SurfaceEdge;EXCEPT:X" gives Signals {A=1},
            // Requirements {B=SurfaceEdge}, Exceptions ["X"] and ClassType 1.
            char[] separate1 = { ';' };
            char[] separate2 = { ':', '=' };
            string[] parameters, keyValue;
            string cross = "";
            int i;
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            // The text is split into entries on ';', and each entry into parts on ':' or '='.
            // Matching is case sensitive and nothing is trimmed, so " SIGNAL:A=1" is ignored. An
            // entry of the wrong part count is also dropped, including one whose value itself
            // holds ':' or '='.
            parameters = sCru.Split(separate1);

            for (i = 0; i < parameters.Length; i++)
            {
                keyValue = parameters[i].Split(separate2);
                // If this parameter starts with Signal, then add it to the
                // Signals dictionary. The key and value is parsed using the
                // colon or equals symbol.
                if ((keyValue.Length == 3) && (keyValue[0] == "SIGNAL"))
                    m_Signals[keyValue[1]] = keyValue[2];
                // If this parameter starts with Require, then add it to the
                // requirements dictionary. The key and value is parsed using
                // the colon or equals symbol.
                if ((keyValue.Length == 3) && (keyValue[0] == "REQUIRE"))
                {   
                    if(keyValue[2] == "SurfaceEdge")
                    {
                        m_Requirements[keyValue[1]] = keyValue[2];
                        // Any REQUIRE entry whose value is SurfaceEdge, in any position, sets
                        // ClassType to 1 after the loop. Otherwise ClassType is left as it was.
                        cross = keyValue[2];
                    }
                    else
                        m_Requirements[keyValue[1]] = keyValue[2];
                }
                // If this parameter starts with Except, then add it to a temporary
                // list.
                if ((keyValue.Length == 2)
                && ((keyValue[0] == "EXCEPT")))
                    list.Add(keyValue[1]);
            }
            if(cross == "SurfaceEdge")
                ClassType = 1;
            // After parsing, the exceptions array is never null, only possibly empty.
            m_Exceptions = new string[list.Count];

            for (i = 0; i < list.Count; i++)
                m_Exceptions[i] = (string)(list[i]);
        }
    }
}
