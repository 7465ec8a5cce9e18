/*
 * Extends the polyline editor so it can edit a curb stone. It adds a name box and two combo boxes
 * for the road and pavement connection points, and marks those points with coloured crosses on the
 * drawing. The constructor passes the curb's shape to the base editor and then fills the combo
 * boxes with one letter per point. Picking a letter, either in a combo box or through a menu item,
 * stores that index on the curb and repaints. When points are added or removed, the stored indices
 * are shifted first so they keep pointing at the same vertices.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using structure;

namespace PriveLia.Controls
{
    public class CurbStoneControl : PolyLineControl
    {
        protected System.Windows.Forms.Label m_lblRoadConnectionPoint;
        protected System.Windows.Forms.ComboBox m_cmbRoadConnectionPoint;
        protected System.Windows.Forms.Label m_lblPavementConnectionPoint;
        protected System.Windows.Forms.ComboBox m_cmbPavementConnectionPoint;
        protected System.Windows.Forms.Label m_lblName;
        protected System.Windows.Forms.TextBox m_txtName;
        protected System.Windows.Forms.Button m_btnSave;
        protected System.Windows.Forms.Button m_btnCancel;
        protected System.Windows.Forms.Label m_lblRoadColor;
        protected System.Windows.Forms.Label m_lblPavementColor;

        protected System.Windows.Forms.MenuItem m_PavementMenuItem;
        protected System.Windows.Forms.MenuItem m_RoadMenuItem;

        /// <summary>
        /// Stays null when the parameterless constructor is used, and RedrawDisplay then draws only
        /// the base output.
        /// </summary>
        private BaseCurbStone m_CurbStone = null;
        protected Color m_RoadColor = Color.Green;
        protected Color m_PavementColor = Color.Orange;

        /// <summary>
        /// InitializeComponent has to run before PolyLinePanel is positioned, because the panel is
        /// placed just below the pavement label that it creates.
        /// </summary>
        public CurbStoneControl(BaseCurbStone curb)
            : base(curb.GetShape())
        {
            m_CurbStone = curb;
            m_PavementColor = Color.Orange;
            m_RoadColor = Color.Green;
            InitializeComponent();
            PolyLinePanel.Location = new Point(m_lblPavementConnectionPoint.Left, m_lblPavementConnectionPoint.Bottom);
            PolyLinePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // Set the name box
            m_txtName.Text = curb.GetName();
            RedrawBoxes();

        }
        public CurbStoneControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists one letter per path point, where index 0 is 'A', so three points give A, B and C.
        /// Each combo box then selects the letter of its stored index. An index of -1 produces '@',
        /// which FindStringExact does not find, so the box is left with no selection.
        /// </summary>
        protected override void RedrawBoxes()
        {
            try
            {
                base.RedrawBoxes();

                m_cmbRoadConnectionPoint.Items.Clear();
                m_cmbPavementConnectionPoint.Items.Clear();

                for (int i = 0; i < Path.PathPoints.Length; i++)
                {
                    m_cmbRoadConnectionPoint.Items.Add(Convert.ToChar('A' + i).ToString());
                    m_cmbPavementConnectionPoint.Items.Add(Convert.ToChar('A' + i).ToString());
                }

                m_cmbPavementConnectionPoint.SelectedIndex = m_cmbPavementConnectionPoint.FindStringExact(Convert.ToChar('A' + m_CurbStone.GetPavementConnectionPointIndex()).ToString());
                m_cmbRoadConnectionPoint.SelectedIndex = m_cmbRoadConnectionPoint.FindStringExact(Convert.ToChar('A' + m_CurbStone.GetRoadConnectionPointIndex()).ToString());
            }
            catch (Exception)
            {
            }
        }

        public override void RedrawDisplay(System.Drawing.Graphics g)
        {
            base.RedrawDisplay(g);

            if (m_CurbStone == null)
                return;

            Font font = new Font("Arial", 12);
            Pen RoadPen = new Pen(m_RoadColor, 3);
            Pen PavementPen = new Pen(m_PavementColor, 3);

            // The drawing uses the translated points, while RedrawBoxes counts the untranslated
            // Path; both are indexed by the same vertex numbers.
            PointF[] Points = TranslatedPath.PathPoints;

            // Draws a black line from the last point back to the first, closing the outline.
            g.DrawLine(Pens.Black, Points[0], Points[Points.Length - 1]);

            int ipavementConnectionPointIndex = m_CurbStone.GetPavementConnectionPointIndex();
            // A negative index means no point is chosen, so no cross is drawn.
            if (ipavementConnectionPointIndex >= 0)
            {
                PointF p1 = Points[ipavementConnectionPointIndex];

                // Draws an 8-pixel cross centred on the point: one horizontal stroke and one
                // vertical stroke.
                g.DrawLine(PavementPen, new PointF(p1.X - 4, p1.Y), new PointF(p1.X + 4, p1.Y));
                g.DrawLine(PavementPen, new PointF(p1.X, p1.Y - 4), new PointF(p1.X, p1.Y + 4));
            }

            int iRoadConnectionPointIndex = m_CurbStone.GetRoadConnectionPointIndex();
            if (iRoadConnectionPointIndex >= 0)
            {
                PointF p2 = Points[iRoadConnectionPointIndex];

                g.DrawLine(RoadPen, new PointF(p2.X - 4, p2.Y), new PointF(p2.X + 4, p2.Y));
                g.DrawLine(RoadPen, new PointF(p2.X, p2.Y - 4), new PointF(p2.X, p2.Y + 4));
            }
        }

        /// <summary>
        /// The combo box position is used directly as the point index, since the items are added in
        /// vertex order. The handler repaints at once using the panel's own Graphics.
        /// </summary>
        protected void m_cmbPavementConnectionPointIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_CurbStone.SetPavementConnectionPointIndex((sender as ComboBox).SelectedIndex);
            using (Graphics g = m_pnlDisplay.CreateGraphics())
                RedrawDisplay(g);
        }

        protected void m_cmbRoadConnectionPointIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_CurbStone.SetRoadConnectionPointIndex((sender as ComboBox).SelectedIndex);
            using (Graphics g = m_pnlDisplay.CreateGraphics())
                RedrawDisplay(g);
        }

        /// <summary>
        /// Runs before the base handler deletes the point. A connection point on the removed vertex
        /// becomes -1, and later ones move down by one; for example, road 3 with point 1 removed
        /// becomes road 2.
        /// </summary>
        protected override void m_RemovePointMenuItem_Click(object sender, EventArgs e)
        {
            int roadIndex = m_CurbStone.GetRoadConnectionPointIndex();
            int pavIndex = m_CurbStone.GetPavementConnectionPointIndex();

            if (roadIndex == m_CurrentPointIndex)
                m_CurbStone.SetRoadConnectionPointIndex(-1);
            else if (roadIndex > m_CurrentPointIndex)
                m_CurbStone.SetRoadConnectionPointIndex(roadIndex - 1);

            if (pavIndex == m_CurrentPointIndex)
                m_CurbStone.SetPavementConnectionPointIndex(-1);
            else if (pavIndex > m_CurrentPointIndex)
                m_CurbStone.SetPavementConnectionPointIndex(pavIndex - 1);

            base.m_RemovePointMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Treats the new point as taking the position m_CurrentPointIndex, so any connection index
        /// at or after it moves up by one; for example, road 2 with an insert at 2 becomes road 3.
        /// </summary>
        protected override void m_AddNewPointMenuItem_Click(object sender, EventArgs e)
        {
            int roadIndex = m_CurbStone.GetRoadConnectionPointIndex();
            int pavIndex = m_CurbStone.GetPavementConnectionPointIndex();

            if (roadIndex >= m_CurrentPointIndex)
                m_CurbStone.SetRoadConnectionPointIndex(roadIndex + 1);

            if (pavIndex >= m_CurrentPointIndex)
                m_CurbStone.SetPavementConnectionPointIndex(pavIndex + 1);

            base.m_AddNewPointMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Setting SelectedIndex raises the combo box's change handler, which stores the index on
        /// the curb and repaints.
        /// </summary>
        protected void m_RoadMenuItem_Click(object sender, EventArgs e)
        {
            m_cmbRoadConnectionPoint.SelectedIndex = m_CurrentPointIndex;
        }

        protected void m_PavementMenuItem_Click(object sender, EventArgs e)
        {
            m_cmbPavementConnectionPoint.SelectedIndex = m_CurrentPointIndex;
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Text and layout come from the resources. The swatch label colours match the default pen
        /// colours used by RedrawDisplay.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurbStoneControl));
            this.m_lblRoadConnectionPoint = new System.Windows.Forms.Label();
            this.m_cmbRoadConnectionPoint = new System.Windows.Forms.ComboBox();
            this.m_lblPavementConnectionPoint = new System.Windows.Forms.Label();
            this.m_cmbPavementConnectionPoint = new System.Windows.Forms.ComboBox();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_txtName = new System.Windows.Forms.TextBox();
            this.m_btnSave = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_PavementMenuItem = new System.Windows.Forms.MenuItem();
            this.m_RoadMenuItem = new System.Windows.Forms.MenuItem();
            this.m_lblRoadColor = new System.Windows.Forms.Label();
            this.m_lblPavementColor = new System.Windows.Forms.Label();
            this.m_PolyLinePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lineGrid)).BeginInit();
            this.m_PolyLinePanel.ResumeLayout(false);
            this.m_PolyLinePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lineGrid)).EndInit();
            this.SuspendLayout();
            // 
            // m_lblRoadConnectionPoint
            // 
            resources.ApplyResources(this.m_lblRoadConnectionPoint, "m_lblRoadConnectionPoint");
            this.m_lblRoadConnectionPoint.Name = "m_lblRoadConnectionPoint";
            // 
            // m_cmbRoadConnectionPoint
            // 
            resources.ApplyResources(this.m_cmbRoadConnectionPoint, "m_cmbRoadConnectionPoint");
            this.m_cmbRoadConnectionPoint.Name = "m_cmbRoadConnectionPoint";
            this.m_cmbRoadConnectionPoint.SelectedIndexChanged += new System.EventHandler(this.m_cmbRoadConnectionPointIndex_SelectedIndexChanged);
            // 
            // m_lblPavementConnectionPoint
            // 
            resources.ApplyResources(this.m_lblPavementConnectionPoint, "m_lblPavementConnectionPoint");
            this.m_lblPavementConnectionPoint.Name = "m_lblPavementConnectionPoint";
            // 
            // m_cmbPavementConnectionPoint
            // 
            resources.ApplyResources(this.m_cmbPavementConnectionPoint, "m_cmbPavementConnectionPoint");
            this.m_cmbPavementConnectionPoint.Name = "m_cmbPavementConnectionPoint";
            this.m_cmbPavementConnectionPoint.SelectedIndexChanged += new System.EventHandler(this.m_cmbPavementConnectionPointIndex_SelectedIndexChanged);
            // 
            // m_lblName
            // 
            resources.ApplyResources(this.m_lblName, "m_lblName");
            this.m_lblName.Name = "m_lblName";
            // 
            // m_txtName
            // 
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            // 
            // m_btnSave
            // 
            resources.ApplyResources(this.m_btnSave, "m_btnSave");
            this.m_btnSave.Name = "m_btnSave";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            // 
            // m_PavementMenuItem
            // 
            resources.ApplyResources(this.m_PavementMenuItem, "m_PavementMenuItem");
            this.m_PavementMenuItem.Index = -1;
            this.m_PavementMenuItem.Click += new System.EventHandler(this.m_PavementMenuItem_Click);
            // 
            // m_RoadMenuItem
            // 
            resources.ApplyResources(this.m_RoadMenuItem, "m_RoadMenuItem");
            this.m_RoadMenuItem.Index = -1;
            this.m_RoadMenuItem.Click += new System.EventHandler(this.m_RoadMenuItem_Click);
            // 
            // m_lblRoadColor
            // 
            resources.ApplyResources(this.m_lblRoadColor, "m_lblRoadColor");
            this.m_lblRoadColor.BackColor = System.Drawing.Color.Green;
            this.m_lblRoadColor.Name = "m_lblRoadColor";
            // 
            // m_lblPavementColor
            // 
            resources.ApplyResources(this.m_lblPavementColor, "m_lblPavementColor");
            this.m_lblPavementColor.BackColor = System.Drawing.Color.Orange;
            this.m_lblPavementColor.Name = "m_lblPavementColor";
            // 
            // CurbStoneControl
            // 
            resources.ApplyResources(this, "$this");
            this.CausesValidation = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnSave);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_cmbPavementConnectionPoint);
            this.Controls.Add(this.m_lblPavementConnectionPoint);
            this.Controls.Add(this.m_cmbRoadConnectionPoint);
            this.Controls.Add(this.m_lblRoadColor);
            this.Controls.Add(this.m_lblPavementColor);
            this.Controls.Add(this.m_lblRoadConnectionPoint);
            this.Name = "CurbStoneControl";
            this.m_PolyLinePanel.ResumeLayout(false);
            this.m_PolyLinePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lineGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
