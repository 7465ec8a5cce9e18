/*
 * Holds the X/Y points of one cross-section at a chainage in a DataTable, together with a copied
 * baseline of those points. The Dirty property compares the two tables to report NEW, DELETED,
 * CHANGED or UNCHANGED. Each row change or deletion in the point table calls Notify on the
 * recipient given at construction. After loading points, callers call EstablishBaseLine so that
 * the section reads UNCHANGED. Until then, or after Clear(true), it reads NEW.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;

namespace PriveLiaClassLibrary.Forms
{
    public class DesignedBaseCrossSection
    {
        public enum DirtyStatus
        {
            UNCHANGED,
            CHANGED,
            NEW,
            DELETED
        }

        private double m_Chainage;
        private System.Data.DataTable m_PointData;
        private System.Data.DataTable m_BaseLine;
        private bool m_Deleted;
        private IRefreshNotificationRecipient m_Recip;

        public DesignedBaseCrossSection(double dChainage, IRefreshNotificationRecipient iRecip)
        {
            m_Chainage = dChainage;
            m_Deleted = false;
            m_PointData = new DataTable();
            m_PointData.Columns.Add("X",typeof(float));
            m_PointData.Columns.Add("Y",typeof(float));
            // The handlers are attached before any rows exist, so every AddPoint also raises
            // RowChanged and calls Notify.
            m_PointData.RowDeleted += (M_PointData_RowDeleted);
            m_PointData.RowChanged += (M_PointData_RowChanged);
            m_Recip = iRecip;
        }
        private void M_PointData_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            m_Recip.Notify();
        }

        private void M_PointData_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            m_Recip.Notify();
        }

        /// <summary>
        /// Clear(false) empties the points but keeps the baseline, so a section with a non-empty
        /// baseline then reads CHANGED; Clear(true) also drops the baseline, so it reads NEW.
        /// </summary>
        public void Clear(bool bSetToNew)
        {
            m_PointData.Clear();
            if (bSetToNew)
                m_BaseLine = null;
        }

        /// <summary>
        /// The checks run in a fixed order: no baseline wins over the Deleted flag, then row
        /// counts, then values. For example, baseline (1,2),(3,4) against points (1,2),(3,5)
        /// reaches i=1 and returns CHANGED.
        /// </summary>
        public DirtyStatus Dirty
        {
            get
            {
                if (m_BaseLine == null)
                    return DirtyStatus.NEW;
                if (m_Deleted)
                    return DirtyStatus.DELETED; 
                if (m_BaseLine.Rows.Count != (m_PointData.Rows.Count))
                    return DirtyStatus.CHANGED;
                for(int i = 0; i < (m_PointData.Rows.Count); i++)
                {
                    // Rows are compared by position, so the same points in a different order count
                    // as CHANGED.
                    if (((float)(m_BaseLine.Rows[i]["X"])) != ((float)(m_PointData.Rows[i]["X"])) ||
                        ((float)(m_BaseLine.Rows[i]["Y"])) != ((float)(m_PointData.Rows[i]["Y"])))
                        return DirtyStatus.CHANGED;
                }
                return DirtyStatus.UNCHANGED;
            }
        }

        public bool Deleted
        {
            get
            {
                return m_Deleted;
            }
            set
            {
                m_Deleted = value;
            }
        }

        public void AddPoint(PointF pPoint)
        {
            object[] oarr = { pPoint.X, pPoint.Y };
            m_PointData.Rows.Add(oarr);
        }

        public void EstablishBaseLine()
        {
            m_BaseLine = m_PointData.Copy();
        }

        public double Chainage
        {
            get
            {
                return m_Chainage;
            }

            set
            {
                m_Chainage = value;
            }
        }

        public int PointCount
        {
            get
            {
                return m_PointData.Rows.Count;
            }
        }

        /// <summary>
        /// Returns the live table, so edits made through it raise notifications and change what
        /// Dirty reports.
        /// </summary>
        public DataTable PointTable
        {
            get
            {
                return m_PointData;
            }
        }

        /// <summary>
        /// Builds a new list on each call, reading columns 0 and 1 as X and Y.
        /// </summary>
        public List<PointF> PointList
        {
            get
            {
                List < PointF > lPoints = new List<PointF>();
                for(int i = 0; i < m_PointData.Rows.Count; i++)
                {
                    PointF pt = new PointF((float)(m_PointData.Rows[i][0]),(float)(m_PointData.Rows[i][1]));
                    lPoints.Add(pt);
                }
                return lPoints;
            }
        }

        public override string ToString()
        {
            // Shows the chainage to three decimals, e.g. 12.5 becomes "12.500".
            return m_Chainage.ToString("0.000"); 
        }

    }
}
