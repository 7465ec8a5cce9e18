using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using structure;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Forms;
using PriveLia.Source;
using PriveLia.Controls;

namespace PriveLia.Forms
{
    public class RefLineEditor : CGeometricElementBaseForm, IManagedStructuredElementVisitor
    {
        /// <summary>
        /// Rolling buffer holding the last ten process messages as strings; it is rebuilt into
        /// TxtProcessWindow on each process event.
        /// </summary>
        private ArrayList DebuggingList;


        /// <summary>
        /// Reference line being edited; it is set in EditElement and must be set before either
        /// transfer method runs.
        /// </summary>
        private structure.RefLine m_SourceRefLine;
        /// <summary>
        /// Names handed to GetAllElements as a filter, through C_IMPLEMENTATIONNAMESLIST.
        /// </summary>
        private static String[] C_FETCHINGIMPLEMENTATIONNAMES = { "CBaseInnerTunnelProfile", "CBasePerimeter", "CBasePavement", "CBaseFreeSpace", "CBaseDesignedBase", "CBaseBoltGroup", "CCrossConnectionGroup", "CBaseCrossConnection", "CNiche" };
        /// <summary>
        /// Looked up against each object's DetailedImplementationName, so sided variants such as
        /// CBasePavementL and CBasePavementR appear here but not in the fetching list. Each name
        /// pairs by index with C_VALIDITEMTYPES.
        /// </summary>
        private static String[] C_VALIDIMPLEMENTATIONNAMES = { "CBaseInnerTunnelProfile", "CBasePerimeter","CBasePerimeterX", "CBasePavementL", "CBasePavementR", "CBaseFreeSpace", "CBaseDesignedBase", "CBaseBoltGroup", "CCrossConnectionGroup", "CBaseCrossConnectionL", "CBaseCrossConnectionR", "CNicheL", "CNicheR" };
        /// <summary>
        /// Must stay the same length and order as C_VALIDIMPLEMENTATIONNAMES. For example, entry 8
        /// pairs CCrossConnectionGroup with UNDEFINED.
        /// </summary>
        private static GraphRectangle.ItemType[] C_VALIDITEMTYPES = {
            GraphRectangle.ItemType.INNERPROFILE,
            GraphRectangle.ItemType.OPERIMETER,
            GraphRectangle.ItemType.PPERIMETER,
            GraphRectangle.ItemType.LPAVEMENT,
            GraphRectangle.ItemType.RPAVEMENT,
            GraphRectangle.ItemType.FREESPACE,
            GraphRectangle.ItemType.DESIGNEDBASE,
            GraphRectangle.ItemType.BOLTS,
            GraphRectangle.ItemType.UNDEFINED,
            GraphRectangle.ItemType.CROSSCONNECTIONL,
            GraphRectangle.ItemType.CROSSCONNECTIONR,
            GraphRectangle.ItemType.NICHEL,
            GraphRectangle.ItemType.NICHER
        };


        /// <summary>
        /// ArrayList form of C_FETCHINGIMPLEMENTATIONNAMES, filled once by the static constructor.
        /// </summary>
        private static ArrayList C_IMPLEMENTATIONNAMESLIST = new ArrayList();


        private CManagedStructuredElement m_StructureElement;
        private CManagedStructuredElement StructureElement
        {
            get { return m_StructureElement; }
            set { m_StructureElement = value; }
        }

        private RefLinePresenter m_RefPres;
        private RefLinePresenterTools m_RefPresTools;
        /// <summary>
        /// Handed to the presenter as its DependencyWarningList in RefLineEditor_Load; it starts
        /// hidden with red text.
        /// </summary>
        private ListBox m_DependencyMessagesList;
        private StatusStrip sstStatii;
        private ToolStripStatusLabel tslMessage;
        private ToolStripStatusLabel tslPosition;
        /// <summary>
        /// Multiline log of process messages; InitializeComponent leaves it hidden.
        /// </summary>
        private TextBox TxtProcessWindow;




        public override int PointsRequired
        {
            get { return 1000; }
        }

        public override string ShowStopText
        {
            get { return Properties.Resources.strWarningNoDisplayR; }
        }

