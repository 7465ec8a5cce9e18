/*
 * Edits a cross connection group on a reference line through a hosted CrossConnectionControl,
 * which holds both the original group and a working copy. CreateNewElement or EditElement has the
 * base class build a copy of the reference line and then sets up the groups. Edits in the control
 * mark the dialog Modified, and ApplyElementChanges validates the copy before it either adds a
 * clone to the original reference line or updates the existing group there. The m_bInitializing
 * flag and the control's IsInitializing are always written together during setup.
 * InitCrossConnectionForm must run before the form becomes visible, because the VisibleChanged
 * handler fills the profile list from the collection it caches.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriveLia.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;

namespace PriveLia.Forms
{
    /// <summary>
    /// UI for editing a CCrossConnectionGroup on a reference line.
    /// </summary>
    public class CrossConnectionForm : CGeometricElementBaseForm, IDisposable
    {
        // ---
        // Declarations
        // ---

        public event EventHandler<RequestMoveToChainageEventArgs> RaiseRequestMoveToChainage;

        // The Cross Tunnel Control being used for editing the Cross Tunnel Group
        CrossConnectionControl m_CCC;
        /// <summary>
        /// Forwards to the control, so the form and the control share one reference. It is null for
        /// a new group until the first successful apply, and after that it holds the group stored
        /// on OriginalRefLine.
        /// </summary>
        structure.CrossConnectionGroup MyOriginalCrossConnectionGroup
        {
            get { return m_CCC.MyOriginalCrossConnectionGroup; }
            set { m_CCC.MyOriginalCrossConnectionGroup = value; }
        }

        /// <summary>
        /// The working group that the control edits. It lives on CopyRefLine, and
        /// ApplyElementChanges validates this object and copies values from it.
        /// </summary>
        structure.CrossConnectionGroup MyCopyCrossConnectionGroup
        {
            get { return m_CCC.MyCopyCrossConnectionGroup; }
            set { m_CCC.MyCopyCrossConnectionGroup = value; }
        }

        // Collection with all the Cross Tunnel Profiles on the Structure
        structure.CrossConnProfileCollection m_CrossConnProfileCollection;


        
         /// <summary>
         /// Two legend images that chkShaft switches between, so that only one of them is shown at
         /// a time.
         /// </summary>
         PictureBox m_PicCrossConnLegend;
         CheckBox chkShaft;
         PictureBox m_PicCrossConnLegendShaft;


        
        /// <summary>
        /// double.MaxValue marks that no grid row has been selected yet. ApplyElementChanges raises
        /// its move request only once this holds a real chainage.
        /// </summary>
        double m_LatestGridRowSelectionChainage = double.MaxValue;


        private IContainer components;

         

        #region Constructor / Destructor

        public CrossConnectionForm()
        {
           
            var culture = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
            if (culture != "")
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);      
                }
                catch (Exception)
                {
                    //cannot handle this error
                }
            }
            InitializeComponent();

            // The control is created here but is added to Controls, positioned and sized only in
            // the Load handler.
            m_CCC = new CrossConnectionControl(null);
            m_CCC.RequestChainageChange += new CrossConnectionControl.GridRowChange(m_CCC_RequestChainageChange);
            WikiHelpId = 150131;

            chkShaft.CheckedChanged += new EventHandler(chkShaft_CheckedChanged);
            // Keeps the checkbox above the other controls that InitializeComponent added to the
            // form.
            chkShaft.BringToFront();
        }

        /// <summary>
        /// Passes a grid-row chainage request on to subscribers and remembers the chainage, even
        /// with no subscriber, so it can be raised again after a successful apply.
        /// </summary>
        void m_CCC_RequestChainageChange(object Sender, RequestMoveToChainageEventArgs eArgs)
        {
            if (RaiseRequestMoveToChainage != null)
            RaiseRequestMoveToChainage(this, eArgs);
            m_LatestGridRowSelectionChainage = eArgs.Chainage;
        }

        void chkShaft_CheckedChanged(object sender, EventArgs e)
        {
            // Shows the shaft legend when the box is checked and the plain legend otherwise, so
            // exactly one of the two is visible.
            m_PicCrossConnLegendShaft.Visible = chkShaft.Checked;
            m_PicCrossConnLegend.Visible = !m_PicCrossConnLegendShaft.Visible;
        }

        private void CrossConnectionForm_Load(object sender, System.EventArgs e)
        {
            // Init CrossTunnelControl
            Controls.Add(m_CCC);
            // Places the control 10 px from the top-left corner.
            m_CCC.Top = m_CCC.Left = 10;
            m_CCC.Visible = true;
            // subscribe to content changed.
            m_CCC.ContentChanged += new EventHandler(m_CCC_ContentChanged);
            // subscribe to visible changed
            VisibleChanged += new EventHandler(CrossConnectionForm_VisibleChanged);

            // reduce height to fit form
            m_CCC.Height = Height - m_CCC.Top - (Height - m_btnOK.Top) - 10;
        }

        /// <summary>
        /// Runs on every visibility change but acts only when the form is shown. It reloads the
        /// profile list and refreshes the control each time, so changes made while the form was
        /// hidden appear on display.
        /// </summary>
        void CrossConnectionForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                FillCrossConnProfList();
                // update since we now have loaded the ref line
                m_CCC.UpdateContent();
            }
        }

       

        /// <summary>
        /// Any edit in the control marks the dialog Modified. Without this, ApplyElementChanges
        /// skips all validation and write-back.
        /// </summary>
        private void m_CCC_ContentChanged(object sender, EventArgs e)
        {
            DialogState = DialogState_e.Modified;
        }
        #endregion

        #region Public Interface

        /// <summary>Create New Element</summary>
        public override bool CreateNewElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
        {
            // Keeps the caller's initializing state so the failure paths can restore it. The
            // success path sets false instead.
            var bUseInitializing = m_bInitializing;
            // Only a base reference line can receive a new group. Any other element type is
            // rejected before any flag or state changes.
            if ((!structureElement.ImplementationName.Equals("CBaseRefLine")))
            {
                return false;
            }
            m_CCC.IsInitializing = m_bInitializing = true;

            // let base class build copy of reference line
            base.CreateNewElement(structureElement, structure, createInfo);

            // With no copied reference line nothing can be attached, so the saved flag is restored
            // and creation fails.
            if (CopyRefLine == null)
            {
                m_CCC.IsInitializing = m_bInitializing = bUseInitializing;
                return false;
            }

            // A new group has no original yet, only a copy on CopyRefLine. The empty name set here
            // cannot be stored, because apply requires a non-blank name in the control.
            MyOriginalCrossConnectionGroup = null;
            MyCopyCrossConnectionGroup = new structure.CrossConnectionGroup(CopyRefLine);
            MyCopyCrossConnectionGroup.SetName("");

            // The new element spans the whole reference line from its from chainage to its to
            // chainage. It copies the line number, interval, flags and description from the
            // element passed in.
            GeometricElement = new CManagedStructuredElement(CopyRefLine, MyCopyCrossConnectionGroup.GetName(), "CCrossConnectionGroup", CopyRefLine.GetFromChainage(), CopyRefLine.GetToChainage(), structureElement.RefLineNo, structureElement.Interval, structureElement.ElementFlags, createInfo, structureElement.ElementDescription, 0);

            NewElement = true;
            OriginalGeometricElement = new CManagedStructuredElement(GeometricElement);
            // Removes existing cross connection groups from the copy, so the copy holds only the
            // new group that is added next.
            CopyRefLine.RemoveAllElementsOfType("CCrossConnectionGroup", false);
            AddCrossConnectionsToRefLine(CopyRefLine, MyCopyCrossConnectionGroup);

            if (!Init())
            {
                m_CCC.IsInitializing = m_bInitializing = bUseInitializing;
                return false;
            }

            Invalidate();
            m_CCC.Refresh();

            // On success the flags are cleared rather than restored to the saved value.
            m_CCC.IsInitializing = m_bInitializing = false;
            return true;
        }

        /// <summary>Edit Existing Element</summary>
        public override bool EditElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
        {
            // Both flags are raised, and the section group box is hidden, before the element type
            // is checked. A wrong type returns false with the flags still set.
            m_CCC.IsInitializing = m_bInitializing = true;
            Init();

            // Check that the correct type of element was passed to the constructor.
            if ((!structureElement.ImplementationName.Equals("CCrossConnectionGroup"))) return false;

            base.EditElement(structureElement, structure, createInfo);
            if (CopyRefLine == null)
            {
                m_CCC.IsInitializing = m_bInitializing = false;
                return false;
            }

            // With NewElement false, init looks up the existing group by name on both reference
            // lines, and ApplyElementChanges takes the update path.
            NewElement = false;

            var bFunctionReturn = init();

            m_CCC.IsInitializing = m_bInitializing = false;
            return bFunctionReturn;
        }

        /// <summary>Method for initializing form data</summary>
        public void InitCrossConnectionForm(structure.Structure iStructure)
        {
            // The structure is handed to the control, and its profile collection is cached for
            // FillCrossConnProfList.
            m_CCC.MyStructure = iStructure;
            m_CrossConnProfileCollection = m_CCC.MyStructure.GetCrossConnProfileCollection();

            FillCrossConnProfList();

            m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // The four buttons form one row with a 96 px step (x = 10, 106, 202 and 300 for Help).
            // Each button's bottom edge is placed on the legend picture's bottom, using the
            // button's height at that moment.
            m_btnOK.Location = new Point(10, m_PicCrossConnLegend.Bottom - m_btnOK.Height);
            m_btnOK.Size = new Size(90, 26);
            m_btnOK.TabIndex = 2;

            m_btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_btnApply.Location = new Point(106, m_PicCrossConnLegend.Bottom - m_btnApply.Height);
            m_btnApply.Size = new Size(90, 26);
            m_btnApply.TabIndex = 3;

            m_btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_btnClose.Location = new Point(202, m_PicCrossConnLegend.Bottom - m_btnClose.Height);
            m_btnClose.Size = new Size(90, 26);
            m_btnClose.TabIndex = 4;

            m_btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnHelp.Location = new Point(300, m_PicCrossConnLegend.Bottom - m_btnHelp.Height);
            m_btnHelp.Size = new Size(90, 26);
            m_btnHelp.TabIndex = 5;

            ValidateSectionControl = false;
            MySectionCtrl.ElementName = "";
        }

        /// <summary>Fills the cross connection control with the list of cross connection profiles</summary>
        private void FillCrossConnProfList()
        {
            // Each list entry is the profile number, a space and the profile name, for example
            // profile 3 named "Portal" gives "3 Portal". The entries follow the collection's index
            // order.
            var listSections = new ArrayList();

            for (int current = 0, length = m_CrossConnProfileCollection.GetCrossConnProfileCount(); current < length; current++)
            {
                var tmpCrossConnProfile = m_CrossConnProfileCollection.GetCrossConnProfileAt(current);
                var profileDesc = tmpCrossConnProfile.GetNo().ToString() + " " + tmpCrossConnProfile.GetName();
                listSections.Add(profileDesc);
            }

            m_CCC.ListSections(listSections);
        }

        /// <summary>Method for adding cross tunnel to the reference line</summary>
        private void AddCrossConnectionsToRefLine(structure.RefLine pRefLine, structure.CrossConnectionGroup pCCG)
        {
            pRefLine.AddCrossConnectionGroup(pCCG);
        }
        #endregion //Public interface

        /// <summary>Hides the section group box</summary>
        /// <returns>Always true</returns>
        private bool Init()
        {
            m_grpboxSection.Visible = false;

            return true;
        }

        /// <summary>Apply the changes to the element</summary>
        public override bool ApplyElementChanges()
        {
            int current, length;
            int iO;
            System.Text.StringBuilder strMessage = new System.Text.StringBuilder();

            try
            {
                // When nothing was modified, all validation and write-back is skipped and the
                // method just sets Ready and returns true.
                if (DialogState == DialogState_e.Modified)
                {
                    // A name that is empty or only whitespace is rejected.
                    if (m_CCC.CrossConnectionGroupName.Trim().Length == 0)
                    {
                        MessageBox.Show(Properties.Resources.strPleaseFillInTheNameField, Properties.Resources.strNameNotFilledIn, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return (false);
                    }

                    // The whole group must lie inside the reference line's chainage span. For
                    // example, with a line from 100 to 900, a group from 80 to 500 is rejected.
                    if (m_CCC.MyCopyCrossConnectionGroup.FromChainage < this.CopyRefLine.GetFromChainage() || m_CCC.MyCopyCrossConnectionGroup.ToChainage > this.CopyRefLine.GetToChainage())
                    {
                        MessageBox.Show(Properties.Resources.strOneOrMoreOfTheCrossTunnelsAreOutsideTheReferenceLineChainage + this.CopyRefLine.GetFromChainage() + ", " + this.CopyRefLine.GetToChainage() + Properties.Resources.strNoteThatTheSpecifiedChainageNumberRefersToTheLocalCrossTunnelOrigin,
                        Properties.Resources.strRangeError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return (false);
                    }

                    length = m_CCC.MyCopyCrossConnectionGroup.GetNCrossConnections();
                    // Each cross connection needs an inner tunnel profile at its chainage, and the
                    // first one missing aborts the apply.
                    for (current = 0; current < length; current++)
                    {
                        structure.BaseCrossConnection pCrossTunnel = m_CCC.MyCopyCrossConnectionGroup.GetCrossConnectionAt(current);
                        if (this.CopyRefLine.GetInnerTunnelProfilePtr(pCrossTunnel.Chainage) == null)
                        {
                            MessageBox.Show(Properties.Resources.strNoInnerProfileInChainage + pCrossTunnel.Chainage, Properties.Resources.strMissingInnerProfile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return (false);
                        }

                        // validate the values in the table
                        ArrayList lstValues = new ArrayList();  // List of values for cross connections
                        ArrayList lstKeys = new ArrayList();  // Array List keys corresponding to the per-connection values
                        // GetData fills the value and key lists, and single items are then read by
                        // key through the control's ExtractItem.
                        pCrossTunnel.GetData(lstValues, lstKeys);
                        string strOpenings = (string)m_CCC.ExtractItem(lstValues, lstKeys, "O");
                        string strClosedXConnection = (string)m_CCC.ExtractItem(lstValues, lstKeys, "Closed");
                        // A line break follows each chainage, so several offending chainages are
                        // listed one per line.
                        string strChainageValue = ((string)m_CCC.ExtractItem(lstValues, lstKeys, "Chainage")) + "\r\n";
                        // A closed connection ("1" or "true") must have an O value that parses as
                        // an int. For example, Closed "true" with O "" appends that chainage. The
                        // loop carries on, so all offending connections are reported together.
                        if ((strClosedXConnection == "1" || strClosedXConnection == "true") &&
                            !int.TryParse(strOpenings, out iO)) strMessage.Append(strChainageValue);

                    }

                    // Any collected chainage fails the apply with a header line prepended, before
                    // the element, name or reference line is changed.
                    if (strMessage.ToString() != "")
                    {
                        strMessage.Insert(0, Properties.Resources.strErrONotFilledInForClosedCrossConnection + "\r\n");
                        MessageBox.Show(null, strMessage.ToString(), Properties.Resources.strFailedToUpdateCrossTunnelGroup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // The element's extent and name follow the copy group and the control's name
                    // field. The name is written before init runs, and init finds the groups by
                    // that name.
                    GeometricElement.SetFromChainage(m_CCC.MyCopyCrossConnectionGroup.FromChainage);
                    GeometricElement.SetToChainage(m_CCC.MyCopyCrossConnectionGroup.ToChainage);
                    GeometricElement.Name = m_CCC.CrossConnectionGroupName;
                    m_CCC.MyCopyCrossConnectionGroup.SetName(m_CCC.CrossConnectionGroupName);
                    MySectionCtrl.ElementName = m_CCC.CrossConnectionGroupName;

                    if (NewElement)
                    {
                        // A clone of the copy is stored on the original reference line, so
                        // afterwards the original and the copy are separate objects. NewElement
                        // then becomes false, so a later apply updates the stored group instead of
                        // adding a second one.
                        MyOriginalCrossConnectionGroup = MyCopyCrossConnectionGroup.CloneElement();

                        if (!this.OriginalRefLine.AddCrossConnectionGroup(MyOriginalCrossConnectionGroup))
                        {
                            string str = Properties.Resources.strCouldNotAddCrossTunnelGroup;
                            MessageBox.Show(this, str, Properties.Resources.strStrangeError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return (false);
                        }
                        NewElement = false;
                    }
                    else
                    {
                        if (!UpdateElement())
                            return false;
                    }
                    // Re-reads both groups from the reference lines by the element name. After the
                    // first apply of a new group, the form therefore works on the stored group and
                    // a freshly fetched copy.
                    init();

                    // Apply also base stuff (Done here because OriginalRefline was modified in UpdateElement)
                    base.ApplyElementChanges();

                    // moving to new selected chainage or original selected chainage
                    RequestMoveToChainageEventArgs eevent = new RequestMoveToChainageEventArgs(m_LatestGridRowSelectionChainage);

                    // Raised only once a grid row has been selected, which moves the view back to
                    // the last chosen chainage.
                    if (RaiseRequestMoveToChainage != null && m_LatestGridRowSelectionChainage != double.MaxValue)
                        RaiseRequestMoveToChainage(this, eevent);
                }

                // Reached after a successful write-back, or directly when nothing was modified.
                DialogState = DialogState_e.Ready;
                return true;

            }
            catch (Exception ex)
            {
                // Any other exception is shown with its message and stack trace, and the apply
                // fails.
                MessageBox.Show(this, "Exception caught when updating Cross Tunnel Group." + ex.Message + Environment.NewLine + ex.StackTrace, "Cross Tunnel Dialog Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on every exit, including validation failures and exceptions, so the owner
                // always repaints.
                if (Owner != null) Owner.Refresh();
            }
        }

        /// <summary>
        /// Updates an already existing crosstunnel
        /// </summary>
        /// <returns>True if successfull else false</returns>
        protected bool UpdateElement()
        {
            var strErrorMsg = "";

            // The original reference line updates its group from the copy. On failure it returns
            // the error text through strErrorMsg, which is shown as a warning.
            if (!OriginalRefLine.UpdateCrossConnectionGroup(MyOriginalCrossConnectionGroup, MyCopyCrossConnectionGroup, ref strErrorMsg))
            {
                MessageBox.Show(this, strErrorMsg, Properties.Resources.strFailedToUpdateCrossTunnelGroup, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Runs only after a successful update, carrying the deletion placeholders from
            // CopyRefLine over to OriginalRefLine.
            OriginalRefLine.TransferDeletionPlaceHolders(CopyRefLine);

            return true;
        }
        #region CCrossTunnelForm methods

        /// <summary>
        /// Creates the copy of the reference line and fetch relevant data.<br/>
        /// This function also checks that there exists an inner tunnelprofile that match CrossTunnelGroup from chainage.
        /// </summary>
        /// <returns>false if CopyRefLine or OriginalRefLine are null or if no CrossTunnelGroup was found or if
        /// no valid innerprofile was found. Else true.</returns>
        private bool init()
        {
            //Store initializing state to restore on method end
            var bUseInitializing = m_bInitializing;
            var nErrorCode = 0; //Used as a return variable on profile creation

            try
            {
                m_CCC.IsInitializing = m_bInitializing = true;
                // Both reference lines are required. The error is shown and the saved flag is
                // restored.
                if (CopyRefLine == null || OriginalRefLine == null)
                {
                    var strMessage = Properties.Resources.strRefLineCanNotBeNull;
                    MessageBox.Show(this, strMessage, Properties.Resources.strCrossTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_CCC.IsInitializing = m_bInitializing = bUseInitializing;
                    return false;
                }

                // Builds an inner tunnel profile at the element's from chainage. A non-zero error
                // code is reported but does not stop initialization, whereas a thrown wrapper
                // exception does.
                try
                {
                    // Force valid inner tunnel profile the interval to which the reference line interval start.
                    CopyRefLine.BuildInnerTunnelProfile(GeometricElement.FromChainage, ref nErrorCode);
                    // Report any errors.
                    if (nErrorCode != 0) TunnelProfileGeometry.ReportProfileCreationProblem(nErrorCode);
                }
                catch (structure.IStructureExceptionWrapper except)
                {
                    // The message joins the exception's What, Consequences and Solution on
                    // separate lines.
                    var strMessage = except.What() + Environment.NewLine + except.Consequences() + Environment.NewLine + except.Solution();
                    MessageBox.Show(this, strMessage, "Cross Tunnel Dialog Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    //always dispose CStructureExceptionWrapper
                    except.Dispose();
                    m_CCC.IsInitializing = m_bInitializing = bUseInitializing;
                    return false;  //Failed to create
                }

                // For an existing element, both groups are located by name on their reference
                // lines, and failing to find either one aborts initialization.
                if (!NewElement)
                {
                    MyCopyCrossConnectionGroup = GetCrossConnectionGroupFromRefLine(CopyRefLine, GeometricElement);
                    MyOriginalCrossConnectionGroup = GetCrossConnectionGroupFromRefLine(OriginalRefLine, GeometricElement);
                    if (MyCopyCrossConnectionGroup == null || MyOriginalCrossConnectionGroup == null)
                    {
                        var strMessage = Properties.Resources.strCrossTunnelGroupNotFound;
                        MessageBox.Show(this, strMessage, Properties.Resources.strCrossTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_CCC.IsInitializing = m_bInitializing = bUseInitializing;
                        return false;
                    }

                    // Refresh cross tunnel control.
                    m_CCC.Refresh();
                }

                // Verify creation of inner tunnel profiles.
                var pInnerTunnelProfile = CopyRefLine.GetInnerTunnelProfilePtr(GeometricElement.FromChainage);
                // A missing inner profile at the from chainage is fatal only when the original
                // group has at least one cross connection.
                if (pInnerTunnelProfile == null && MyOriginalCrossConnectionGroup.GetNCrossConnections() > 0)
                {
                    var strMessage = Properties.Resources.strCouldNotFindAnInnerProfile + GeometricElement.FromChainage + ". "
                      + Environment.NewLine + Properties.Resources.strCouldNotOpenTheCrossTunnelDialog;
                    MessageBox.Show(this, strMessage, Properties.Resources.strCrossTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_CCC.IsInitializing = m_bInitializing = bUseInitializing;
                    return false;
                }

                SetStructureElementData();

                // Success clears the flags instead of restoring the value saved on entry.
                m_CCC.IsInitializing = m_bInitializing = false;

                // Repaint the section control so it shows the selected chainage.
                MySectionCtrl.Invalidate();

                return (true);  //Was created successfull

            }
            catch (structure.IStructureExceptionWrapper e)
            {
                // Wrapper exceptions thrown outside the inner profile-building block are shown in
                // an ExceptionForm, and the flags are cleared.
                var frmException = new ExceptionForm();
                frmException.SetException(e);
                frmException.ShowDialog();
                m_CCC.IsInitializing = m_bInitializing = false;
                return false;
            }
        }

        /// <summary>
        /// Get CrossTunnelGroup from given RefLine and CManagedStructuredElement
        /// </summary>
        /// <param name="refLine">The reference line</param>
        /// <param name="elem">The element</param>
        /// <returns>If successful then the CrossConnectionGroup matching the from chainage of elem, else null.</returns>
        private structure.CrossConnectionGroup GetCrossConnectionGroupFromRefLine(structure.RefLine refLine, CManagedStructuredElement elem)
        {
            // Prepare an empty list of cross connections
            ArrayList rgCCGroups = new ArrayList();

            // Ask the reference line for all cross connection groups at the same location the CCGroup dialog was opened for.
            refLine.GetCrossConnectionGroups(GeometricElement.FromChainage, rgCCGroups);

            // Loop trough all returned element until one with the correct name is found.
            foreach (structure.CrossConnectionGroup pCurCCG in rgCCGroups)
            {
                // Matching uses GeometricElement's from chainage and name with exact,
                // case-sensitive equality. The first match in the list returned by the reference
                // line wins when names repeat.
                string strName = pCurCCG.GetName();
                string strElemName = GeometricElement.Name;
                if (strName == strElemName)
                {
                    return pCurCCG;
                }
            }

            // Returned when no group at that chainage carries the name, and callers treat this as
            // "group not found".
            return null;
        }
        #endregion //CCrossTunnelForm methods

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, and the base class always runs
            // afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (PriveLia.Forms.CrossConnectionForm));
            this.m_PicCrossConnLegend = new System.Windows.Forms.PictureBox();
            this.chkShaft = new System.Windows.Forms.CheckBox();
            this.m_PicCrossConnLegendShaft = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_PicCrossConnLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_PicCrossConnLegendShaft)).BeginInit();
            this.SuspendLayout();
            // 
            // m_PicCrossConnLegend
            // 
            resources.ApplyResources(this.m_PicCrossConnLegend, "m_PicCrossConnLegend");
            this.m_PicCrossConnLegend.Name = "m_PicCrossConnLegend";
            this.m_PicCrossConnLegend.TabStop = false;
            // 
            // chkShaft
            // 
            resources.ApplyResources(this.chkShaft, "chkShaft");
            this.chkShaft.BackColor = System.Drawing.Color.White;
            this.chkShaft.Name = "chkShaft";
            this.chkShaft.UseVisualStyleBackColor = false;
            // 
            // m_PicCrossConnLegendShaft
            // 
            resources.ApplyResources(this.m_PicCrossConnLegendShaft, "m_PicCrossConnLegendShaft");
            this.m_PicCrossConnLegendShaft.Name = "m_PicCrossConnLegendShaft";
            this.m_PicCrossConnLegendShaft.TabStop = false;
            // 
            // CrossConnectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(883, 429);
            this.Controls.Add(this.m_PicCrossConnLegendShaft);
            this.Controls.Add(this.chkShaft);
            this.Controls.Add(this.m_PicCrossConnLegend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CrossConnectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CrossConnectionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_PicCrossConnLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_PicCrossConnLegendShaft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
