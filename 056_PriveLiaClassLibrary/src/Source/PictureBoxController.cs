/*
 * Divides one PictureBox into a list of PictureBoxPartition views and sends drawing, mouse, zoom
 * and coordinate calls to them. It starts with two partitions and lays them out by giving each its
 * index and the total count. One partition is selected at a time. TrySelect changes the selection
 * from a click and raises UserAction events for partition and point changes. Paint and mouse
 * movement go to every partition, while zoom and ToWorld go only to the partition under the given
 * point.
 */
#region Usings

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

#endregion

namespace PriveLiaClassLibrary.Source
{
    /// <summary>
    /// The PictureBoxControler takes care of all partitions.
    /// </summary>
    public class PictureBoxController
    {
        #region Attirbutes

        #region Private

        /// <summary>
        /// These fields are not read by the code here.
        /// </summary>
        private float m_Scale;
        private float m_GridDist;
        private PictureBox m_PB;
        private List<PictureBoxPartition> m_Partitions;

        private int m_SelectedPartition;

        #endregion

        #endregion

        #region Events
        public event EventHandler UserAction;
        #endregion

        #region Constructors

        #region Private Methods
        private SizeF CalculatePartitionWindow(SizeF pBContainer, int nPartitions)
        {
            SizeF dStructureContainerSize = new SizeF();
            dStructureContainerSize.Width = 0f;
            dStructureContainerSize.Height = 0f;

            float fImageHeight = pBContainer.Height;
            float fImageWidth = pBContainer.Width;
            // The relation is the height of one partition divided by the box width. A 400x300 box
            // with one partition gives 0.75, and a 1000x50 box gives 0.05.
            float fRelation = fImageHeight / nPartitions / fImageWidth;

            #region Calculate x and y in world
            const float THRESH = 0.1f;
            // Wide, flat areas get a height of 2 and a width scaled to match: 0.05 gives 40 by 2.
            // Other cases get a width of 20, so 0.75 gives 20 by 15.
            if (fRelation < THRESH)
            {
                dStructureContainerSize.Width = 2.0f / fRelation;
                dStructureContainerSize.Height = 2.0f;
            }
            else
            {
                dStructureContainerSize.Height = 20.0f * fRelation;
                dStructureContainerSize.Width = 20.0f;
            }
            #endregion

            return dStructureContainerSize;
        }
        #endregion

        public PictureBoxController(PictureBox pB)
        {
            float fImageHeight = pB.Height;
            float fImageWidth = pB.Width;
            float fRelation = fImageHeight / fImageWidth;

            m_PB = pB;
            // How far there should be between vertical and horizontal gridlines, in meters. We don't figure all that out until later.
            m_GridDist = 1.0f;

            // Default size if the nPartitions = 1, and nPartitions also 1. And with default 4x... The scale is preserved even if
            // we change the number of partitions.
            SizeF dSizeF = CalculatePartitionWindow(pB.Size, 1);

            m_Partitions = new List<PictureBoxPartition>();
            // Both partitions share the same PictureBox, which the layout step then splits between
            // them.
            m_Partitions.Add(new PictureBoxPartition(pB));
            m_Partitions.Add(new PictureBoxPartition(pB));
            m_SelectedPartition = 0;

            LayoutPartitions(m_Partitions); // Layout the two initial.
        }


        public void DoLayoutPartitions()
        {
            LayoutPartitions(m_Partitions);
        }
        #endregion

        #region Virtual Methods

        protected virtual void OnUserAction(object oSender, UserActionEventArgs e)
        {
            // The controller is passed as the sender, and nothing is raised when there are no
            // subscribers.
            if (UserAction!=null)
            {
                UserAction(this, e);
            }            
        }

        #endregion
     
        #region Private Methods
        private void LayoutPartitions(List<PictureBoxPartition> pList)
        {
            for (int i = 0; i < pList.Count; i++)
                pList[i].DoLayout(i, pList.Count);
        }
        #endregion

   
        #region Public Methods
        public void MousePositionChanged(PointF pPF)
        {
            for (int i = 0; i < m_Partitions.Count; i++)
                m_Partitions[i].MousePositionChanged(pPF);
        }

