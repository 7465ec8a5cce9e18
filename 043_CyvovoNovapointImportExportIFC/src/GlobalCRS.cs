/*
 * Edits the global placement used for IFC import: an origin in the IFC file, a target given as an
 * offset or an absolute position, and a true-north angle, all held in an
 * IfcGlobalCoordinateWrapper. UpdateToUI copies the wrapper into text boxes, and UpdateToOptions
 * parses the boxes back into it. The origin boxes can be filled from the file info's origin, its
 * bounding-box minimum or one of its sites through a drop-down menu. In move-to mode a point and
 * angle can be picked in the plan window: the parent editor is hidden until the pick handler
 * deactivates and writes the result back into the boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.ImportExport.IFC.Interaction;
using VecMath = Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>
    /// The boxes are not the wrapper, so edits only reach m_globalCrs when the host calls
    /// UpdateToOptions.
    /// </summary>
    public class GlobalCRS : UserControl
    {
        #region Constructor / destructor

        /// <summary>
        /// The wrappers are stored before InitializeComponent and InitCRSMenu because the menu
        /// reads m_fileInfo.Sites. UpdateToUI runs last because it needs the designer-created
        /// boxes.
        /// </summary>
        public GlobalCRS(IfcGlobalCoordinateWrapper globalCrs, IfcFileInforWrapper fileInfo)
        {
            m_globalCrs = globalCrs;
            m_fileInfo = fileInfo;
            
            InitializeComponent();

            InitCRSMenu();

            UpdateToUI();
        }

        private void InitCRSMenu()
        {
            // Clearing first drops the two items the designer added, so re-adding them keeps them
            // ahead of the site entries and a repeated call does not duplicate them.
            m_mnuCalcOrigin.Items.Clear();
            m_mnuCalcOrigin.Items.Add(m_mnuFromCRS);
            m_mnuCalcOrigin.Items.Add(m_mnuFromBB);

            // Each site is a (name, x, y, z) tuple, which is the shape OnFromSite casts Tag back
            // to. A null or whitespace name is shown with the UnnameSite resource text.
            foreach (var siteInfor in m_fileInfo.Sites)
            {
                String text;
                if (String.IsNullOrWhiteSpace(siteInfor.Item1))
                    text = String.Format(Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.SiteName, Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.UnnameSite);
                else
                    text = String.Format(Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.SiteName, siteInfor.Item1);
                
                var menu = new ToolStripMenuItem(text);
                menu.Click += OnFromSite;
                menu.Tag = siteInfor;

                m_mnuCalcOrigin.Items.Add(menu);
            }
        }

        /// <summary>
        /// One row of boxes serves both modes: it shows DeltaX..Z in offset mode and ToX..Z in
        /// move-to mode.
        /// </summary>
        protected void UpdateToUI()
        {
            m_txtX.Text = m_globalCrs.IfcOrgX.ToString();
            m_txtY.Text = m_globalCrs.IfcOrgY.ToString();
            m_txtZ.Text = m_globalCrs.IfcOrgZ.ToString();

            if (m_globalCrs.MovingMethod == IfcGlobalCoordinateWrapper.MovingMethodType.eOffset)
            {
                m_txtDx.Text = m_globalCrs.DeltaX.ToString();
                m_txtDy.Text = m_globalCrs.DeltaY.ToString();
                m_txtDz.Text = m_globalCrs.DeltaZ.ToString();
            }
            else
            {
                m_txtDx.Text = m_globalCrs.ToX.ToString();
                m_txtDy.Text = m_globalCrs.ToY.ToString();
                m_txtDz.Text = m_globalCrs.ToZ.ToString();
            }

            m_txtTrueNorth.Text = m_globalCrs.TrueNorth.ToString(); 

            // Setting Checked raises CheckedChanged, so OnMovingMethodChanged also runs here and
            // sets the labels and the pick button to match the loaded mode.
            m_radOffset.Checked = (m_globalCrs.MovingMethod == IfcGlobalCoordinateWrapper.MovingMethodType.eOffset);
            m_radMoveTo.Checked = (m_globalCrs.MovingMethod == IfcGlobalCoordinateWrapper.MovingMethodType.eMoveTo);
        }

        public void UpdateToOptions()
        {
            m_globalCrs.DeltaX = Converter.ToDouble(m_txtDx.Text, m_globalCrs.DeltaX);
            m_globalCrs.DeltaY = Converter.ToDouble(m_txtDy.Text, m_globalCrs.DeltaY);
            m_globalCrs.DeltaZ = Converter.ToDouble(m_txtDz.Text, m_globalCrs.DeltaZ);
                
            m_globalCrs.TrueNorth = Converter.ToDouble(m_txtTrueNorth.Text, m_globalCrs.TrueNorth);

            // The origin must be parsed before the move-to subtraction below, or the delta would
            // be computed against the old origin.
            m_globalCrs.IfcOrgX = Converter.ToDouble(m_txtX.Text, m_globalCrs.IfcOrgX);
            m_globalCrs.IfcOrgY = Converter.ToDouble(m_txtY.Text, m_globalCrs.IfcOrgY);
            m_globalCrs.IfcOrgZ = Converter.ToDouble(m_txtZ.Text, m_globalCrs.IfcOrgZ);

            // In offset mode ToX..Z are left as they were.
            if (m_radOffset.Checked)
                m_globalCrs.MovingMethod = IfcGlobalCoordinateWrapper.MovingMethodType.eOffset;
            else
            {
                m_globalCrs.MovingMethod = IfcGlobalCoordinateWrapper.MovingMethodType.eMoveTo;
                // The entered values are the absolute target. Delta becomes target minus origin,
                // for example origin X 1000 and entered 1500 give ToX 1500 and DeltaX 500.
                m_globalCrs.ToX = m_globalCrs.DeltaX;
                m_globalCrs.ToY = m_globalCrs.DeltaY;
                m_globalCrs.ToZ = m_globalCrs.DeltaZ;

                m_globalCrs.DeltaX = m_globalCrs.DeltaX - m_globalCrs.IfcOrgX;
                m_globalCrs.DeltaY = m_globalCrs.DeltaY - m_globalCrs.IfcOrgY;
                m_globalCrs.DeltaZ = m_globalCrs.DeltaZ - m_globalCrs.IfcOrgZ;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Both radio buttons are wired to this handler, so a switch runs it twice; each run reads
        /// the current state, and the final run sets the labels for the checked mode.
        /// </summary>
        private void OnMovingMethodChanged(object sender, EventArgs e)
        {
            if (m_radOffset.Checked)
            {
                m_lblX.Text = Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.DeltaX;
                m_lblY.Text = Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.DeltaY;
                m_lblZ.Text = Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.DeltaZ;
            }
            else
            {
                m_lblX.Text = Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.X;
                m_lblY.Text = Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.Y;
                m_lblZ.Text = Cyvovo.Novapoint.ImportExport.IFC.Properties.Resources.Z;
            }

            // Picking gives an absolute point, so the button is enabled only in move-to mode.
            m_btnSelectInPlanWinndow.Enabled = !m_radOffset.Checked;
        }

        /// <summary>
        /// Reloads from the wrapper and discards any edits not yet written by UpdateToOptions.
        /// </summary>
        private void OnReset(object sender, EventArgs e)
        {
            UpdateToUI();
        }

        private void m_btnCalcOrg_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the button's bottom-left corner.
            m_mnuCalcOrigin.Show(m_btnCalcOrg, new System.Drawing.Point(0, m_btnCalcOrg.Height));
        }

        /// <summary>
        /// Fills only the origin boxes; the wrapper changes when UpdateToOptions runs.
        /// </summary>
        private void OnCalcOrgFromCRS(object sender, EventArgs e)
        {
            m_txtX.Text = m_fileInfo.X0.ToString();
            m_txtY.Text = m_fileInfo.Y0.ToString();
            m_txtZ.Text = m_fileInfo.Z0.ToString();
        }
        private void OnCalcOrgFromBB(object sender, EventArgs e)
        {
            m_txtX.Text = m_fileInfo.MinX.ToString();
            m_txtY.Text = m_fileInfo.MinY.ToString();
            m_txtZ.Text = m_fileInfo.MinZ.ToString();
        }

        /// <summary>
        /// Only site items created in InitCRSMenu use this handler, so their Tag is the site tuple.
        /// </summary>
        private void OnFromSite(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;
            if (menu != null)
            {
                var siteInfo = (System.Tuple<String, double, double, double>)menu.Tag;
                if (siteInfo != null)
                {
                    m_txtX.Text = siteInfo.Item2.ToString();
                    m_txtY.Text = siteInfo.Item3.ToString();
                    m_txtZ.Text = siteInfo.Item4.ToString();
                }
            }
        }

        /// <summary>
        /// The pick tool is added as a sub-tool of the active comprehensive tool and its handler is
        /// registered, with HandlerDeactivated subscribed before the tool is activated. The editor
        /// form is hidden and the main form is enabled and activated so the user can click in the
        /// plan window. This expects the control to be hosted in an IFCReaderSettingsEditor.
        /// </summary>
        private void OnSelectInPlanWinndow(object sender, EventArgs e)
        {
            var m_pickInserionPointTool = new PickInsertionPointTool();
            ApplicationBase appBase = ApplicationBase.Instance;
            appBase.ToolManager.ActiveComprehensiveTool.AddSubTool(m_pickInserionPointTool);

            var m_pickInsertionPointHandler = new PickInsertionPointHandler();
            appBase.FsmInteractionManager.RegisterInteractionHandler(m_pickInsertionPointHandler);
            m_pickInsertionPointHandler.DeactivatedEvent += HandlerDeactivated;
            var parent = this.ParentForm as IFCReaderSettingsEditor;

            // The handler receives this control as its Data.
            m_pickInsertionPointHandler.Data = this;
            parent.Visible = false;
            appBase.MainForm.Enabled = true;
            appBase.MainForm.Activate();
            appBase.ToolManager.Activate(m_pickInserionPointTool);
        }

        /// <summary>
        /// Writes the picked point into the move-to boxes with G8 (eight significant digits, so
        /// 1234.56789 becomes "1234.5679") and the angle with G4 (12.3456 becomes "12.35"). The
        /// wrapper changes only when UpdateToOptions runs.
        /// </summary>
        public void HandlerDeactivated(PickInsertionPointHandler handler, Object data)
        {
            var parent = this.ParentForm as IFCReaderSettingsEditor;
            var insertPos = handler.InteractionFSM.InsertionPoint;
            // Each value is written only if the pick produced it; otherwise the box keeps its
            // text.
            if (insertPos != null)
            {
                m_txtDx.Text = string.Format("{0:G8}", insertPos.Value.X);
                m_txtDy.Text = string.Format("{0:G8}", insertPos.Value.Y);
                m_txtDz.Text = string.Format("{0:G8}", insertPos.Value.Z);
            }

            var trueAngle = handler.InteractionFSM.Angle;
            if (trueAngle != null)
            {
                m_txtTrueNorth.Text = string.Format("{0:G4}", (double)trueAngle);
            }

            // Shows and activates the editor again whether or not a point was picked.
            parent.Visible = true;
            parent.Activate();
            ApplicationBase appBase = ApplicationBase.Instance;
            appBase.MainForm.Enabled = true;
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu, so disposing it here also frees the menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyvovo.Novapoint.ImportExport.IFC.GlobalCRS));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_txtX = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.m_btnReset = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.m_txtY = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_txtZ = new System.Windows.Forms.TextBox();
            this.m_lblX = new System.Windows.Forms.Label();
            this.m_lblY = new System.Windows.Forms.Label();
            this.m_txtDx = new System.Windows.Forms.TextBox();
            this.m_lblZ = new System.Windows.Forms.Label();
            this.m_txtDy = new System.Windows.Forms.TextBox();
            this.m_txtDz = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.m_txtTrueNorth = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_radMoveTo = new System.Windows.Forms.RadioButton();
            this.m_radOffset = new System.Windows.Forms.RadioButton();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.m_btnCalcOrg = new System.Windows.Forms.Button();
            this.m_mnuCalcOrigin = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_mnuFromCRS = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mnuFromBB = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnSelectInPlanWinndow = new System.Windows.Forms.Button();
            this.m_ckCreateAssociation = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.m_mnuCalcOrigin.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Name = "textBox1";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Name = "panel3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // m_txtX
            // 
            resources.ApplyResources(this.m_txtX, "m_txtX");
            this.m_txtX.Name = "m_txtX";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.m_btnReset);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // m_btnReset
            // 
            resources.ApplyResources(this.m_btnReset, "m_btnReset");
            this.m_btnReset.Name = "m_btnReset";
            this.m_btnReset.UseVisualStyleBackColor = true;
            this.m_btnReset.Click += new System.EventHandler(this.OnReset);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Name = "label10";
            // 
            // m_txtY
            // 
            resources.ApplyResources(this.m_txtY, "m_txtY");
            this.m_txtY.Name = "m_txtY";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // m_txtZ
            // 
            resources.ApplyResources(this.m_txtZ, "m_txtZ");
            this.m_txtZ.Name = "m_txtZ";
            // 
            // m_lblX
            // 
            resources.ApplyResources(this.m_lblX, "m_lblX");
            this.m_lblX.BackColor = System.Drawing.Color.Transparent;
            this.m_lblX.Name = "m_lblX";
            // 
            // m_lblY
            // 
            resources.ApplyResources(this.m_lblY, "m_lblY");
            this.m_lblY.BackColor = System.Drawing.Color.Transparent;
            this.m_lblY.Name = "m_lblY";
            // 
            // m_txtDx
            // 
            resources.ApplyResources(this.m_txtDx, "m_txtDx");
            this.m_txtDx.Name = "m_txtDx";
            // 
            // m_lblZ
            // 
            resources.ApplyResources(this.m_lblZ, "m_lblZ");
            this.m_lblZ.BackColor = System.Drawing.Color.Transparent;
            this.m_lblZ.Name = "m_lblZ";
            // 
            // m_txtDy
            // 
            resources.ApplyResources(this.m_txtDy, "m_txtDy");
            this.m_txtDy.Name = "m_txtDy";
            // 
            // m_txtDz
            // 
            resources.ApplyResources(this.m_txtDz, "m_txtDz");
            this.m_txtDz.Name = "m_txtDz";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.label14);
            this.panel1.Name = "panel1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Name = "label16";
            // 
            // m_txtTrueNorth
            // 
            resources.ApplyResources(this.m_txtTrueNorth, "m_txtTrueNorth");
            this.m_txtTrueNorth.Name = "m_txtTrueNorth";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Name = "label17";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_radMoveTo);
            this.panel2.Controls.Add(this.m_radOffset);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_radMoveTo
            // 
            resources.ApplyResources(this.m_radMoveTo, "m_radMoveTo");
            this.m_radMoveTo.Name = "m_radMoveTo";
            this.m_radMoveTo.TabStop = true;
            this.m_radMoveTo.UseVisualStyleBackColor = true;
            this.m_radMoveTo.CheckedChanged += new System.EventHandler(this.OnMovingMethodChanged);
            // 
            // m_radOffset
            // 
            resources.ApplyResources(this.m_radOffset, "m_radOffset");
            this.m_radOffset.Name = "m_radOffset";
            this.m_radOffset.TabStop = true;
            this.m_radOffset.UseVisualStyleBackColor = true;
            this.m_radOffset.CheckedChanged += new System.EventHandler(this.OnMovingMethodChanged);
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox3.Name = "textBox3";
            // 
            // m_btnCalcOrg
            // 
            this.m_btnCalcOrg.ContextMenuStrip = this.m_mnuCalcOrigin;
            resources.ApplyResources(this.m_btnCalcOrg, "m_btnCalcOrg");
            this.m_btnCalcOrg.Name = "m_btnCalcOrg";
            this.m_btnCalcOrg.UseVisualStyleBackColor = true;
            this.m_btnCalcOrg.Click += new System.EventHandler(this.m_btnCalcOrg_Click);
            // 
            // m_mnuCalcOrigin
            // 
            this.m_mnuCalcOrigin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mnuFromCRS,
            this.m_mnuFromBB});
            this.m_mnuCalcOrigin.Name = "m_mnuCalcOrigin";
            resources.ApplyResources(this.m_mnuCalcOrigin, "m_mnuCalcOrigin");
            // 
            // m_mnuFromCRS
            // 
            this.m_mnuFromCRS.Name = "m_mnuFromCRS";
            resources.ApplyResources(this.m_mnuFromCRS, "m_mnuFromCRS");
            this.m_mnuFromCRS.Click += new System.EventHandler(this.OnCalcOrgFromCRS);
            // 
            // m_mnuFromBB
            // 
            this.m_mnuFromBB.Name = "m_mnuFromBB";
            resources.ApplyResources(this.m_mnuFromBB, "m_mnuFromBB");
            this.m_mnuFromBB.Click += new System.EventHandler(this.OnCalcOrgFromBB);
            // 
            // m_btnSelectInPlanWinndow
            // 
            resources.ApplyResources(this.m_btnSelectInPlanWinndow, "m_btnSelectInPlanWinndow");
            this.m_btnSelectInPlanWinndow.Name = "m_btnSelectInPlanWinndow";
            this.m_btnSelectInPlanWinndow.UseVisualStyleBackColor = true;
            this.m_btnSelectInPlanWinndow.Click += new System.EventHandler(this.OnSelectInPlanWinndow);
            // 
            // m_ckCreateAssociation
            // 
            resources.ApplyResources(this.m_ckCreateAssociation, "m_ckCreateAssociation");
            this.m_ckCreateAssociation.Checked = true;
            this.m_ckCreateAssociation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_ckCreateAssociation.Name = "m_ckCreateAssociation";
            this.m_ckCreateAssociation.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel4.Controls.Add(this.label3);
            this.panel4.Name = "panel4";
            // 
            // GlobalCRS
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.m_ckCreateAssociation);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.m_btnSelectInPlanWinndow);
            this.Controls.Add(this.m_btnCalcOrg);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.m_txtTrueNorth);
            this.Controls.Add(this.m_txtDz);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.m_txtZ);
            this.Controls.Add(this.m_txtDy);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.m_txtY);
            this.Controls.Add(this.m_lblZ);
            this.Controls.Add(this.m_txtDx);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_lblY);
            this.Controls.Add(this.m_txtX);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.m_lblX);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Name = "GlobalCRS";
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.m_mnuCalcOrigin.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private member variables
        /// <summary>
        /// Shared settings object that is read by UpdateToUI and written by UpdateToOptions.
        /// </summary>
        private IfcGlobalCoordinateWrapper m_globalCrs;
        /// <summary>
        /// Read-only source for the origin presets and the list of sites.
        /// </summary>
        private IfcFileInforWrapper m_fileInfo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button m_btnReset;
        private System.Windows.Forms.TextBox m_txtX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox m_txtY;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_txtZ;
        private System.Windows.Forms.Label m_lblX;
        private System.Windows.Forms.Label m_lblY;
        private System.Windows.Forms.TextBox m_txtDx;
        private System.Windows.Forms.Label m_lblZ;
        private System.Windows.Forms.TextBox m_txtDy;
        private System.Windows.Forms.TextBox m_txtDz;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox m_txtTrueNorth;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton m_radMoveTo;
        private System.Windows.Forms.RadioButton m_radOffset;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button m_btnCalcOrg;
        private System.Windows.Forms.ContextMenuStrip m_mnuCalcOrigin;
        private System.Windows.Forms.ToolStripMenuItem m_mnuFromCRS;
        private System.Windows.Forms.ToolStripMenuItem m_mnuFromBB;
        private System.Windows.Forms.Button m_btnSelectInPlanWinndow;
        private System.Windows.Forms.CheckBox m_ckCreateAssociation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel4;
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
