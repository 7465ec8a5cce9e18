/*
 * A dialog for choosing how the left and right walls are rotated (0 not rotated, 1 rotated as
 * tunnel, 2 independently rotated) and, when surface values are supplied, two edge values P1 and
 * P2 per wall picked from a rounded list. The caller sets the public properties between
 * construction and showing the form. Load copies them into the combo boxes. The edge handlers
 * check P1 < P2 and write accepted values to the fields as soon as they are picked. OK copies the
 * mode and edge selections back into the fields. m_InitLevel stays above zero while code, not the
 * user, sets selections, so rejections during that time show no message.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PriveLia.Forms
{
	public class Rotation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxLeftWall;
		private System.Windows.Forms.ComboBox comboBoxRightWall;
		private System.Windows.Forms.Label labelLeftP1;
		private System.Windows.Forms.Label labelLeftP2;
		private System.Windows.Forms.GroupBox groupBoxRightWall;
		private System.Windows.Forms.GroupBox groupBoxLeftWall;
		private System.Windows.Forms.ComboBox comboBoxLeftWallRightP2;
		private System.Windows.Forms.ComboBox comboBoxLeftWallLeftP1;
		private System.Windows.Forms.ComboBox comboBoxRightWallLeftP1;
		private System.Windows.Forms.ComboBox comboBoxRightWallRightP2;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Expected range 0..2, matching the three items in each mode box; the properties map any
		/// other value to 0, but buttonOK_Click writes the fields directly.
		/// </summary>
		private int leftWallRotationMode;
		private int rightWallRotationMode;
		/// <summary>
		/// Edge values per wall, kept so that P1 is below P2 by the selection handlers; they stay
		/// at 0 until a caller sets them.
		/// </summary>
		private double leftWallP1;
		private double leftWallP2;
		private double rightWallP1;
		private double rightWallP2;
		/// <summary>
		/// Out-of-range input is not rejected but replaced by 0, so setting 5 gives "Not rotated".
		/// </summary>
		public int LeftWallRotationMode
		{
			get { return leftWallRotationMode; }
			set
			{
				if (value >= 0 && value <= 2)
					leftWallRotationMode = value;
				else
					leftWallRotationMode = 0;
			}
		}
		public int RightWallRotationMode
		{
			get { return rightWallRotationMode; }
			set
			{
				if (value >= 0 && value <= 2)
					rightWallRotationMode = value;
				else
					rightWallRotationMode = 0;
			}
		}
		public double LeftWallP1
		{
            get { return leftWallP1; }
            set { leftWallP1 = value; }
		}
		public double LeftWallP2
		{
            get { return leftWallP2; }
            set { leftWallP2 = value; }
		}
		public double RightWallP1
		{
            get { return rightWallP1; }
            set { rightWallP1 = value; }
		}
		public double RightWallP2
		{
            get { return rightWallP2; }
            set { rightWallP2 = value; }
		}
        /// <summary>
        /// Used to reset a wall's edge boxes when its mode is set to 0 or 1; matched against the
        /// list items by exact value.
        /// </summary>
        private double defaultP1;
        public double DefaultP1
        {
            get { return defaultP1; }
            set { defaultP1 = value; }
        }
        private double defaultP2;
        public double DefaultP2
        {
            get { return defaultP2; }
            set { defaultP2 = value; }
        }
		private System.Windows.Forms.Label labelLeftRoadPoints;
        private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelRightP2;
		private System.Windows.Forms.Label labelRightP1;
		private System.Windows.Forms.Label labelRightRoadPoints;
		/// <summary>
		/// Counts nested programmatic updates; AbortSelection stays silent while it is above zero,
		/// so increments and decrements must stay paired.
		/// </summary>
		private int m_InitLevel = 0;

    
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// The edge boxes are shown only when alSurfaces has items; otherwise they stay hidden and
        /// disabled from the designer settings, and their empty Text leaves the edge fields
        /// unchanged on OK.
        /// </summary>
        public Rotation(ArrayList alSurfaces)
		{
            string sUICultureName = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
            if (sUICultureName != "")
            {
                try
                {
                    // Must run before InitializeComponent so ApplyResources loads resources for
                    // this UI culture; an invalid name is ignored and the current culture is kept.
                    System.Threading.Thread.CurrentThread.CurrentUICulture
                         = new System.Globalization.CultureInfo(sUICultureName);
                }
                catch (Exception ex) { ex = null; }
            }
			InitializeComponent();
            comboBoxLeftWall.Items.Add("Not rotated");
            comboBoxLeftWall.Items.Add("Rotated as tunnel");
            comboBoxLeftWall.Items.Add("Independently rotated");
            comboBoxRightWall.Items.Add("Not rotated");
            comboBoxRightWall.Items.Add("Rotated as tunnel");
            comboBoxRightWall.Items.Add("Independently rotated");
            // At this point the four edge fields still hold their default 0, so each box starts on
            // an item equal to 0 or else on its first item; Load reselects from the property
            // values later.
            if (alSurfaces.Count > 0)
            {
                // There is a surface object availible. Let the user select surface edge points also.
                comboBoxLeftWallLeftP1.Visible = true;
                comboBoxLeftWallLeftP1.Enabled = true;
                comboBoxLeftWallRightP2.Visible = true;
                comboBoxLeftWallRightP2.Enabled = true;
                comboBoxRightWallLeftP1.Visible = true;
                comboBoxRightWallLeftP1.Enabled = true;
                comboBoxRightWallRightP2.Visible = true;
                comboBoxRightWallRightP2.Enabled = true;
                // Filling sets SelectedIndex, which fires the edge handlers; with P2 still 0 every
                // P1 pick is rejected, and this guard keeps that silent.
                ++m_InitLevel;
                FillComboBoxWithSurfaceNumber(alSurfaces, leftWallP1, comboBoxLeftWallLeftP1);
                FillComboBoxWithSurfaceNumber(alSurfaces, leftWallP2, comboBoxLeftWallRightP2);
                FillComboBoxWithSurfaceNumber(alSurfaces, rightWallP1, comboBoxRightWallLeftP1);
                FillComboBoxWithSurfaceNumber(alSurfaces, rightWallP2, comboBoxRightWallRightP2);
                --m_InitLevel;
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rotation));
            this.comboBoxLeftWall = new System.Windows.Forms.ComboBox();
            this.comboBoxRightWall = new System.Windows.Forms.ComboBox();
            this.comboBoxLeftWallRightP2 = new System.Windows.Forms.ComboBox();
            this.comboBoxLeftWallLeftP1 = new System.Windows.Forms.ComboBox();
            this.comboBoxRightWallLeftP1 = new System.Windows.Forms.ComboBox();
            this.comboBoxRightWallRightP2 = new System.Windows.Forms.ComboBox();
            this.labelLeftP1 = new System.Windows.Forms.Label();
            this.labelLeftP2 = new System.Windows.Forms.Label();
            this.groupBoxRightWall = new System.Windows.Forms.GroupBox();
            this.labelRightP2 = new System.Windows.Forms.Label();
            this.labelRightP1 = new System.Windows.Forms.Label();
            this.labelRightRoadPoints = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxLeftWall = new System.Windows.Forms.GroupBox();
            this.labelLeftRoadPoints = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxRightWall.SuspendLayout();
            this.groupBoxLeftWall.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxLeftWall
            // 
            resources.ApplyResources(this.comboBoxLeftWall, "comboBoxLeftWall");
            this.comboBoxLeftWall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxLeftWall.Location = new System.Drawing.Point(8, 24);
            this.comboBoxLeftWall.Name = "comboBoxLeftWall";
            this.comboBoxLeftWall.Size = new System.Drawing.Size(200, 21);
            this.comboBoxLeftWall.TabIndex = 0;
            this.comboBoxLeftWall.Visible = false;
            this.comboBoxLeftWall.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeftWall_SelectedIndexChanged);
            // 
            // comboBoxRightWall
            // 
            resources.ApplyResources(this.comboBoxRightWall, "comboBoxRightWall");
            this.comboBoxRightWall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxRightWall.Location = new System.Drawing.Point(8, 24);
            this.comboBoxRightWall.Name = "comboBoxRightWall";
            this.comboBoxRightWall.Size = new System.Drawing.Size(200, 21);
            this.comboBoxRightWall.TabIndex = 0;
            this.comboBoxRightWall.Visible = false;
            this.comboBoxRightWall.SelectedIndexChanged += new System.EventHandler(this.comboBoxRightWall_SelectedIndexChanged);
            // 
            // comboBoxLeftWallRightP2
            // 
            resources.ApplyResources(this.comboBoxLeftWallRightP2, "comboBoxLeftWallRightP2");
            this.comboBoxLeftWallRightP2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLeftWallRightP2.Enabled = false;
            this.comboBoxLeftWallRightP2.Location = new System.Drawing.Point(152, 61);
            this.comboBoxLeftWallRightP2.Name = "comboBoxLeftWallRightP2";
            this.comboBoxLeftWallRightP2.Size = new System.Drawing.Size(56, 21);
            this.comboBoxLeftWallRightP2.TabIndex = 2;
            this.comboBoxLeftWallRightP2.Visible = false;
            this.comboBoxLeftWallRightP2.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeftWallRightP2_SelectedIndexChanged);
            // 
            // comboBoxLeftWallLeftP1
            // 
            resources.ApplyResources(this.comboBoxLeftWallLeftP1, "comboBoxLeftWallLeftP1");
            this.comboBoxLeftWallLeftP1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLeftWallLeftP1.Enabled = false;
            this.comboBoxLeftWallLeftP1.Location = new System.Drawing.Point(152, 37);
            this.comboBoxLeftWallLeftP1.Name = "comboBoxLeftWallLeftP1";
            this.comboBoxLeftWallLeftP1.Size = new System.Drawing.Size(56, 21);
            this.comboBoxLeftWallLeftP1.TabIndex = 1;
            this.comboBoxLeftWallLeftP1.Visible = false;
            this.comboBoxLeftWallLeftP1.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeftWallLeftP1_SelectedIndexChanged);
            // 
            // comboBoxRightWallLeftP1
            // 
            resources.ApplyResources(this.comboBoxRightWallLeftP1, "comboBoxRightWallLeftP1");
            this.comboBoxRightWallLeftP1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRightWallLeftP1.Enabled = false;
            this.comboBoxRightWallLeftP1.Location = new System.Drawing.Point(152, 37);
            this.comboBoxRightWallLeftP1.Name = "comboBoxRightWallLeftP1";
            this.comboBoxRightWallLeftP1.Size = new System.Drawing.Size(56, 21);
            this.comboBoxRightWallLeftP1.TabIndex = 1;
            this.comboBoxRightWallLeftP1.Visible = false;
            this.comboBoxRightWallLeftP1.SelectedIndexChanged += new System.EventHandler(this.comboBoxRightWallLeftP1_SelectedIndexChanged);
            // 
            // comboBoxRightWallRightP2
            // 
            resources.ApplyResources(this.comboBoxRightWallRightP2, "comboBoxRightWallRightP2");
            this.comboBoxRightWallRightP2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRightWallRightP2.Enabled = false;
            this.comboBoxRightWallRightP2.Location = new System.Drawing.Point(152, 61);
            this.comboBoxRightWallRightP2.Name = "comboBoxRightWallRightP2";
            this.comboBoxRightWallRightP2.Size = new System.Drawing.Size(56, 21);
            this.comboBoxRightWallRightP2.TabIndex = 2;
            this.comboBoxRightWallRightP2.Visible = false;
            this.comboBoxRightWallRightP2.SelectedIndexChanged += new System.EventHandler(this.comboBoxRightWallRightP2_SelectedIndexChanged);
            // 
            // labelLeftP1
            // 
            resources.ApplyResources(this.labelLeftP1, "labelLeftP1");
            this.labelLeftP1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLeftP1.Location = new System.Drawing.Point(8, 45);
            this.labelLeftP1.Name = "labelLeftP1";
            this.labelLeftP1.Size = new System.Drawing.Size(132, 16);
            this.labelLeftP1.TabIndex = 9;
            // 
            // labelLeftP2
            // 
            resources.ApplyResources(this.labelLeftP2, "labelLeftP2");
            this.labelLeftP2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLeftP2.Location = new System.Drawing.Point(8, 69);
            this.labelLeftP2.Name = "labelLeftP2";
            this.labelLeftP2.Size = new System.Drawing.Size(132, 16);
            this.labelLeftP2.TabIndex = 10;
            // 
            // groupBoxRightWall
            // 
            resources.ApplyResources(this.groupBoxRightWall, "groupBoxRightWall");
            this.groupBoxRightWall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRightWall.Controls.Add(this.labelRightP2);
            this.groupBoxRightWall.Controls.Add(this.labelRightP1);
            this.groupBoxRightWall.Controls.Add(this.comboBoxRightWallRightP2);
            this.groupBoxRightWall.Controls.Add(this.comboBoxRightWallLeftP1);
            this.groupBoxRightWall.Controls.Add(this.comboBoxRightWall);
            this.groupBoxRightWall.Controls.Add(this.labelRightRoadPoints);
            this.groupBoxRightWall.Location = new System.Drawing.Point(256, 16);
            this.groupBoxRightWall.Name = "groupBoxRightWall";
            this.groupBoxRightWall.Size = new System.Drawing.Size(224, 120);
            this.groupBoxRightWall.TabIndex = 1;
            this.groupBoxRightWall.TabStop = false;
            // 
            // labelRightP2
            // 
            resources.ApplyResources(this.labelRightP2, "labelRightP2");
            this.labelRightP2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRightP2.Location = new System.Drawing.Point(8, 69);
            this.labelRightP2.Name = "labelRightP2";
            this.labelRightP2.Size = new System.Drawing.Size(136, 16);
            this.labelRightP2.TabIndex = 15;
            // 
            // labelRightP1
            // 
            resources.ApplyResources(this.labelRightP1, "labelRightP1");
            this.labelRightP1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRightP1.Location = new System.Drawing.Point(8, 45);
            this.labelRightP1.Name = "labelRightP1";
            this.labelRightP1.Size = new System.Drawing.Size(136, 16);
            this.labelRightP1.TabIndex = 14;
            // 
            // labelRightRoadPoints
            // 
            resources.ApplyResources(this.labelRightRoadPoints, "labelRightRoadPoints");
            this.labelRightRoadPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRightRoadPoints.Location = new System.Drawing.Point(8, 21);
            this.labelRightRoadPoints.Name = "labelRightRoadPoints";
            this.labelRightRoadPoints.Size = new System.Drawing.Size(208, 16);
            this.labelRightRoadPoints.TabIndex = 13;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(408, 144);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(68, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxLeftWall
            // 
            resources.ApplyResources(this.groupBoxLeftWall, "groupBoxLeftWall");
            this.groupBoxLeftWall.Controls.Add(this.comboBoxLeftWallLeftP1);
            this.groupBoxLeftWall.Controls.Add(this.comboBoxLeftWall);
            this.groupBoxLeftWall.Controls.Add(this.labelLeftRoadPoints);
            this.groupBoxLeftWall.Controls.Add(this.labelLeftP2);
            this.groupBoxLeftWall.Controls.Add(this.labelLeftP1);
            this.groupBoxLeftWall.Controls.Add(this.comboBoxLeftWallRightP2);
            this.groupBoxLeftWall.Location = new System.Drawing.Point(16, 16);
            this.groupBoxLeftWall.Name = "groupBoxLeftWall";
            this.groupBoxLeftWall.Size = new System.Drawing.Size(224, 120);
            this.groupBoxLeftWall.TabIndex = 0;
            this.groupBoxLeftWall.TabStop = false;
            // 
            // labelLeftRoadPoints
            // 
            resources.ApplyResources(this.labelLeftRoadPoints, "labelLeftRoadPoints");
            this.labelLeftRoadPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLeftRoadPoints.Location = new System.Drawing.Point(8, 21);
            this.labelLeftRoadPoints.Name = "labelLeftRoadPoints";
            this.labelLeftRoadPoints.Size = new System.Drawing.Size(208, 16);
            this.labelLeftRoadPoints.TabIndex = 8;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(328, 144);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(68, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Rotation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 174);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxLeftWall);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxRightWall);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Rotation";
            this.ShowInTaskbar = false;
            this.Tag = "";
            this.Load += new System.EventHandler(this.Rotation_Load);
            this.groupBoxRightWall.ResumeLayout(false);
            this.groupBoxLeftWall.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Insert all surface numbers in a ArrayList into a comboBox.
		/// </summary>
		/// <param name="alSurfaces">ArrayList with double</param>
		/// <param name="comboBox">The comboBox to insert into. Will be cleared before insert.</param>
		private void FillComboBoxWithSurfaceNumber(ArrayList alSurfaces, double activeSurface,
			ComboBox comboBox)
		{
			// Clearing first means repeated calls do not add the same list twice.
			comboBox.Items.Clear();
			comboBox.FormatString = "0.00";
			comboBox.FormattingEnabled = true;
			// Each element is unboxed as double, so any element of another type throws
			// InvalidCastException.
			foreach(double dSurface in alSurfaces)
			{
                // decimal.Round uses round-half-to-even, so 2.345 becomes 2.34; values that round
                // alike, such as 1.231 and 1.229, both appear as 1.23.
                comboBox.Items.Add(Convert.ToDouble(decimal.Round(Convert.ToDecimal(dSurface), 2)));
			}
			// IndexOf compares boxed doubles by exact value, so the active value must equal a
			// rounded item; on no match, or on an empty list, the first item or no item is
			// selected.
			comboBox.SelectedIndex = comboBox.Items.IndexOf(activeSurface);
            if(comboBox.SelectedIndex<0 && comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Mode fields are set straight from the boxes, which Load keeps at 0..2; an edge field
		/// changes only if its box text parses as a number.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			leftWallRotationMode = comboBoxLeftWall.SelectedIndex;
			rightWallRotationMode = comboBoxRightWall.SelectedIndex;
            double dValue;
            if (Double.TryParse(comboBoxLeftWallLeftP1.Text, out dValue)) leftWallP1 = dValue;
            if (Double.TryParse(comboBoxLeftWallRightP2.Text, out dValue)) leftWallP2 = dValue;
            if (Double.TryParse(comboBoxRightWallLeftP1.Text, out dValue)) rightWallP1 = dValue;
            if (Double.TryParse(comboBoxRightWallRightP2.Text, out dValue)) rightWallP2 = dValue;
            Close();
		}
		/// <summary>
		/// Edge values accepted by the selection handlers are already in the fields; Cancel only
		/// closes.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Also called by AbortSelection to restore every box from the fields, including the mode
		/// boxes, whose fields change only on OK.
		/// </summary>
		private void Rotation_Load(object sender, System.EventArgs e)
		{
			++m_InitLevel;
			// Setting the mode fires the mode handler, which enables or disables that wall's edge
			// controls.
			comboBoxLeftWall.SelectedIndex = leftWallRotationMode;
            if (comboBoxLeftWall.SelectedIndex < 0) comboBoxLeftWall.SelectedIndex = 0;
			comboBoxRightWall.SelectedIndex = rightWallRotationMode;
            if (comboBoxRightWall.SelectedIndex < 0) comboBoxRightWall.SelectedIndex = 0;
            // Rounding through ToString("F2") and Parse makes the value comparable to the list
            // items; 3.456 becomes 3.46 and matches the item 3.46.
            comboBoxLeftWallLeftP1.SelectedIndex = comboBoxLeftWallLeftP1.Items.IndexOf(double.Parse(leftWallP1.ToString("F2")));
            if (comboBoxLeftWallLeftP1.SelectedIndex < 0 && comboBoxLeftWallLeftP1.Items.Count > 0) comboBoxLeftWallLeftP1.SelectedIndex = 0;
            comboBoxLeftWallRightP2.SelectedIndex = comboBoxLeftWallRightP2.Items.IndexOf(double.Parse(leftWallP2.ToString("F2")));
            if (comboBoxLeftWallRightP2.SelectedIndex < 0 && comboBoxLeftWallRightP2.Items.Count > 0) comboBoxLeftWallRightP2.SelectedIndex = 0;
            comboBoxRightWallLeftP1.SelectedIndex = comboBoxRightWallLeftP1.Items.IndexOf(double.Parse(rightWallP1.ToString("F2")));
            if (comboBoxRightWallLeftP1.SelectedIndex < 0 && comboBoxRightWallLeftP1.Items.Count > 0) comboBoxRightWallLeftP1.SelectedIndex = 0;
            comboBoxRightWallRightP2.SelectedIndex = comboBoxRightWallRightP2.Items.IndexOf(double.Parse(rightWallP2.ToString("F2")));
            if (comboBoxRightWallRightP2.SelectedIndex < 0 && comboBoxRightWallRightP2.Items.Count > 0) comboBoxRightWallRightP2.SelectedIndex = 0;
			--m_InitLevel;
		}
		/// <summary>
		/// Modes 0 and 1 lock the edge boxes and move them to the defaults; mode 2 unlocks them
		/// without changing their selection.
		/// </summary>
		private void comboBoxLeftWall_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxLeftWall.SelectedIndex == 0 )
			{
				labelLeftRoadPoints.Enabled = false;
				labelLeftP1.Enabled = false;
				labelLeftP2.Enabled = false;
				comboBoxLeftWallLeftP1.Enabled = false;
				comboBoxLeftWallRightP2.Enabled = false;
				// If a default is not in the list, IndexOf gives -1 and the box shows no
				// selection; resetting also runs the edge checks, which can reject the default.
				comboBoxLeftWallLeftP1.SelectedIndex = comboBoxLeftWallLeftP1.Items.IndexOf(defaultP1);
				comboBoxLeftWallRightP2.SelectedIndex = comboBoxLeftWallRightP2.Items.IndexOf(defaultP2);
			}
			else if( (1) == comboBoxLeftWall.SelectedIndex)
			{
				labelLeftRoadPoints.Enabled = false;
				labelLeftP1.Enabled = false;
				labelLeftP2.Enabled = false;
				comboBoxLeftWallLeftP1.Enabled = false;
				comboBoxLeftWallRightP2.Enabled = false;
				comboBoxLeftWallLeftP1.SelectedIndex = comboBoxLeftWallLeftP1.Items.IndexOf(defaultP1);
				comboBoxLeftWallRightP2.SelectedIndex = comboBoxLeftWallRightP2.Items.IndexOf(defaultP2);
			}
			else if( (2) == comboBoxLeftWall.SelectedIndex)
			{
				labelLeftRoadPoints.Enabled = true;
				labelLeftP1.Enabled = true;
				labelLeftP2.Enabled = true;
				comboBoxLeftWallLeftP1.Enabled = true;
				comboBoxLeftWallRightP2.Enabled = true;
			}
		}
		/// <summary>
		/// Same as the left-wall handler, except that mode 1 leaves the road-points label enabled.
		/// </summary>
		private void comboBoxRightWall_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (comboBoxRightWall.SelectedIndex == 0)
			{
				labelRightRoadPoints.Enabled = false;
				labelRightP1.Enabled = false;
				labelRightP2.Enabled = false;
				comboBoxRightWallLeftP1.Enabled = false;
				comboBoxRightWallRightP2.Enabled = false;
				comboBoxRightWallLeftP1.SelectedIndex = comboBoxRightWallLeftP1.Items.IndexOf(defaultP1);
				comboBoxRightWallRightP2.SelectedIndex = comboBoxRightWallRightP2.Items.IndexOf(defaultP2);
			}
			else if(1 == comboBoxRightWall.SelectedIndex)
			{
				labelRightRoadPoints.Enabled = true;
				labelRightP1.Enabled = false;
				labelRightP2.Enabled = false;
				comboBoxRightWallLeftP1.Enabled = false;
				comboBoxRightWallRightP2.Enabled = false;
				comboBoxRightWallLeftP1.SelectedIndex = comboBoxRightWallLeftP1.Items.IndexOf(defaultP1);
				comboBoxRightWallRightP2.SelectedIndex = comboBoxRightWallRightP2.Items.IndexOf(defaultP2);
			}
			else if(2 == comboBoxRightWall.SelectedIndex)
			{
				labelRightRoadPoints.Enabled = true;
				labelRightP1.Enabled = true;
				labelRightP2.Enabled = true;
				comboBoxRightWallLeftP1.Enabled = true;
				comboBoxRightWallRightP2.Enabled = true;
			}
		}

		/// <summary>
		/// A value is stored only if it is below the current P2; with P2 = 5.00, picking 5.00 or
		/// 6.00 is rejected.
		/// </summary>
		private void comboBoxLeftWallLeftP1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double dValue = 1.0;
			if(Double.TryParse(comboBoxLeftWallLeftP1.Text, out dValue))
			{
				// On rejection the field keeps its old value, and AbortSelection reselects it in
				// the box.
				if(dValue >= leftWallP2)
				{
					AbortSelection("The left surface edge must be to the left of the right surface edge.");
					return;
				}
				else
					leftWallP1 = dValue;
			}
		}

		/// <summary>
		/// Mirror of the P1 check: a value is stored only if it is above the current P1.
		/// </summary>
		private void comboBoxLeftWallRightP2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double dValue = 1.0;
			if( Double.TryParse(comboBoxLeftWallRightP2.Text, out dValue) )
			{
				if(dValue <= leftWallP1)
				{
					AbortSelection("The right surface edge must be to the right of the left surface edge.");
					return;
				}
				else
					leftWallP2 = dValue;
			}
		}

		private void comboBoxRightWallLeftP1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double dValue = 1.0;
			if(Double.TryParse(comboBoxRightWallLeftP1.Text, out dValue))
			{
				if(dValue >= rightWallP2)
				{
					AbortSelection("The left surface edge must be to the left of the right surface edge.");
					return;
				}
				else
					rightWallP1 = dValue;
			}
		}

		private void comboBoxRightWallRightP2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double dValue = 1.0;
			if(Double.TryParse(comboBoxRightWallRightP2.Text, out dValue))
			{
				if(dValue <= rightWallP1)
				{
					AbortSelection("The right surface edge must be to the right of the left surface edge.");
					return;
				}
				else
					rightWallP2 = dValue;
			}
		}

		/// <summary>
		/// A silent return while m_InitLevel is above zero leaves the rejected selection in the
		/// box; only user changes get the message and the restore.
		/// </summary>
		private void AbortSelection(string sMess)
		{
			if(m_InitLevel > 0)
				return;

			MessageBox.Show(sMess, "Invalid selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Restoring inside Load raises m_InitLevel, so selection changes it triggers cannot
			// show the message again.
			Rotation_Load(null, null);
		}
	}
}