        public void Zooming(PointF pMousePos, int iAmount) 
        { 
        
            // Only the partition under the mouse zooms; if there is none, the call does nothing.
            PictureBoxPartition pbp = this[pMousePos]; 
            if (pbp != null)
            { 
                pbp.Zooming(pMousePos, iAmount);
                
            }
        }

        public void ClearPartitionsByChainage(double dChainage)
        {
            for (int i = 0; i < m_Partitions.Count; i++)
            {
                // Chainages are compared for exact equality, and the box is redrawn once for each
                // partition that matches.
                if (m_Partitions[i].Chainage == dChainage)
                {
                    m_Partitions[i].Clear();
                    m_PB.Invalidate();
                }
            }
        }

        public void DoPaint(Graphics gGraph)
        {
            for (int i = 0; i < m_Partitions.Count; i++)
                m_Partitions[i].DoPaint(gGraph, i == m_SelectedPartition);
        }


        public PointF ToWorld(PointF fScreen)
        {
            for (int i = 0; i < m_Partitions.Count; i++)
            {
                // Only the Y coordinate is tested, with both edges included, and the first
                // partition whose vertical span contains it does the conversion.
                if (!(m_Partitions[i].ViewPort.Y > fScreen.Y))
                {
                if (!(m_Partitions[i].ViewPort.Bottom<fScreen.Y  ))
                {

                return m_Partitions[i].ToWorld(fScreen);
                }
                }
            }
            // A point outside every partition maps to the world origin.
            return new System.Drawing.PointF(0f, 0f);
        }

        public PointF ToScreen(PointF fWorld)
        {
            // The conversion always uses the first partition, whatever the selection.
            return m_Partitions[0].ToScreen(fWorld);
        }

        public int TrySelect(PointF pLoc)
        {
            int i;
            int iPrevPartition = m_SelectedPartition;
            for (i = 0; i < m_Partitions.Count; i++)
                if (m_Partitions[i].QueryContainsScreenPoint(pLoc))
                    break;
            // A click outside every partition returns -1 and keeps the current selection.
            if (i >= m_Partitions.Count) return -1; // Should never happen in practice...

            m_SelectedPartition = i;
            if (m_SelectedPartition != iPrevPartition)
            {
                // The partition change is reported before any point change that the same click
                // causes.
                OnUserAction(this, new UserActionEventArgs(UserActionEventArgs.ActionType.CHANGEPARTITION));
            }

            // A result of zero or more from the clicked partition means a point was hit, and that
            // is reported as a separate action.
            if (m_Partitions[m_SelectedPartition].MousePositionClicked(pLoc) >= 0)
                OnUserAction(this, new UserActionEventArgs(UserActionEventArgs.ActionType.CHANGEPOINT));

            return i;
        }
        #endregion

        #region Accessors & overloaded operators

        /// <summary>
        /// Returns the partition at the supplied index.
        /// </summary>
        public PictureBoxPartition this[int iIndex]
        {
            get
            {
                // An index past the end gives null. A negative index is not checked here and
                // reaches the list's own range check.
                if (iIndex >= m_Partitions.Count)
                    return null;
                return m_Partitions[iIndex];
            }
        }

        public PictureBoxPartition this[PointF pLocation]
        {
            get
            {
                // The first partition that contains the point is returned, or null if none does.
                for (int i = 0; i < m_Partitions.Count; i++)
                    if (m_Partitions[i].QueryContainsScreenPoint(pLocation))
                        return m_Partitions[i];

                return null;
            }
        }

        public PictureBoxPartition SelectedPartition
        {
            get
            {
                if (m_SelectedPartition >= 0 && m_Partitions.Count > m_SelectedPartition)
                    return m_Partitions[m_SelectedPartition];
                return null;
            }
        }

        public int SelectedPartitionIndex
        {
            get
            {
                return m_SelectedPartition;
            }
            set
            {
                // Values out of range are ignored, but the box is redrawn either way.
                if (value < m_Partitions.Count && value >= 0)
                    m_SelectedPartition = value;
                m_PB.Invalidate();
            }
        }

        public int PartitionCount
        {
            get
            {
                return m_Partitions.Count;
            }
        }
        #endregion
    }
}
