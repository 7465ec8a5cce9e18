/*
 * Builds a ready-to-show warning text, either from a dependant item, the type it depends on and
 * lists of chainage ranges, or from a pair of items and one range. Both constructors fill
 * placeholders ¤1 to ¤4 in a localized resource template. Only the finished string is kept, and
 * Message and ToString return it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PriveLia.Properties;

namespace PriveLia.Source
{
    public class DependencyWarning
    {
        private string m_Message;
        public DependencyWarning(GraphRectangle tDependant, GraphRectangle.ItemType tDependentOn, List<double> dFrom, List<double> dTo)
        {
            StringBuilder stRes = new StringBuilder();
            StringBuilder stLoHi = new StringBuilder();
            string strSep = "";
            string strNameDependant = "<?>";
            strNameDependant = tDependant.Name;

            // Pairs From and To by index up to the shorter list. The separator is set only after
            // the first pair, so lists 10,20 and 15,25 give "10->15, 20->25".
            for (int i = 0; i < Math.Min(dFrom.Count, dTo.Count); i++, strSep = ", ")
                stLoHi.Append(strSep + dFrom[i].ToString() + "->" + dTo[i].ToString());

            // Text between the first '[' and the first ']' of Description replaces Name, so
            // 'Lining [L1]' gives 'L1'. If either bracket is missing or ']' comes first, Name is
            // kept.
            int iFirst = tDependant.Description.IndexOf("[");
            int iLast = tDependant.Description.IndexOf("]");
            if (iFirst >= 0 && iLast > iFirst)
                strNameDependant = tDependant.Description.Substring(iFirst + 1, iLast - iFirst - 1);

            stRes.Append(Resources.strRLDependencyAbsent);
            // ¤1 names the type depended on, ¤2 the ranges, ¤3 the dependant's type and ¤4 its
            // quoted name.
            stRes.Replace("¤1", GraphRectangle.C_ItemTypeNames[tDependentOn]);
            stRes.Replace("¤2", stLoHi.ToString());
            stRes.Replace("¤3", GraphRectangle.C_ItemTypeNames[tDependant.Type]);
            stRes.Replace("¤4", "'" + strNameDependant + "'");

            m_Message = stRes.ToString();
        }
        public DependencyWarning(GraphRectangle tOverLapper0, GraphRectangle tOverLapper1, double dFrom, double dTo)
        {
            StringBuilder stRes = new StringBuilder();
            StringBuilder stLoHi = new StringBuilder();
            string strNameOverLapper0 = "<?>";
            string strNameOverLapper1 = "<?>";
            stLoHi.Append(dFrom.ToString() + "->" + dTo.ToString());
            int iFirst = tOverLapper0.Description.IndexOf("[");
            int iLast  = tOverLapper0.Description.IndexOf("]");
            if (iFirst >= 0 && iLast > iFirst)
                strNameOverLapper0 = tOverLapper0.Description.Substring(iFirst + 1, iLast - iFirst - 1);
            iFirst = tOverLapper1.Description.IndexOf("[");
            iLast  = tOverLapper1.Description.IndexOf("]");
            if (iFirst >= 0 && iLast > iFirst)
                strNameOverLapper1 = tOverLapper1.Description.Substring(iFirst + 1, iLast - iFirst - 1);
            stRes.Append(Resources.strRLDependencyAbsent);
            // Fills the same template with a different slot layout: ¤1 is the first item's type,
            // ¤2 and ¤3 are the two names (each falls back to <?> when no brackets are found), and
            // ¤4 is the single range.
            stRes.Replace("¤1", GraphRectangle.C_ItemTypeNames[tOverLapper0.Type]);
            stRes.Replace("¤2", strNameOverLapper0);
            stRes.Replace("¤3", strNameOverLapper1);
            stRes.Replace("¤4", stLoHi.ToString());
            m_Message = stRes.ToString();
        }
        public DependencyWarning(DependencyWarning dCopy)
        {
            m_Message = dCopy.m_Message;
        }
        public string Message
        {
            get
            {
                return m_Message;
            }
        }
        public override string ToString()
        {
            return this.Message;
        }
    }
}
