namespace PriveLiaClassLibrary.Controls
{
    partial class TunnelCrossSection
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TunnelCrossSection));
            this.m_btnDistance = new System.Windows.Forms.CheckBox();
            this.m_btnAreaCalculation = new System.Windows.Forms.Button();
            this.m_btnDrawingSetup = new System.Windows.Forms.Button();
            this.m_btnShowGrid = new System.Windows.Forms.Button();
            this.m_btnReCalcAngleX = new System.Windows.Forms.Button();
            this.m_chkPan = new System.Windows.Forms.CheckBox();
            this.m_btnZoomExtentButton = new System.Windows.Forms.Button();
            this.m_chkZoomWithBoxButton = new System.Windows.Forms.CheckBox();
            this.m_picTunnelCrossSection = new System.Windows.Forms.PictureBox();
            this.MnuAlterEntity = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.escapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnImportDrawingMetaData = new System.Windows.Forms.RadioButton();
            this.m_btnDrawQInterval = new System.Windows.Forms.RadioButton();
            this.m_btnDrawGougeFault = new System.Windows.Forms.RadioButton();
            this.m_btnDrawText = new System.Windows.Forms.RadioButton();
            this.m_btnDrawFoliation = new System.Windows.Forms.RadioButton();
            this.m_btnDrawCrackSet = new System.Windows.Forms.RadioButton();
            this.m_btnDrawCrack = new System.Windows.Forms.RadioButton();
            this.m_btnDrawWeaknessZoneLT1 = new System.Windows.Forms.RadioButton();
            this.m_btnDrawWeaknessZoneGT1 = new System.Windows.Forms.RadioButton();
            this.m_btnDrawRockTypeArea = new System.Windows.Forms.RadioButton();
            this.m_btnDrawRockTypeInterval = new System.Windows.Forms.RadioButton();
            this.m_btnDrawRockBurstInterval = new System.Windows.Forms.RadioButton();
            this.m_btnSelect = new System.Windows.Forms.RadioButton();
            this.m_vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.m_chkTurnTunnel = new System.Windows.Forms.CheckBox();
            this.ImlTunnelImages = new System.Windows.Forms.ImageList(this.components);
            this.m_btnRegRockSupport = new System.Windows.Forms.RadioButton();
            this.m_btnMakePhoto = new System.Windows.Forms.RadioButton();
            this.m_btnMakeGeneralDoc = new System.Windows.Forms.RadioButton();
            this.m_btnMakeInjectionDoc = new System.Windows.Forms.RadioButton();
            this.m_btnMakeSampleDoc = new System.Windows.Forms.RadioButton();
            this.m_btnMakeMWDDoc = new System.Windows.Forms.RadioButton();
            this.m_btnMakeLeakagePoint = new System.Windows.Forms.RadioButton();
            this.m_btnMakeLeakageArea = new System.Windows.Forms.RadioButton();
            this.m_btnMakeLeakageInterval = new System.Windows.Forms.RadioButton();
            this.m_btnMakeWaterFrostInterval = new System.Windows.Forms.RadioButton();
            this.m_btnInterpHardness = new System.Windows.Forms.RadioButton();
            this.m_btnInterpCracked = new System.Windows.Forms.RadioButton();
            this.m_btnInterpWaterOccurrence = new System.Windows.Forms.RadioButton();
            this.m_btnPhotoOfSurface = new System.Windows.Forms.RadioButton();
            this.m_btnHandSketch = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTunnelCrossSection)).BeginInit();
            this.MnuAlterEntity.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnDistance
            // 
            resources.ApplyResources(this.m_btnDistance, "m_btnDistance");
            this.m_btnDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDistance.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDistance.Image = ((System.Drawing.Image)(resources.GetObject("m_btnDistance.Image")));
            this.m_btnDistance.Location = new System.Drawing.Point(273, 0);
            this.m_btnDistance.Name = "m_btnDistance";
            this.m_btnDistance.Size = new System.Drawing.Size(25, 25);
            this.m_btnDistance.TabIndex = 0;
            this.m_btnDistance.TabStop = false;
            this.m_btnDistance.Tag = "Group:ProfileButtons;";
            this.m_btnDistance.Click += new System.EventHandler(this.m_btnDistance_Click);
            // 
            // m_btnAreaCalculation
            // 
            resources.ApplyResources(this.m_btnAreaCalculation, "m_btnAreaCalculation");
            this.m_btnAreaCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAreaCalculation.Image = ((System.Drawing.Image)(resources.GetObject("m_btnAreaCalculation.Image")));
            this.m_btnAreaCalculation.Location = new System.Drawing.Point(299, 0);
            this.m_btnAreaCalculation.Name = "m_btnAreaCalculation";
            this.m_btnAreaCalculation.Size = new System.Drawing.Size(25, 25);
            this.m_btnAreaCalculation.TabIndex = 0;
            this.m_btnAreaCalculation.TabStop = false;
            this.m_btnAreaCalculation.Tag = "Group:ProfileButtons;";
            this.m_btnAreaCalculation.Click += new System.EventHandler(this.m_btnAreaCalculation_Click);
            // 
            // m_btnDrawingSetup
            // 
            resources.ApplyResources(this.m_btnDrawingSetup, "m_btnDrawingSetup");
            this.m_btnDrawingSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDrawingSetup.Image = ((System.Drawing.Image)(resources.GetObject("m_btnDrawingSetup.Image")));
            this.m_btnDrawingSetup.Location = new System.Drawing.Point(325, 0);
            this.m_btnDrawingSetup.Name = "m_btnDrawingSetup";
            this.m_btnDrawingSetup.Size = new System.Drawing.Size(25, 25);
            this.m_btnDrawingSetup.TabIndex = 0;
            this.m_btnDrawingSetup.TabStop = false;
            this.m_btnDrawingSetup.Click += new System.EventHandler(this.m_btnDrawingSetup_Click);
            // 
            // m_btnShowGrid
            // 
            resources.ApplyResources(this.m_btnShowGrid, "m_btnShowGrid");
            this.m_btnShowGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnShowGrid.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_btnShowGrid.Image = ((System.Drawing.Image)(resources.GetObject("m_btnShowGrid.Image")));
            this.m_btnShowGrid.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnShowGrid.Location = new System.Drawing.Point(435, 0);
            this.m_btnShowGrid.Name = "m_btnShowGrid";
            this.m_btnShowGrid.Size = new System.Drawing.Size(25, 25);
            this.m_btnShowGrid.TabIndex = 1;
            this.m_btnShowGrid.TabStop = false;
            this.m_btnShowGrid.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_btnShowGrid.Click += new System.EventHandler(this.m_btnShowGrid_Click);
            // 
            // m_btnReCalcAngleX
            // 
            resources.ApplyResources(this.m_btnReCalcAngleX, "m_btnReCalcAngleX");
            this.m_btnReCalcAngleX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReCalcAngleX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_btnReCalcAngleX.Image = Properties.Resources.ReCalcAngleX.ToBitmap();
            this.m_btnReCalcAngleX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnReCalcAngleX.Location = new System.Drawing.Point(437, 0);
            this.m_btnReCalcAngleX.Name = "m_btnReCalcAngleX";
            this.m_btnReCalcAngleX.Tag = "Group:PlanDrawButtons;";
            this.m_btnReCalcAngleX.Size = new System.Drawing.Size(25, 23);
            this.m_btnReCalcAngleX.TabIndex = 1;
            this.m_btnReCalcAngleX.TabStop = false;
            this.m_btnReCalcAngleX.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_btnReCalcAngleX.Click += new System.EventHandler(this.m_btnReCalcAngleX_Click);
            this.m_btnReCalcAngleX.Visible = false;
            // 
            // m_chkPan
            // 
            resources.ApplyResources(this.m_chkPan, "m_chkPan");
            this.m_chkPan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkPan.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_chkPan.Image = ((System.Drawing.Image)(resources.GetObject("m_chkPan.Image")));
            this.m_chkPan.Location = new System.Drawing.Point(403, 0);
            this.m_chkPan.Name = "m_chkPan";
            this.m_chkPan.Size = new System.Drawing.Size(25, 25);
            this.m_chkPan.TabIndex = 4;
            this.m_chkPan.TabStop = false;
            this.m_chkPan.Click += new System.EventHandler(this.ButtonPanClicked);
            // 
            // m_btnZoomExtentButton
            // 
            resources.ApplyResources(this.m_btnZoomExtentButton, "m_btnZoomExtentButton");
            this.m_btnZoomExtentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnZoomExtentButton.Image = ((System.Drawing.Image)(resources.GetObject("m_btnZoomExtentButton.Image")));
            this.m_btnZoomExtentButton.Location = new System.Drawing.Point(377, 0);
            this.m_btnZoomExtentButton.Name = "m_btnZoomExtentButton";
            this.m_btnZoomExtentButton.Size = new System.Drawing.Size(25, 25);
            this.m_btnZoomExtentButton.TabIndex = 3;
            this.m_btnZoomExtentButton.TabStop = false;
            this.m_btnZoomExtentButton.Click += new System.EventHandler(this.m_btnZoomExtentButton_Click);
            // 
            // m_chkZoomWithBoxButton
            // 
            resources.ApplyResources(this.m_chkZoomWithBoxButton, "m_chkZoomWithBoxButton");
            this.m_chkZoomWithBoxButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkZoomWithBoxButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_chkZoomWithBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("m_chkZoomWithBoxButton.Image")));
            this.m_chkZoomWithBoxButton.Location = new System.Drawing.Point(351, 0);
            this.m_chkZoomWithBoxButton.Name = "m_chkZoomWithBoxButton";
            this.m_chkZoomWithBoxButton.Size = new System.Drawing.Size(25, 25);
            this.m_chkZoomWithBoxButton.TabIndex = 2;
            this.m_chkZoomWithBoxButton.TabStop = false;
            this.m_chkZoomWithBoxButton.Click += new System.EventHandler(this.m_chkZoomWithBoxButton_Click);
            // 
            // m_picTunnelCrossSection
            // 
            resources.ApplyResources(this.m_picTunnelCrossSection, "m_picTunnelCrossSection");
            this.m_picTunnelCrossSection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_picTunnelCrossSection.BackColor = System.Drawing.SystemColors.Window;
            this.m_picTunnelCrossSection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_picTunnelCrossSection.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_picTunnelCrossSection.Location = new System.Drawing.Point(0, MENU_MOV);
            this.m_picTunnelCrossSection.Name = "m_picTunnelCrossSection";
            this.m_picTunnelCrossSection.Size = new System.Drawing.Size(463, 296);
            this.m_picTunnelCrossSection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_picTunnelCrossSection.TabIndex = 23;
            this.m_picTunnelCrossSection.TabStop = false;
            this.m_picTunnelCrossSection.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.m_picTunnelCrossSection_PreviewKeyDown);
            this.m_picTunnelCrossSection.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_picTunnelCrossSection_MouseMove);
            this.m_picTunnelCrossSection.Resize += new System.EventHandler(this.m_picTunnelCrossSection_Resize);
            this.m_picTunnelCrossSection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_picTunnelCrossSection_MouseDown);
            this.m_picTunnelCrossSection.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_picTunnelCrossSection_MouseUp);
            this.m_picTunnelCrossSection.SizeChanged += new System.EventHandler(this.m_picTunnelCrossSection_SizeChanged);
            // 
            // MnuAlterEntity
            // 
            resources.ApplyResources(this.MnuAlterEntity, "MnuAlterEntity");
            this.MnuAlterEntity.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.moveToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.enterToolStripMenuItem,
            this.escapeToolStripMenuItem,
            this.insertToolStripMenuItem,
            this.frontToolStripMenuItem,
            this.backToolStripMenuItem});
            this.MnuAlterEntity.Name = "MnuAlterEntity";
            this.MnuAlterEntity.Size = new System.Drawing.Size(198, 180);
            // 
            // editToolStripMenuItem
            // 
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Enabled = false;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // moveToolStripMenuItem
            // 
            resources.ApplyResources(this.moveToolStripMenuItem, "moveToolStripMenuItem");
            this.moveToolStripMenuItem.Name = "moveToolStripMenuItem";
            this.moveToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.moveToolStripMenuItem.Click += new System.EventHandler(this.moveToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // enterToolStripMenuItem
            // 
            resources.ApplyResources(this.enterToolStripMenuItem, "enterToolStripMenuItem");
            this.enterToolStripMenuItem.Name = "enterToolStripMenuItem";
            this.enterToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.enterToolStripMenuItem.Click += new System.EventHandler(this.enterToolStripMenuItem_Click);
            // 
            // escapeToolStripMenuItem
            // 
            resources.ApplyResources(this.escapeToolStripMenuItem, "escapeToolStripMenuItem");
            this.escapeToolStripMenuItem.Name = "escapeToolStripMenuItem";
            this.escapeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.escapeToolStripMenuItem.Click += new System.EventHandler(this.escapeToolStripMenuItem_Click);
            // 
            // insertToolStripMenuItem
            // 
            resources.ApplyResources(this.insertToolStripMenuItem, "insertToolStripMenuItem");
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.insertToolStripMenuItem.Click += new System.EventHandler(this.insertToolStripMenuItem_Click);
            // 
            // frontToolStripMenuItem
            // 
            resources.ApplyResources(this.frontToolStripMenuItem, "frontToolStripMenuItem");
            this.frontToolStripMenuItem.Name = "frontToolStripMenuItem";
            this.frontToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.frontToolStripMenuItem.Click += new System.EventHandler(this.frontToolStripMenuItem_Click);
            // 
            // backToolStripMenuItem
            // 
            resources.ApplyResources(this.backToolStripMenuItem, "backToolStripMenuItem");
            this.backToolStripMenuItem.Name = "backToolStripMenuItem";
            this.backToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.backToolStripMenuItem.Click += new System.EventHandler(this.backToolStripMenuItem_Click);
            // 
            // m_btnDrawQInterval
            // 
            resources.ApplyResources(this.m_btnDrawQInterval, "m_btnDrawQInterval");
            this.m_btnDrawQInterval.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawQInterval.Image = PriveLiaClassLibrary.Properties.Resources.DrawQIntervalI;
            this.m_btnDrawQInterval.Location = new System.Drawing.Point(253, 0);
            this.m_btnDrawQInterval.Name = "m_btnDrawQInterval";
            this.m_btnDrawQInterval.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawQInterval.TabIndex = 11;
            this.m_btnDrawQInterval.Tag = "Group:GeoButtons;";
            this.m_btnDrawQInterval.Visible = false;
            this.m_btnDrawQInterval.Click += new System.EventHandler(this.m_btnDrawQInterval_Click);
            // 
            // m_btnDrawGougeFault
            // 
            resources.ApplyResources(this.m_btnDrawGougeFault, "m_btnDrawGougeFault");
            this.m_btnDrawGougeFault.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawGougeFault.Image = PriveLiaClassLibrary.Properties.Resources.DrawGougeFaultI;
            this.m_btnDrawGougeFault.Location = new System.Drawing.Point(103, 0);
            this.m_btnDrawGougeFault.Name = "m_btnDrawGougeFault";
            this.m_btnDrawGougeFault.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawGougeFault.TabIndex = 5;
            this.m_btnDrawGougeFault.Tag = "Group:GeoButtons;";
            this.m_btnDrawGougeFault.Visible = false;
            this.m_btnDrawGougeFault.Click += new System.EventHandler(this.m_btnDrawGougeFault_Click);
            // 
            // m_btnDrawText
            // 
            resources.ApplyResources(this.m_btnDrawText, "m_btnDrawText");
            this.m_btnDrawText.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawText.Image = PriveLiaClassLibrary.Properties.Resources.DrawTextI;
            this.m_btnDrawText.Location = new System.Drawing.Point(3, 0);
            this.m_btnDrawText.Name = "m_btnDrawText";
            this.m_btnDrawText.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawText.TabIndex = 1;
            this.m_btnDrawText.Tag = "Group:GeoButtons;";
            this.m_btnDrawText.Visible = false;
            this.m_btnDrawText.Click += new System.EventHandler(this.m_btnDrawText_Click);
            // 
            // m_btnDrawFoliation
            // 
            resources.ApplyResources(this.m_btnDrawFoliation, "m_btnDrawFoliation");
            this.m_btnDrawFoliation.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawFoliation.Image = PriveLiaClassLibrary.Properties.Resources.DrawFoliationI;
            this.m_btnDrawFoliation.Location = new System.Drawing.Point(28, 0);
            this.m_btnDrawFoliation.Name = "m_btnDrawFoliation";
            this.m_btnDrawFoliation.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawFoliation.TabIndex = 2;
            this.m_btnDrawFoliation.Tag = "Group:GeoButtons;";
            this.m_btnDrawFoliation.Visible = false;
            this.m_btnDrawFoliation.Click += new System.EventHandler(this.m_btnDrawFoliation_Click);
            // 
            // m_btnDrawCrackSet
            // 
            resources.ApplyResources(this.m_btnDrawCrackSet, "m_btnDrawCrackSet");
            this.m_btnDrawCrackSet.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawCrackSet.Image = PriveLiaClassLibrary.Properties.Resources.DrawCrackSetI;
            this.m_btnDrawCrackSet.Location = new System.Drawing.Point(53, 0);
            this.m_btnDrawCrackSet.Name = "m_btnDrawCrackSet";
            this.m_btnDrawCrackSet.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawCrackSet.TabIndex = 3;
            this.m_btnDrawCrackSet.Tag = "Group:GeoButtons;";
            this.m_btnDrawCrackSet.Visible = false;
            this.m_btnDrawCrackSet.Click += new System.EventHandler(this.m_btnDrawCrackSet_Click);
            // 
            // m_btnDrawCrack
            // 
            resources.ApplyResources(this.m_btnDrawCrack, "m_btnDrawCrack");
            this.m_btnDrawCrack.Image = PriveLiaClassLibrary.Properties.Resources.DrawCrackI;
            this.m_btnDrawCrack.Location = new System.Drawing.Point(78, 0);
            this.m_btnDrawCrack.Name = "m_btnDrawCrack";
            this.m_btnDrawCrack.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawCrack.TabIndex = 4;
            this.m_btnDrawCrack.Tag = "Group:GeoButtons;";
            this.m_btnDrawCrack.Visible = false;
            this.m_btnDrawCrack.Click += new System.EventHandler(this.m_btnDrawCrack_Click);
            // 
            // m_btnDrawWeaknessZoneLT1
            // 
            resources.ApplyResources(this.m_btnDrawWeaknessZoneLT1, "m_btnDrawWeaknessZoneLT1");
            this.m_btnDrawWeaknessZoneLT1.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawWeaknessZoneLT1.Image = PriveLiaClassLibrary.Properties.Resources.DrawWeaknessZoneLT1I;
            this.m_btnDrawWeaknessZoneLT1.Location = new System.Drawing.Point(128, 0);
            this.m_btnDrawWeaknessZoneLT1.Name = "m_btnDrawWeaknessZoneLT1";
            this.m_btnDrawWeaknessZoneLT1.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawWeaknessZoneLT1.TabIndex = 6;
            this.m_btnDrawWeaknessZoneLT1.Tag = "Group:GeoButtons;";
            this.m_btnDrawWeaknessZoneLT1.Visible = false;
            this.m_btnDrawWeaknessZoneLT1.Click += new System.EventHandler(this.m_btnDrawWeaknessZoneLT1_Click);
            // 
            // m_btnDrawWeaknessZoneGT1
            // 
            resources.ApplyResources(this.m_btnDrawWeaknessZoneGT1, "m_btnDrawWeaknessZoneGT1");
            this.m_btnDrawWeaknessZoneGT1.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawWeaknessZoneGT1.Image = PriveLiaClassLibrary.Properties.Resources.DrawWeaknessZoneGT1I;
            this.m_btnDrawWeaknessZoneGT1.Location = new System.Drawing.Point(153, 0);
            this.m_btnDrawWeaknessZoneGT1.Name = "m_btnDrawWeaknessZoneGT1";
            this.m_btnDrawWeaknessZoneGT1.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawWeaknessZoneGT1.TabIndex = 7;
            this.m_btnDrawWeaknessZoneGT1.Tag = "Group:GeoButtons;";
            this.m_btnDrawWeaknessZoneGT1.Visible = false;
            this.m_btnDrawWeaknessZoneGT1.Click += new System.EventHandler(this.m_btnDrawWeaknessZoneGT1_Click);
            // 
            // m_btnDrawRockTypeArea
            // 
            resources.ApplyResources(this.m_btnDrawRockTypeArea, "m_btnDrawRockTypeArea");
            this.m_btnDrawRockTypeArea.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawRockTypeArea.Image = PriveLiaClassLibrary.Properties.Resources.DrawRockTypeAreaI;
            this.m_btnDrawRockTypeArea.Location = new System.Drawing.Point(178, 0);
            this.m_btnDrawRockTypeArea.Name = "m_btnDrawRockTypeArea";
            this.m_btnDrawRockTypeArea.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawRockTypeArea.TabIndex = 8;
            this.m_btnDrawRockTypeArea.Tag = "Group:GeoButtons;";
            this.m_btnDrawRockTypeArea.Visible = false;
            this.m_btnDrawRockTypeArea.Click += new System.EventHandler(this.m_btnDrawRockTypeArea_Click);
            // 
            // m_btnDrawRockTypeInterval
            // 
            resources.ApplyResources(this.m_btnDrawRockTypeInterval, "m_btnDrawRockTypeInterval");
            this.m_btnDrawRockTypeInterval.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawRockTypeInterval.Image = PriveLiaClassLibrary.Properties.Resources.DrawRockTypeIntervalI;
            this.m_btnDrawRockTypeInterval.Location = new System.Drawing.Point(203, 0);
            this.m_btnDrawRockTypeInterval.Name = "m_btnDrawRockTypeInterval";
            this.m_btnDrawRockTypeInterval.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawRockTypeInterval.TabIndex = 9;
            this.m_btnDrawRockTypeInterval.Tag = "Group:GeoButtons;";
            this.m_btnDrawRockTypeInterval.Visible = false;
            this.m_btnDrawRockTypeInterval.Click += new System.EventHandler(this.m_btnDrawRockTypeInterval_Click);
            // 
            // m_btnDrawRockBurstInterval
            // 
            resources.ApplyResources(this.m_btnDrawRockBurstInterval, "m_btnDrawRockBurstInterval");
            this.m_btnDrawRockBurstInterval.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnDrawRockBurstInterval.Image = PriveLiaClassLibrary.Properties.Resources.DrawRockBurstIntervalI;
            this.m_btnDrawRockBurstInterval.Location = new System.Drawing.Point(228, 0);
            this.m_btnDrawRockBurstInterval.Name = "m_btnDrawRockBurstInterval";
            this.m_btnDrawRockBurstInterval.Size = new System.Drawing.Size(24, 24);
            this.m_btnDrawRockBurstInterval.TabIndex = 10;
            this.m_btnDrawRockBurstInterval.Tag = "Group:GeoButtons;";
            this.m_btnDrawRockBurstInterval.Visible = false;
            this.m_btnDrawRockBurstInterval.Click += new System.EventHandler(this.m_btnDrawRockBurstInterval_Click);
            // 
            // m_btnSelect
            // 
            resources.ApplyResources(this.m_btnSelect, "m_btnSelect");
            this.m_btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelect.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnSelect.Image = PriveLiaClassLibrary.Properties.Resources.SelectButtonI;
            this.m_btnSelect.Location = new System.Drawing.Point(200, 0);
            this.m_btnSelect.Name = "m_btnSelect";
            this.m_btnSelect.Size = new System.Drawing.Size(24, 24);
            this.m_btnSelect.TabIndex = 0;
            this.m_btnSelect.TabStop = true;
            this.m_btnSelect.Tag = "Group:PlanDrawButtons;";
            this.m_btnSelect.Visible = false;
            this.m_btnSelect.CheckedChanged += new System.EventHandler(this.m_btnSelect_CheckedChanged);
            // 
            // m_vScrollBar1
            // 
            resources.ApplyResources(this.m_vScrollBar1, "m_vScrollBar1");
            this.m_vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_vScrollBar1.Location = new System.Drawing.Point(446, MENU_MOV);
            this.m_vScrollBar1.Name = "m_vScrollBar1";
            this.m_vScrollBar1.Size = new System.Drawing.Size(17, 296);
            this.m_vScrollBar1.TabIndex = 24;
            this.m_vScrollBar1.Visible = false;
            this.m_vScrollBar1.ValueChanged += new System.EventHandler(this.m_vScrollBar1_ValueChanged);
            // 
            // m_chkTurnTunnel
            // 
            resources.ApplyResources(this.m_chkTurnTunnel, "m_chkTurnTunnel");
            this.m_chkTurnTunnel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkTurnTunnel.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_chkTurnTunnel.AutoSize = true;
            this.m_chkTurnTunnel.ImageIndex = 0;
            this.m_chkTurnTunnel.ImageList = this.ImlTunnelImages;
            this.m_chkTurnTunnel.Location = new System.Drawing.Point(437, 0);
            this.m_chkTurnTunnel.Margin = new System.Windows.Forms.Padding(8);
            this.m_chkTurnTunnel.MaximumSize = new System.Drawing.Size(24, 24);
            this.m_chkTurnTunnel.MinimumSize = new System.Drawing.Size(24, 24);
            this.m_chkTurnTunnel.Name = "m_chkTurnTunnel";
            this.m_chkTurnTunnel.Size = new System.Drawing.Size(24, 24);
            this.m_chkTurnTunnel.TabIndex = 25;
            this.m_chkTurnTunnel.Tag = "Group:PlanDrawButtons;";
            this.m_chkTurnTunnel.UseVisualStyleBackColor = true;
            this.m_chkTurnTunnel.CheckedChanged += new System.EventHandler(this.m_chkTurnTunnel_CheckedChanged);
            this.m_chkTurnTunnel.Visible = false;
            // 
            // ImlTunnelImages
            // 
            resources.ApplyResources(this.ImlTunnelImages, "ImlTunnelImages");
            this.ImlTunnelImages.Images.Add(PriveLiaClassLibrary.Properties.Resources.TurnTunnel);
            this.ImlTunnelImages.Images.Add(PriveLiaClassLibrary.Properties.Resources.TurnTunnelInactive);
            this.ImlTunnelImages.Images.SetKeyName(0, "TurnTunnel.ico");
            this.ImlTunnelImages.Images.SetKeyName(1, "TurnTunnelInactive.ico");
            // 
            // m_btnMakePhoto
            // 
            resources.ApplyResources(this.m_btnMakePhoto, "m_btnMakePhoto");
            this.m_btnMakePhoto.Appearance = System.Windows.Forms.Appearance.Button;
            System.Drawing.Bitmap bitmap1 = PriveLiaClassLibrary.Properties.Resources.MakePhoto;
            bitmap1.MakeTransparent();
            this.m_btnMakePhoto.Image = bitmap1;
            this.m_btnMakePhoto.Location = new System.Drawing.Point(3, 0);
            this.m_btnMakePhoto.Name = "m_btnMakePhoto";
            this.m_btnMakePhoto.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakePhoto.TabIndex = 26;
            this.m_btnMakePhoto.Tag = "Group:DocButtons;";
            this.m_btnMakePhoto.Visible = false;
            this.m_btnMakePhoto.Click += new System.EventHandler(this.m_btnMakePhoto_Click);
            // 
            // m_btnMakeGeneralDoc
            // 
            resources.ApplyResources(this.m_btnMakeGeneralDoc, "m_btnMakeGeneralDoc");
            this.m_btnMakeGeneralDoc.Appearance = System.Windows.Forms.Appearance.Button;
            System.Drawing.Bitmap bitmap2 = PriveLiaClassLibrary.Properties.Resources.MakeDocument;
            bitmap2.MakeTransparent();
            this.m_btnMakeGeneralDoc.Image = bitmap2;
            this.m_btnMakeGeneralDoc.Location = new System.Drawing.Point(28, 0);
            this.m_btnMakeGeneralDoc.Name = "m_btnMakeGeneralDoc";
            this.m_btnMakeGeneralDoc.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeGeneralDoc.TabIndex = 27;
            this.m_btnMakeGeneralDoc.Tag = "Group:DocButtons;";
            this.m_btnMakeGeneralDoc.Visible = false;
            this.m_btnMakeGeneralDoc.Click += new System.EventHandler(this.m_btnMakeGeneralDoc_Click);
            // 
            // m_btnMakeInjectionDoc
            // 
            resources.ApplyResources(this.m_btnMakeInjectionDoc, "m_btnMakeInjectionDoc");
            this.m_btnMakeInjectionDoc.Appearance = System.Windows.Forms.Appearance.Button;
            System.Drawing.Bitmap bitmap3 = PriveLiaClassLibrary.Properties.Resources.MakeInjection;
            bitmap3.MakeTransparent();
            this.m_btnMakeInjectionDoc.Image = bitmap3;
            this.m_btnMakeInjectionDoc.Location = new System.Drawing.Point(53, 0);
            this.m_btnMakeInjectionDoc.Name = "m_btnMakeInjectionDoc";
            this.m_btnMakeInjectionDoc.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeInjectionDoc.TabIndex = 28;
            this.m_btnMakeInjectionDoc.Tag = "Group:DocButtons;";
            this.m_btnMakeInjectionDoc.Visible = false;
            this.m_btnMakeInjectionDoc.Click += new System.EventHandler(this.m_btnMakeInjectionDoc_Click);
            // 
            // m_btnMakeSampleDoc
            // 
            resources.ApplyResources(this.m_btnMakeSampleDoc, "m_btnMakeSampleDoc");
            this.m_btnMakeSampleDoc.Appearance = System.Windows.Forms.Appearance.Button;
            System.Drawing.Bitmap bitmap4 = PriveLiaClassLibrary.Properties.Resources.MakeLabTest;
            bitmap4.MakeTransparent();
            this.m_btnMakeSampleDoc.Image = bitmap4;
            this.m_btnMakeSampleDoc.Location = new System.Drawing.Point(78, 0);
            this.m_btnMakeSampleDoc.Name = "m_btnMakeSampleDoc";
            this.m_btnMakeSampleDoc.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeSampleDoc.TabIndex = 29;
            this.m_btnMakeSampleDoc.Tag = "Group:DocButtons;";
            this.m_btnMakeSampleDoc.UseVisualStyleBackColor = false;
            this.m_btnMakeSampleDoc.Visible = false;
            this.m_btnMakeSampleDoc.Click += new System.EventHandler(this.m_btnMakeSampleDoc_Click);
            // 
            // m_btnMakeMWDDoc
            // 
            resources.ApplyResources(this.m_btnMakeMWDDoc, "m_btnMakeMWDDoc");
            this.m_btnMakeMWDDoc.Appearance = System.Windows.Forms.Appearance.Button;
            System.Drawing.Bitmap bitmap5 = PriveLiaClassLibrary.Properties.Resources.MakeMWD;
            bitmap5.MakeTransparent();
            this.m_btnMakeMWDDoc.Image = bitmap5;
            this.m_btnMakeMWDDoc.Location = new System.Drawing.Point(103, 0);
            this.m_btnMakeMWDDoc.Name = "m_btnMakeMWDDoc";
            this.m_btnMakeMWDDoc.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeMWDDoc.TabIndex = 30;
            this.m_btnMakeMWDDoc.Tag = "Group:DocButtons;";
            this.m_btnMakeMWDDoc.Visible = false;
            this.m_btnMakeMWDDoc.Click += new System.EventHandler(this.m_btnMakeMWDDoc_Click);
            // 
            // m_btnMakeLeakagePoint
            // 
            resources.ApplyResources(this.m_btnMakeLeakagePoint, "m_btnMakeLeakagePoint");
            this.m_btnMakeLeakagePoint.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnMakeLeakagePoint.Image = ((System.Drawing.Image)(resources.GetObject("m_btnMakeLeakagePoint.Image")));
            this.m_btnMakeLeakagePoint.Location = new System.Drawing.Point(3, 0);
            this.m_btnMakeLeakagePoint.Name = "m_btnMakeLeakagePoint";
            this.m_btnMakeLeakagePoint.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeLeakagePoint.TabIndex = 31;
            this.m_btnMakeLeakagePoint.Tag = "Group:LeakageButtons;";
            this.m_btnMakeLeakagePoint.Visible = false;
            this.m_btnMakeLeakagePoint.Click += new System.EventHandler(this.m_btnMakeLeakagePoint_Click);
            // 
            // m_btnMakeLeakageArea
            // 
            resources.ApplyResources(this.m_btnMakeLeakageArea, "m_btnMakeLeakageArea");
            this.m_btnMakeLeakageArea.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnMakeLeakageArea.Image = ((System.Drawing.Image)(resources.GetObject("m_btnMakeLeakageArea.Image")));
            this.m_btnMakeLeakageArea.Location = new System.Drawing.Point(28, 0);
            this.m_btnMakeLeakageArea.Name = "m_btnMakeLeakageArea";
            this.m_btnMakeLeakageArea.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeLeakageArea.TabIndex = MENU_MOV;
            this.m_btnMakeLeakageArea.Tag = "Group:LeakageButtons;";
            this.m_btnMakeLeakageArea.Visible = false;
            this.m_btnMakeLeakageArea.Click += new System.EventHandler(this.m_btnMakeLeakageArea_Click);
            // 
            // m_btnMakeLeakageInterval
            // 
            resources.ApplyResources(this.m_btnMakeLeakageInterval, "m_btnMakeLeakageInterval");
            this.m_btnMakeLeakageInterval.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnMakeLeakageInterval.Image = ((System.Drawing.Image)(resources.GetObject("m_btnMakeLeakageInterval.Image")));
            this.m_btnMakeLeakageInterval.Location = new System.Drawing.Point(53, 0);
            this.m_btnMakeLeakageInterval.Name = "m_btnMakeLeakageInterval";
            this.m_btnMakeLeakageInterval.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeLeakageInterval.TabIndex = 33;
            this.m_btnMakeLeakageInterval.Tag = "Group:LeakageButtons;";
            this.m_btnMakeLeakageInterval.Visible = false;
            this.m_btnMakeLeakageInterval.Click += new System.EventHandler(this.m_btnMakeLeakageInterval_Click);
            // 
            // m_btnMakeWaterFrostInterval
            // 
            resources.ApplyResources(this.m_btnMakeWaterFrostInterval, "m_btnMakeWaterFrostInterval");
            this.m_btnMakeWaterFrostInterval.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnMakeWaterFrostInterval.Image = ((System.Drawing.Image)(resources.GetObject("m_btnMakeWaterFrostInterval.Image")));
            this.m_btnMakeWaterFrostInterval.Location = new System.Drawing.Point(85, 0);
            this.m_btnMakeWaterFrostInterval.Name = "m_btnMakeWaterFrostInterval";
            this.m_btnMakeWaterFrostInterval.Size = new System.Drawing.Size(24, 24);
            this.m_btnMakeWaterFrostInterval.TabIndex = 34;
            this.m_btnMakeWaterFrostInterval.Tag = "Group:LeakageButtons;";
            this.m_btnMakeWaterFrostInterval.Visible = false;
            this.m_btnMakeWaterFrostInterval.Click += new System.EventHandler(this.m_btnMakeWaterFrostInterval_Click);
            // 
            // m_btnInterpHardness
            // 
            resources.ApplyResources(this.m_btnInterpHardness, "m_btnInterpHardness");
            this.m_btnInterpHardness.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnInterpHardness.Image = ((System.Drawing.Image)(resources.GetObject("m_btnInterpHardness.Image")));
            this.m_btnInterpHardness.Location = new System.Drawing.Point(3, 0);
            this.m_btnInterpHardness.Name = "m_btnInterpHardness";
            this.m_btnInterpHardness.Size = new System.Drawing.Size(24, 24);
            this.m_btnInterpHardness.TabIndex = 34;
            this.m_btnInterpHardness.Tag = "Group:BackgImgButtons;";
            this.m_btnInterpHardness.Visible = false;
            this.m_btnInterpHardness.Click += new System.EventHandler(this.m_btnInterpHardness_Click);
            // 
            // m_btnInterpCracked
            // 
            resources.ApplyResources(this.m_btnInterpCracked, "m_btnInterpCracked");
            this.m_btnInterpCracked.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnInterpCracked.Image = ((System.Drawing.Image)(resources.GetObject("m_btnInterpCracked.Image")));
            this.m_btnInterpCracked.Location = new System.Drawing.Point(28, 0);
            this.m_btnInterpCracked.Name = "m_btnInterpCracked";
            this.m_btnInterpCracked.Size = new System.Drawing.Size(24, 24);
            this.m_btnInterpCracked.TabIndex = 34;
            this.m_btnInterpCracked.Tag = "Group:BackgImgButtons;";
            this.m_btnInterpCracked.Visible = false;
            this.m_btnInterpCracked.Click += new System.EventHandler(this.m_btnInterpCracked_Click);
            // 
            // m_btnInterpWaterOccurrence
            // 
            resources.ApplyResources(this.m_btnInterpWaterOccurrence, "m_btnInterpWaterOccurrence");
            this.m_btnInterpWaterOccurrence.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnInterpWaterOccurrence.Image = ((System.Drawing.Image)(resources.GetObject("m_btnInterpWaterOccurrence.Image")));
            this.m_btnInterpWaterOccurrence.Location = new System.Drawing.Point(53, 0);
            this.m_btnInterpWaterOccurrence.Name = "m_btnInterpWaterOccurrence";
            this.m_btnInterpWaterOccurrence.Size = new System.Drawing.Size(24, 24);
            this.m_btnInterpWaterOccurrence.TabIndex = 34;
            this.m_btnInterpWaterOccurrence.Tag = "Group:BackgImgButtons;";
            this.m_btnInterpWaterOccurrence.Visible = false;
            this.m_btnInterpWaterOccurrence.Click += new System.EventHandler(this.m_btnInterpWaterOccurrence_Click);
            // 
            // m_btnPhotoOfSurface
            // 
            resources.ApplyResources(this.m_btnPhotoOfSurface, "m_btnPhotoOfSurface");
            this.m_btnPhotoOfSurface.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnPhotoOfSurface.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPhotoOfSurface.Image")));
            this.m_btnPhotoOfSurface.Location = new System.Drawing.Point(78, 0);
            this.m_btnPhotoOfSurface.Name = "m_btnPhotoOfSurface";
            this.m_btnPhotoOfSurface.Size = new System.Drawing.Size(24, 24);
            this.m_btnPhotoOfSurface.TabIndex = 34;
            this.m_btnPhotoOfSurface.Tag = "Group:BackgImgButtons;";
            this.m_btnPhotoOfSurface.Visible = false;
            this.m_btnPhotoOfSurface.Click += new System.EventHandler(this.m_btnPhotoOfSurface_Click);
            // 
            // m_btnHandSketch
            // 
            resources.ApplyResources(this.m_btnHandSketch, "m_btnHandSketch");
            this.m_btnHandSketch.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnHandSketch.Image = ((System.Drawing.Image)(resources.GetObject("m_btnHandSketch.Image")));
            this.m_btnHandSketch.Location = new System.Drawing.Point(103, 0);
            this.m_btnHandSketch.Name = "m_btnHandSketch";
            this.m_btnHandSketch.Size = new System.Drawing.Size(24, 24);
            this.m_btnHandSketch.TabIndex = 34;
            this.m_btnHandSketch.Tag = "Group:BackgImgButtons;";
            this.m_btnHandSketch.Visible = false;
            this.m_btnHandSketch.Click += new System.EventHandler(this.m_btnHandSketch_Click);
            // 
            // m_btnImportDrawingMetaData
            // 
            resources.ApplyResources(this.m_btnImportDrawingMetaData, "m_btnImportDrawingMetaData");
            this.m_btnImportDrawingMetaData.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnImportDrawingMetaData.Image = PriveLiaClassLibrary.Properties.Resources.DrawImportDrawingMetaData;
            this.m_btnImportDrawingMetaData.Location = new System.Drawing.Point(203, 0);
            this.m_btnImportDrawingMetaData.Name = "m_btnImportDrawingMetaData";
            this.m_btnImportDrawingMetaData.Size = new System.Drawing.Size(24, 24);
            this.m_btnImportDrawingMetaData.TabIndex = 12;
            this.m_btnImportDrawingMetaData.Tag = "Group:BackgImgButtons;";
            this.m_btnImportDrawingMetaData.Visible = false;
            this.m_btnImportDrawingMetaData.Click += new System.EventHandler(this.m_btnImportDrawingMetaData_Click);
            // 
            // m_btnRegRockSupport
            // 
            resources.ApplyResources(this.m_btnRegRockSupport, "m_btnRegRockSupport");
            this.m_btnRegRockSupport.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnRegRockSupport.Image = ((System.Drawing.Image)(resources.GetObject("m_btnRegRockSupport.Image")));
            this.m_btnRegRockSupport.Location = new System.Drawing.Point(3, 0);
            this.m_btnRegRockSupport.Name = "m_btnRegRockSupport";
            this.m_btnRegRockSupport.Size = new System.Drawing.Size(24, 24);
            this.m_btnRegRockSupport.TabIndex = 35;
            this.m_btnRegRockSupport.Tag = "Group:RockSupportButtons;";
            this.m_btnRegRockSupport.Visible = false;
            this.m_btnRegRockSupport.Click += new System.EventHandler(this.m_btnRegRockSupport_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_btnMakeLeakageArea);
            this.Controls.Add(this.m_btnMakeLeakageInterval);
            this.Controls.Add(this.m_btnMakeLeakagePoint);
            this.Controls.Add(this.m_btnMakeWaterFrostInterval);
            this.Controls.Add(this.m_btnMakeMWDDoc);
            this.Controls.Add(this.m_btnMakeSampleDoc);
            this.Controls.Add(this.m_btnMakeInjectionDoc);
            this.Controls.Add(this.m_btnMakeGeneralDoc);
            this.Controls.Add(this.m_vScrollBar1);
            this.Controls.Add(this.m_btnRegRockSupport);
            this.Controls.Add(this.m_btnMakePhoto);
            this.Controls.Add(this.m_btnInterpHardness);
            this.Controls.Add(this.m_btnInterpCracked);
            this.Controls.Add(this.m_btnInterpWaterOccurrence);
            this.Controls.Add(this.m_btnPhotoOfSurface);
            this.Controls.Add(this.m_btnHandSketch);
            this.Controls.Add(this.m_chkTurnTunnel);
            this.Controls.Add(this.m_btnDrawCrackSet);
            this.Controls.Add(this.m_btnDrawCrack);
            this.Controls.Add(this.m_btnDrawRockBurstInterval);
            this.Controls.Add(this.m_btnDrawRockTypeInterval);
            this.Controls.Add(this.m_btnDrawRockTypeArea);
            this.Controls.Add(this.m_btnDrawWeaknessZoneGT1);
            this.Controls.Add(this.m_btnDrawWeaknessZoneLT1);
            this.Controls.Add(this.m_btnDrawGougeFault);
            this.Controls.Add(this.m_btnDrawText);
            this.Controls.Add(this.m_btnDrawFoliation);
            this.Controls.Add(this.m_btnImportDrawingMetaData);
            this.Controls.Add(this.m_btnDrawQInterval);
            this.Controls.Add(this.m_btnDistance);
            this.Controls.Add(this.m_btnAreaCalculation);
            this.Controls.Add(this.m_btnDrawingSetup);
            this.Controls.Add(this.m_btnSelect);
            this.Controls.Add(this.m_btnShowGrid);
            this.Controls.Add(this.m_btnReCalcAngleX);
            this.Controls.Add(this.m_chkPan);
            this.Controls.Add(this.m_btnZoomExtentButton);
            this.Controls.Add(this.m_chkZoomWithBoxButton);
            this.Controls.Add(this.m_picTunnelCrossSection);
            this.Name = "TunnelCrossSection";
            this.Size = new System.Drawing.Size(463, 328);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TunnelCrossSection_MouseWheel);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TunnelCrossSection_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTunnelCrossSection)).EndInit();
            this.MnuAlterEntity.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


    }
}
