/*
 * Loads a base's name, chainage range and user extra profiles from a BaseDesignedBase into
 * cross-sections kept sorted by chainage. It writes back only the sections whose Dirty status
 * shows a change. The constructor baselines each loaded section so that it starts out UNCHANGED.
 * SaveChanges then adds, updates or deletes profiles and re-baselines or removes the matching
 * sections.
 */
using System.Collections.Generic;
using structure;
using System.Drawing;

namespace PriveLiaClassLibrary.Forms
{
    public class DesignedBaseItem
    {
        private string m_Name;
        private double m_From;
        private double m_To;
        private List<DesignedBaseCrossSection> m_CrossSections;

        public DesignedBaseItem(BaseDesignedBase dBase,IRefreshNotificationRecipient iRecip) 
        {
            m_Name = dBase.GetName();
            m_From = dBase.GetFromChainage();
            m_To = dBase.GetToChainage();
            m_CrossSections = new List<DesignedBaseCrossSection>();
            // Every loop pass overwrites this value through the out argument.
            double ichainage = (m_From + m_To) / 2d;
            int nEP = dBase.GetNUserExtraProfiles();
            // A single list is reused for every profile; AddPoint copies each point into a row, so
            // the list can be emptied after each pass.
            List<PointF> lPointFs = new List<PointF>();
            for (int i = 0; i < nEP; i++)
            {
                dBase.GetUserExtraProfileAtIndex(i, out ichainage, lPointFs);
                DesignedBaseCrossSection dBCS = new DesignedBaseCrossSection(ichainage, iRecip);
                for (int j = 0; j < lPointFs.Count; j++)
                {
                    dBCS.AddPoint(lPointFs[j]);
                }
                // Baselining right after loading makes stored profiles read UNCHANGED rather than
                // NEW.
                dBCS.EstablishBaseLine();
                InsertCrossSection(dBCS);
                lPointFs.Clear();
            }
        }

        /// <summary>
        /// Inserts before the first section whose chainage is not less than the new one, so equal
        /// chainages go in front. With 10, 20, 30, inserting 20 returns 1. Inserting 40 appends and
        /// returns 3.
        /// </summary>
        public int InsertCrossSection(DesignedBaseCrossSection dBCS)
        {
            int i = 0;
            for (i = 0; i < m_CrossSections.Count; i++)
            {
                if (!(m_CrossSections[i].Chainage < dBCS.Chainage))
                {
                    m_CrossSections.Insert(i, dBCS);
                    return i;
                }
            }
            m_CrossSections.Add(dBCS);
            return i;
        }

        public int SaveChanges(BaseDesignedBase bDB)
        {
            int nSaved = 0;
            // The loop runs backwards so that RemoveAt(i) does not shift sections that are still
            // to be visited.
            for (int i = m_CrossSections.Count - 1; i >= 0 ; i--)
            {
                double ichainage = m_CrossSections[i].Chainage;
                int iIndex;
                List<PointF> lPointF = null;
                switch (m_CrossSections[i].Dirty)
                {
                    case DesignedBaseCrossSection.DirtyStatus.CHANGED: // save existing
                        iIndex =bDB.FindProfileIndexOfExtraProfile(ichainage);
                        // If no stored profile matches, the section is skipped, is not counted,
                        // and stays CHANGED.
                        if (iIndex < 0) continue;
                        lPointF = m_CrossSections[i].PointList;
                        bDB.UpdateUserExtraProfileAtIndex(iIndex, ichainage, lPointF);
                        m_CrossSections[i].EstablishBaseLine();
                        nSaved++;
                        break;

                    // Because Dirty tests NEW before DELETED, a section that was never baselined
                    // comes here even when Deleted is set.
                    case DesignedBaseCrossSection.DirtyStatus.NEW: // save new 
                        lPointF = m_CrossSections[i].PointList;
                        bDB.AddUserExtraProfile(ichainage, lPointF);
                        m_CrossSections[i].EstablishBaseLine();
                        nSaved++;
                        break;

                    case DesignedBaseCrossSection.DirtyStatus.DELETED: // delete
                        iIndex = bDB.FindProfileIndexOfExtraProfile(ichainage);
                        bDB.DeleteUserExtraProfileAtIndex(iIndex);
                        m_CrossSections.RemoveAt(i);
                        nSaved++;
                        break;
                }
            }
            // Counts each section that was updated, added or deleted.
            return nSaved;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public double From 
        {
            get
            {
                return m_From;
            }
        }

        public double To
        {
            get
            {
                return m_To;
            }
        }

        /// <summary>
        /// True as soon as any section reports a status other than UNCHANGED; an empty list gives
        /// false.
        /// </summary>
        public bool ChangesToSave
        {
            get
            {
                for (int i = 0; i < m_CrossSections.Count; i++)
                {
                    if (m_CrossSections[i].Dirty != DesignedBaseCrossSection.DirtyStatus.UNCHANGED)
                        return true;
                }
                return false;
            }


        }

        /// <summary>
        /// Returns the live list; items added directly bypass the chainage ordering that
        /// InsertCrossSection keeps.
        /// </summary>
        public List<DesignedBaseCrossSection> CrossSections
        {
            get
            {
                return m_CrossSections;
            }
        }

        public override string ToString()
        {
            // For example, "Main (0.000 - 125.500)".
            return (Name + " (" + From.ToString("0.000") + " - " + To.ToString("0.000") + ")");
        }
    }
}