        /// <summary>
        /// Runs once, before the first use of the class. It replaces
        /// RefLinePresenter.C_TYPENAMETOENUM with a fresh dictionary. A duplicate name throws
        /// ArgumentException, and a shorter type array throws IndexOutOfRangeException; either
        /// surfaces as a TypeInitializationException.
        /// </summary>
        static RefLineEditor()
        {
            int lAssember;
            for (lAssember = 0; lAssember < C_FETCHINGIMPLEMENTATIONNAMES.Length; lAssember++)
                C_IMPLEMENTATIONNAMESLIST.Add(C_FETCHINGIMPLEMENTATIONNAMES[lAssember]);

            RefLinePresenter.C_TYPENAMETOENUM = new Dictionary<string, GraphRectangle.ItemType>();
            for (lAssember = 0; lAssember < C_VALIDIMPLEMENTATIONNAMES.Length; lAssember++)
                RefLinePresenter.C_TYPENAMETOENUM.Add(C_VALIDIMPLEMENTATIONNAMES[lAssember],C_VALIDITEMTYPES[lAssember]);

        }


        private System.ComponentModel.IContainer components = null;


        #region Implementation of IManagedStructuredElementVisitor
        /// <summary>
        /// DebuggingList is created before InitializeComponent subscribes the process event handler
        /// that appends to it.
        /// </summary>
        public RefLineEditor()
            : base()
        {
            DebuggingList = new ArrayList();
            InitializeComponent();

        }
        #region Buttonclicks
        /// <summary>
        /// Writes the presenter contents back only when the presenter reports a change, then lets
        /// the base class apply. DialogState is CHANGED during the base call and NOCHANGES
        /// afterwards. Any exception is shown in a message box and yields false; the baseline is
        /// then not resynced.
        /// </summary>
        public override bool ApplyElementChanges()
        {
            try
            {
                ValidateContents();
                if (m_RefPres.HasContentChanged)
                {
                    TransferToRefLineObject();
                    DialogState = DialogState_e.CHANGED;
                }
                base.ApplyElementChanges();
                DialogState = DialogState_e.NOCHANGES;
                // Resynced after a successful apply, so the next apply compares against what was
                // just saved.
                m_RefPres.SyncBaseLineToCurrentContents();
                return true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, "Exception caught when updating Reference Line: " + exp.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        public void ValidateContents()
        { }
        #endregion Buttonclicks

        #region Editelement
        /// <summary>
        /// Returns false, leaving the form unloaded, for any element whose ImplementationName is
        /// not CBaseRefLine.
        /// </summary>
        public override bool EditElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
        {
            m_SectionControl.UseInterval(false);

            if (!structureElement.ImplementationName.Equals("CBaseRefLine"))
                return false;

            GeometricElement = new CManagedStructuredElement(structureElement);
            NewElement = false;

            // Drops dependency messages left from a previous element before the new model loads.
            m_DependencyMessagesList.Items.Clear();

            // Get the korrect reference line.
            m_SourceRefLine = structure.GetRefLinePtr(1);

            TransferFromRefLineObject();


            return true;
        }
        #endregion Editelement

        #region Infocopies
        /// <summary>
        /// Builds one IOItem per fetched element and per surface, then loads them with the line's
        /// chainage range into the presenter.
        /// </summary>
        private void TransferFromRefLineObject()
        {
            int lId;
            double lFromChainage = 0, lToChainage = 0;

            m_SectionControl.ElementName = m_SourceRefLine.GetRoadTaskName();
            // get all Structure Managed Elements 
            // Filter for the implementation names
            List<IRefLineEditorObject> beingModelled = m_SourceRefLine.GetAllElements(C_IMPLEMENTATIONNAMESLIST, 3);
            List<IRefLineEditorObject> surfaces = m_SourceRefLine.GetAllSurfaces();

            IOItem[] items = new IOItem[beingModelled.Count];
            IOItem[] surfList = new IOItem[surfaces.Count];
            IRefLineEditorObject lCobj;


            // An element whose detailed name has no entry in C_TYPENAMETOENUM is skipped, and its
            // slot in items stays null because the array was sized to the full fetch count.
            for (lId = 0; lId < items.Length; lId++)
            {
                lCobj = beingModelled[lId];
                if (!RefLinePresenter.C_TYPENAMETOENUM.ContainsKey(lCobj.DetailedImplementationName))
                    continue; // skip that element.
                // find in the enumerable...
                items[lId] = new IOItem(
                    RefLinePresenter.C_TYPENAMETOENUM[lCobj.DetailedImplementationName],
                    lCobj.StartChainage,
                    lCobj.EndChainage,
                    lCobj.ID,
                    lCobj.CrucialParameters,
                    null,
                    lCobj.Description,
                    lCobj.Name);
            }
            // Every surface becomes a SURFACEEDGE item, with no name lookup.
            for (lId = 0; lId < surfList.Length; lId++)
            {
                lCobj = surfaces[lId];
                surfList[lId] = new IOItem(GraphRectangle.ItemType.SURFACEEDGE,
                    lCobj.StartChainage,
                    lCobj.EndChainage,
                    lCobj.ID, 
                    lCobj.CrucialParameters,
                    null,
                    lCobj.Description,
                    lCobj.Name);
            }

            lFromChainage = m_SourceRefLine.GetFromChainage();
            lToChainage = m_SourceRefLine.GetToChainage();

            m_RefPres.LoadModel(items, surfList, lFromChainage, lToChainage);
            // Called after LoadModel so the baseline matches the contents just loaded.
            m_RefPres.SyncBaseLineToCurrentContents();
        }
        /// <summary>
        /// Works in two passes. First, new items, keyed -1, -2, -3 and so on, are created on the
        /// reference line and re-keyed under the ID it returns. For example, key -1 becomes key 57
        /// when CreateNewElementBasedOnID returns 57. Second, every fetched object is matched by ID
        /// against the dictionary.
        /// </summary>
        private void TransferToRefLineObject()
        {
            Dictionary<long,IOItem> items = m_RefPres.Elements;

            IRefLineEditorObject lCurrentObj;

            Int32 i = -1;
            IOItem lCurrentItem;

            // Only an unbroken run of negative keys is created. With keys -1, -2 and -4, the loop
            // stops at -3 and -4 is left alone. Adding a returned ID that is already a key throws
            // ArgumentException.
            while (items.ContainsKey(i))
            {
                lCurrentItem = items[i];
                lCurrentItem.ID = m_SourceRefLine.CreateNewElementBasedOnID(lCurrentItem.Name,
                    lCurrentItem.FromChainage,
                    lCurrentItem.ToChainage, (int)lCurrentItem.ID);
                items.Remove(i);
                items.Add(lCurrentItem.ID, lCurrentItem);
                --i;
            }
            // get all Structure Managed Elements 
            List<IRefLineEditorObject> objs = m_SourceRefLine.GetAllElements(C_IMPLEMENTATIONNAMESLIST,3);

            for (i = 0; i < objs.Count; i++)
            {
                lCurrentObj = objs[i];
                if (items.ContainsKey(lCurrentObj.ID))
                {
                    lCurrentItem = items[lCurrentObj.ID];
                    objs[i].StartChainage = lCurrentItem.FromChainage;
                    objs[i].EndChainage = lCurrentItem.ToChainage;
                }
                else
                {
                    // An object whose ID has no item in the dictionary is removed from the
                    // reference line.
                    m_SourceRefLine.RemoveElementByID(lCurrentObj.ID);
                }
            }
        }
        private static Int32 CheckParameterCompatibility(IOItem pPar1, IOItem pPar2)
        {
            return 1;

        }
        #endregion Infocopy
        

        /// <summary>
        /// Links the presenter and its tools in both directions. This happens on Load, after
        /// InitializeComponent has created both controls.
        /// </summary>
        private void RefLineEditor_Load(object sender, EventArgs e)
        {
            m_grpboxSection.Visible = false;
            m_RefPresTools.ControlledPresenter = m_RefPres;
            m_RefPres.PresenterTools = m_RefPresTools;
            m_RefPres.DependencyWarningList = m_DependencyMessagesList;
        }

        private void m_RefPres_RaiseProcessEventEvent(object sender, ProcessEventArgs e)
        {
            StringBuilder buildDemDataNu = new StringBuilder();
            // Trims to nine entries before adding, so at most ten messages show. With ten held,
            // the oldest is dropped and the new one becomes the tenth.
            while (DebuggingList.Count >= 10)
            {
                DebuggingList.RemoveAt(0);
            }
            DebuggingList.Add(e.Message);

            for (int i = 0; i < DebuggingList.Count; i++)
                buildDemDataNu.Append((String)DebuggingList[i] + "\r\n");
            TxtProcessWindow.Text = buildDemDataNu.ToString();
        }

        private void m_RefPres_RaiseValidataionStatusEvent(object sender, ValidationStatusEventArgs e)
        {
            // Shares the OK and Apply buttons with the dependency-issues handler; whichever event
            // fires last decides their state.
            m_btnOK.Enabled = m_btnApply.Enabled = e.IsValid;
        }

        private void m_RefPres_RaiseChainagePosChanged(object sender, ChainagePosChangedEventArgs e)
        {
            // Values are shown with three decimals in the current culture. In the single-bar mode,
            // with Chainage 120.5 and ExtraChainage 100, the text is "[100.000 , 120.500]". The
            // single and cojoin modes show Chainage alone, and an unknown mode clears the label.
            switch (e.Mode)
            {
                case ChainagePosChangedEventArgs.ChainageMode.CHAINAGEMODESINGLE:
                    tslPosition.Text = e.Chainage.ToString("F3");
                    break;
                case ChainagePosChangedEventArgs.ChainageMode.CHAINAGEMODECOJOIN:
                    tslPosition.Text = e.Chainage.ToString("F3");
                    break;
                case ChainagePosChangedEventArgs.ChainageMode.CHAINAGEMODESPLITS:
                    tslPosition.Text = e.Chainage.ToString("F3") + "][" + e.ExtraChainage.ToString("F3");
                    break;
                case ChainagePosChangedEventArgs.ChainageMode.CHAINAGEMODEONEBAR:
                    tslPosition.Text = "["+e.ExtraChainage.ToString("F3")+" , " + e.Chainage.ToString("F3")+"]";
                    break;
                default:
                    tslPosition.Text = "";
                    break;
            }
        }

        private void m_RefPres_RaiseCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // A null item clears the message label instead of throwing.
            if (e.Item == null)
                tslMessage.Text = "";
            else
                tslMessage.Text = e.Item.Description;
        }

        /// <summary>
        /// Builds a CManagedStructuredElement from StructureElement's fields but bound to
        /// m_SourceRefLine. StructureElement must be non-null, or the property reads throw
        /// NullReferenceException.
        /// </summary>
        public void Visit()
        {
            CManagedStructuredElement lElement = new CManagedStructuredElement(
                m_SourceRefLine,
                StructureElement.Name,
                StructureElement.ImplementationName,
                StructureElement.FromChainage,
                StructureElement.ToChainage,
                StructureElement.RefLineNo,
                StructureElement.Interval,
                StructureElement.ElementFlags,
                StructureElement.Description,
                StructureElement.ElementDescription,
                StructureElement.ID);

            switch (StructureElement.ImplementationName)
            {
                case "CBaseInnerTunnelProfile":
                    break;
                case "CBaseFreeSpace":
                    break;
                case "CBaseDesignedBase":
                    break;
                case "CBaseBolt":
                    break;
                case "CBaseBoltGroup":
                    break;
                case "CBasePavement":
                    break;
                case "CBasePerimeter":
                    break;
                case "CNicheGroup":
                    break;
                case "CCrossConnectionGroup":
                    break;
                case "CBaseRefLine":
                    break;
                case "CBaseShotCrete":
                    break;
                case "CBaseSprayedRibs":
                    break;
                case "CBaseCastedConcreteLining":
                    break;
                case "CBaseInjection":
                    break;
                case "CRockSupportBoltGroup":
                    break;
                case "CBaseSteelStrap":
                    break;
                case "CBaseWireMesh":
                    break;
                case "CGeologyRegistration":
                    break;
                case "CGeologyZone":
                    break;
                case "CRockBoundary":
                    break;
                case "CDocumentRegistration":
                    break;
                case "CLeakagePoint":
                    break;
                case "CLeakageArea":
                    break;
                case "CLeakageInterval":
                    break;
                case "CBlastSymbol":
                    break;
                default:
                    break;
            }
        }
        #endregion Implementation of IManagedStructuredElementVisitor

        /// <summary>
        /// Subscribed ahead of the base OK and Apply click handlers, which InitializeComponent
        /// removes and re-adds. The change flag is therefore set before those handlers run, since a
        /// multicast event invokes its handlers in subscription order.
        /// </summary>
        protected void UpdateChangeStatusOnButtonClick(object sender, EventArgs e)
        {
            if (m_RefPres.HasContentChanged)
                SetChangesOccured();
        }

        private void m_RefPres_RaiseDependencyIssuesChanged(object sender, DependencyIssuesChangedEventArgs e)
        {
            // The buttons are enabled only when the warning collection is empty.
            if (e.DependencyWarnings.Count == 0)
            {
                m_btnOK.Enabled = m_btnApply.Enabled = true;
            }
            else
            {
                m_btnOK.Enabled = m_btnApply.Enabled = false;
            }
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefLineEditor));
            this.m_RefPres = new PriveLia.Controls.RefLinePresenter();
            this.m_RefPresTools = new PriveLia.Controls.RefLinePresenterTools();
            this.m_DependencyMessagesList = new System.Windows.Forms.ListBox();
            this.TxtProcessWindow = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            this.m_RefPresTools.Location = new System.Drawing.Point(0, 0);
            this.m_RefPresTools.Name = "m_RefPresTools";
            this.m_RefPresTools.TabIndex = 0;
            this.m_RefPresTools.TabStop = false;
            this.m_RefPres.Location = new System.Drawing.Point(10, this.m_RefPresTools.Height*2);
            this.m_RefPres.Size = new System.Drawing.Size(900, 400);
            this.m_RefPres.Name = "m_RefPres";
            this.m_RefPres.TabIndex = 1;
            this.m_RefPres.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.m_RefPres.RaiseDependencyIssuesChanged += new System.EventHandler<DependencyIssuesChangedEventArgs>(this.m_RefPres_RaiseDependencyIssuesChanged);
            this.m_DependencyMessagesList.Visible = false;
            this.m_DependencyMessagesList.ForeColor = System.Drawing.Color.Red;
            this.m_DependencyMessagesList.Height = 100;
            this.m_DependencyMessagesList.Width = this.m_RefPres.Width;
            this.m_DependencyMessagesList.Location = new System.Drawing.Point(this.m_RefPres.Location.X,this.m_RefPres.Bottom-100);
            this.m_DependencyMessagesList.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));


            TxtProcessWindow.Multiline = true;
            TxtProcessWindow.Location = new System.Drawing.Point(10, this.m_RefPres.Bottom+(int)(15*this.ClientSize.Height/535));
            TxtProcessWindow.Size = new System.Drawing.Size(1600,300);
            TxtProcessWindow.Name = "TxtProcessWindow";
            this.TxtProcessWindow.Visible = false;

            this.m_btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_btnOK.Location = new System.Drawing.Point(10, this.m_RefPres.Bottom + (int)(6 * this.ClientSize.Height / 535));
            this.m_btnOK.Size = new System.Drawing.Size(90, 36);
            this.m_btnApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_btnApply.Location = new System.Drawing.Point(109, this.m_RefPres.Bottom + (int)(6 * this.ClientSize.Height / 535));
            this.m_btnApply.Size = new System.Drawing.Size(90, 36);
            this.m_btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_btnClose.Location = new System.Drawing.Point(208, this.m_RefPres.Bottom + (int)(6 * this.ClientSize.Height / 535));
            this.m_btnClose.Size = new System.Drawing.Size(90, 36);
            this.m_btnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_btnHelp.Location = new System.Drawing.Point(307, this.m_RefPres.Bottom + (int)(6 * this.ClientSize.Height / 535));
            this.m_btnHelp.Size = new System.Drawing.Size(90, 36);

            this.sstStatii = new StatusStrip();
            this.tslMessage = new ToolStripStatusLabel();
            this.tslPosition = new ToolStripStatusLabel();
            this.sstStatii.Items.AddRange(new ToolStripItem[] {
		    this.tslMessage,
		    this.tslPosition});
            this.sstStatii.Location = new System.Drawing.Point(0, m_btnClose.Location.Y);
            this.sstStatii.Name = "sstStatii";
            this.sstStatii.RightToLeft = RightToLeft.No;
            this.sstStatii.Size = new System.Drawing.Size(500, (int)(24 * this.ClientSize.Height / 535));
            this.sstStatii.SizingGrip = false;
            this.sstStatii.TabIndex = 0;
            this.sstStatii.Text = "[No text]";
            // 
            // tslMessage
            // 
            this.tslMessage.BorderSides = ((ToolStripStatusLabelBorderSides)((((ToolStripStatusLabelBorderSides.Left | ToolStripStatusLabelBorderSides.Top) | ToolStripStatusLabelBorderSides.Right) | ToolStripStatusLabelBorderSides.Bottom)));
            this.tslMessage.BorderStyle = Border3DStyle.SunkenInner;
            this.tslMessage.Name = "tslMessage";
            this.tslMessage.Size = new System.Drawing.Size(1, 19);
            this.tslMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tslMessage.Spring = true;
            this.tslMessage.Text = "";
            // 
            // tslPosition
            // 
            this.tslPosition.AutoSize = false;
            this.tslPosition.BorderSides = ((ToolStripStatusLabelBorderSides)((((ToolStripStatusLabelBorderSides.Left | ToolStripStatusLabelBorderSides.Top) | ToolStripStatusLabelBorderSides.Right) | ToolStripStatusLabelBorderSides.Bottom)));
            this.tslPosition.BorderStyle = Border3DStyle.SunkenInner;
            this.tslPosition.Name = "tslPosition";
            this.tslPosition.Size = new System.Drawing.Size(23, 19);
            this.tslPosition.Text = "";
            this.tslPosition.Width = 120;
            this.tslPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RefLineEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(this.Width<1200?this.Width:1200, TxtProcessWindow.Visible?760:535);
            this.Controls.Add(m_RefPresTools);
            this.Controls.Add(m_RefPres);
            this.Controls.Add(this.TxtProcessWindow);
            this.Controls.Add(this.m_DependencyMessagesList);
            m_RefPresTools.Width = this.ClientRectangle.Width;
            m_RefPresTools.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));


            this.Controls.Add(this.sstStatii);
            this.Name = "RefLineEditor";
            this.Text = Properties.Resources.strNodeNameReferenceLine;
            this.Icon = Properties.Resources.Element_RefLine_16;
            this.Load += new System.EventHandler(this.RefLineEditor_Load);
            this.m_RefPres.RaiseProcessEventEvent += new System.EventHandler<ProcessEventArgs>(this.m_RefPres_RaiseProcessEventEvent);
            this.m_RefPres.RaiseValidataionStatusEvent += new System.EventHandler<ValidationStatusEventArgs>(this.m_RefPres_RaiseValidataionStatusEvent);
            this.m_RefPres.RaiseChainagePosChanged += new System.EventHandler<ChainagePosChangedEventArgs>(this.m_RefPres_RaiseChainagePosChanged);
            this.m_RefPres.RaiseCurrentItemChanged += new System.EventHandler<CurrentItemChangedEventArgs>(this.m_RefPres_RaiseCurrentItemChanged);
            this.m_btnOK.Click -= new System.EventHandler(this.m_btnOK_Click);
            this.m_btnOK.Click += new System.EventHandler(this.UpdateChangeStatusOnButtonClick);
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            this.m_btnApply.Click -= new System.EventHandler(this.m_btnApply_Click);
            this.m_btnApply.Click += new System.EventHandler(this.UpdateChangeStatusOnButtonClick);
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            
            this.ResumeLayout(false);
            this.PerformLayout();

            this.MinimumSize = new System.Drawing.Size(300, 600);

        }

        #endregion
    }
}
