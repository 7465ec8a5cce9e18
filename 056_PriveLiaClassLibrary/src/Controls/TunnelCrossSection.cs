/*
 * Implements a Windows Forms user control that shows a tunnel reference line in a picture box,
 * with a vertical scroll bar over chainage and a toolbar of buttons, check boxes and radio buttons
 * that the host reaches through properties. Assigning RefLine computes the chainage span, widened
 * by C_Margin at both ends, and loads it into the scroll bar and M_ScBI when the scroll bar is
 * visible. The visible window is then moved through PlanDrawingFromChainage and
 * PlanDrawingChainageInterval, which mirror chainages about M_FromChainage + M_ToChainage while
 * the turn check box is ticked. StoreUserSettings writes the window start and span to the
 * UserProjectPersistence. UpdateGUI shows or hides child controls whose Tag holds a matching
 * key:value pair. The Raise methods hand their payload to subscribers as the event sender, with
 * null event arguments.
 */
namespace PriveLiaClassLibrary.Controls {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using PriveLiaClassLibrary.Forms;
    using structure;
    using Syncfusion.Windows.Forms.Grid;
    using Syncfusion.Windows.Forms.Grid.Grouping;
    using PriveLiaClassLibrary.Source;

    /// <summary>
    /// Tunnel longitudinal UI control.
    /// </summary>
    public partial class TunnelCrossSection : UserControl
    {

        /// <summary>
        /// Groups the chainage window used for vertical scrolling with the picture box and scroll
        /// bar it belongs to; the RefLine setter fills the three chainage fields, giving the global
        /// and local range the same span.
        /// </summary>
        struct ScrollBarInfo
        {
            public static Int32 Turned = 1;
            public Double GlobalChainageStart;
            public Double GlobalChainageRange;
            public Double LocalChainageRange;
            public PictureBox m_PictureBox;
            public VScrollBar m_ScrollBar;
            public int flags;
        }

        #region Data

        /// <summary>
        /// Because ScrollBarInfo is a struct, its fields are changed in place through this field;
        /// copying it into a local variable and editing that would change only the copy.
        /// </summary>
        private ScrollBarInfo M_ScBI;

        /// <summary>
        /// Hands the rock support dialog the owner's structure (its non-reference-line data).
        /// </summary>
        public delegate Structure GetExternalStruct();

        /// <summary>
        /// UpdateGUI tests only GUA_SHOW and GUA_HIDE, and every alias equals one of them, so Show,
        /// ENABLE and eSelectGroup show controls while Hide and eDeselectGroup hide them.
        /// </summary>
        public enum GuiUpdateAction
        {
            GUA_SHOW = 0,
            GUA_HIDE = 1,
            // Files of other versions name some values by other names: those stand for the same value.
            Show = GUA_SHOW,
            Hide = GUA_HIDE,
            ENABLE = GUA_SHOW,
            eSelectGroup = GUA_SHOW,
            eDeselectGroup = GUA_HIDE
        };

        #region Menu codes
        /// <summary>
        /// The menu codes are distinct powers of two, so several can be combined in one int as bit
        /// flags; for example, MENU_EDT | MENU_DEL gives 5 and MENU_ENT | MENU_ESC gives 24.
        /// </summary>
        private const int MENU_EDT = 1;
        private const int MENU_INS = 2;
        private const int MENU_DEL = 4;
        private const int MENU_ENT = 8;
        private const int MENU_ESC = 16;
        private const int MENU_MOV = 32;
        private const int MENU_SBF = 64;
        #endregion

        #region Cursor codes
        /// <summary>
        /// Unlike the menu codes, the cursor codes are consecutive values from 1 to 5 and name one
        /// cursor each, so they are compared, not combined.
        /// </summary>
        private const int CRSR_SEL = 1;
        private const int CRSR_CRH = 2;
        private const int CRSR_HND = 3;
        private const int CRSR_STP = 4;
        private const int CRSR_MOV = 5;
        #endregion
        private int m_ID;
        /// <summary>
        /// Allocated with ten entries in the public constructor.
        /// </summary>
        private bool[] m_VisibilityState;
        /// <summary>
        /// Filled by GetButtonPositions in right-to-left layout order; it stays null until that
        /// method runs, and SetButtonPositions depends on it.
        /// </summary>
        private ArrayList m_ButtonsAndCheckBoxes;
        /// <summary>
        /// Read and replaced through GetExternStruct.
        /// </summary>
        private GetExternalStruct m_GES;

        // CrossSection
        private System.Windows.Forms.CheckBox m_btnDistance;
        private System.Windows.Forms.Button m_btnAreaCalculation;
        private System.Windows.Forms.Button m_btnDrawingSetup;
        private Button m_btnShowGrid;
        private Button m_btnReCalcAngleX;
        private Cursor m_PanCursor;
        private System.Windows.Forms.CheckBox m_chkPan;
        private System.Windows.Forms.CheckBox m_chkTurnTunnel;
        private Button m_btnZoomExtentButton;
        private System.Windows.Forms.CheckBox m_chkZoomWithBoxButton;
        public System.Windows.Forms.PictureBox m_picTunnelCrossSection;
        private AreaCalculationForm m_AreaCalculationForm;
        private DrawingSetup m_DrawingSetup;
        private BaseDesignedBase m_DesignedBase;

        private IContainer components;
        private readonly Form m_ParentForm;
        private bool m_RockSupportEdited;
        private bool m_IsUsageProfileLibrary;

        // User parameters - retrievied from the database and stored during exit
        private System.String m_Repository;
        /// <summary>
        /// Like m_Repository, this string is exposed unchanged through a property named the same
        /// without the prefix.
        /// </summary>
        private System.String m_Backgrounditory;
        private System.String m_Blastitory;

        public TunnelCrossSection.GetExternalStruct GetExternStruct
        {
            get { return m_GES; }
            set { m_GES = value; }
        }

        /// <summary>
        /// Write-only; every assignment redraws the control at once through UpdateImage, so the new
        /// strategy is used right away.
        /// </summary>
        public ITunnelDrawStrategy MyDrawingStrategy
        {
            set
            {
                m_DrawingStrategy = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// Changed only through CalcZoom, which also passes the flag to the drawing attributes.
        /// </summary>
        bool m_bCalcZoom;
        bool M_LineDrawing;
        bool M_ClosedPolygon;
        CFullPoint M_FromPoint;
        CFullPoint M_OldToPoint;
        CFullPoint M_NewToPoint;

        /// <summary>
        /// When reverting from modified back to unmodified version, these 
        /// members will contain last set of coordinates
        /// </summary>
        double M_UndoX;
        double M_UndoY;

        //CrossSection

        private TextBox M_ShowState;

        private Form MyParentForm
        {
            get { return m_ParentForm; }
        }

        private RefLine m_currentRefLine; // Display this reference line
        private bool m_bBaseDesignStarted; // Get/Set the flag to define if Base Design is alive
        private double m_dCurrentChainageNo; // Chainage at current selection (??)
        private double M_PlanDrawingFromChainage; // Left chainage of plan drawing
        private double M_PlanDrawingChainageInterval; // Visible chainage range

        /// <summary>
        /// Earlier scrollbar display setting.
        /// </summary>
        private double M_PrevTopY; // Earlier scrollbar display setting

        // Selection marker
        private Point M_SelectionMarkerPoint, M_PrevSelectionMarkerPoint;
        bool M_SelectionMarkerOn, M_SelectionMarkerState;

        bool M_NoDraw, M_Scrolling; // Membervariabler
        double m_DistanceMeasureFromX;
        double m_DistanceMeasureFromY;
        private ContextMenuStrip MnuAlterEntity;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private RadioButton m_btnSelect;
        private RadioButton m_btnDrawGougeFault;
        private RadioButton m_btnDrawText;
        private RadioButton m_btnDrawFoliation;
        private RadioButton m_btnDrawCrackSet;
        private RadioButton m_btnDrawCrack;
        private RadioButton m_btnDrawWeaknessZoneLT1;
        private RadioButton m_btnDrawWeaknessZoneGT1;
        private RadioButton m_btnDrawRockTypeArea;
        private RadioButton m_btnDrawRockTypeInterval;
        private RadioButton m_btnDrawRockBurstInterval;
        private RadioButton m_btnDrawQInterval;
        private RadioButton m_btnImportDrawingMetaData;

        #region State vars
        /// <summary>
        /// BaseDesignStarted compares this state with 12 to decide whether ProcessInput must be
        /// called.
        /// </summary>
        private int M_State;
        private int M_CurrentPoint;
        private int M_EndStatus;
        private int M_PanReturnState;
        private bool M_StopTransition;
        #endregion
        private ToolStripMenuItem enterToolStripMenuItem;
        private ToolStripMenuItem escapeToolStripMenuItem;
        private ToolStripMenuItem insertToolStripMenuItem;

        // Local cache
        bool M_FirstPoint;

        /// <summary>
        /// Precalculated factor for mm to pixel
        /// </summary>
        double M_ConversionFactor;

        /// <summary>
        /// Added to the mirrored start chainage in StoreUserSettings when the tunnel is turned.
        /// </summary>
        double M_ClientHgtInWorldUnits;

        /// <summary>
        /// The reference line's perimeter range, widened by C_Margin on both sides and set by
        /// RefLine; the sum M_FromChainage + M_ToChainage is the axis that PlanDrawingFromChainage
        /// mirrors about.
        /// </summary>
        double M_FromChainage, M_ToChainage, M_ChainageRange;

        /// <summary>
        /// Set by the XPan setter: the world X at the picture box's left pixel, and the world width
        /// up to its Right edge.
        /// </summary>
        double M_XPosForScrolling, M_XWidthForScrolling;

        string M_DebugLatestSet;

        private Point m_CurrentCursorPosition;
        private Point m_CurrentCursorScreenPosition;

        private GeologyEntity M_GeologyItemTypeSelected = GeologyEntity.GEO_GEOLOGY;
        GeologyEntity m_eGeologyItemRequested = GeologyEntity.GEO_NOGEO;
        DocumentEntity m_eDocumentItemRequested = DocumentEntity.DOC_NODOC;
        RockSupportIndex m_eLeakageItemRequested = RockSupportIndex.LK_NOTAKE;
        BackgroundImageEntity m_eBackgroundImageRequested = BackgroundImageEntity.BGI_NOT;

        private UserProjectPersistence m_UPPersistence;

        #region Localized Strings
        string M_LOC_MenuEdit;
        string M_LOC_MenuInsert;
        string M_LOC_MenuDelete;
        string M_LOC_MenuEnter;
        string M_LOC_MenuEscape;
        string M_LOC_MenuMove;
        string M_LOC_MenuBack;
        string M_LOC_MenuFront;
        string M_LOC_MenuGeoNoSelect;
        string M_LOC_MenuGeoPluralSelect;
        string M_LOC_MenuNoSelDelete;
        string M_LOC_MenuAllNoSelect;
        string M_LOC_MenuAllPluralSelect;

        string M_LOC_MsgCrossLines;
        string M_LOC_HeadCrossLines;
        string M_LOC_MsgDeleteEntity;
        string M_LOC_MsgDeleteSingularEntity;
        string M_LOC_MsgDeletePluralEntity;
        string M_LOC_HeadDeleteEntity;
        string M_LOC_MsgAddPointStop;
        string M_LOC_MsgDelPointStop;
        string M_LOC_HeadImpossible;

        string M_LOC_DCMRangeError;
        string M_LOC_HeadDCMRangeError;
        string M_LOC_DCMAngleError;
        string M_LOC_HeadDCMAngleError;
        #endregion
        private ToolStripMenuItem moveToolStripMenuItem;
        private VScrollBar m_vScrollBar1;
        private ToolStripMenuItem frontToolStripMenuItem;
        private ToolStripMenuItem backToolStripMenuItem;
        private ImageList ImlTunnelImages;
        private RadioButton m_btnRegRockSupport;

        private RadioButton m_btnMakePhoto;

        private RadioButton m_btnMakeGeneralDoc;

        private RadioButton m_btnMakeInjectionDoc;

        private RadioButton m_btnMakeSampleDoc;

        private RadioButton m_btnMakeMWDDoc;

        private RadioButton m_btnMakeLeakagePoint;

        private RadioButton m_btnMakeLeakageArea;

        private RadioButton m_btnMakeLeakageInterval;

        private RadioButton m_btnMakeWaterFrostInterval;

        private RadioButton m_btnInterpHardness;

        private RadioButton m_btnInterpCracked;

        private RadioButton m_btnInterpWaterOccurrence;

        private RadioButton m_btnPhotoOfSurface;

        private RadioButton m_btnHandSketch;

        private RadioButton m_btnLatestButtonClicked;

        private string M_LOC_MsgDelSinglePointStop;

        /// <summary>
        /// The chained constructor runs before this body, and the three point caches are built
        /// after it. m_ID takes the value of C_ID before C_ID is increased, so the next control
        /// built this way receives the next number.
        /// </summary>
        public TunnelCrossSection(Form parentForm)
            : this(parentForm, null)
        {
            // Create local cache
            M_FromPoint = new CFullPoint();
            M_OldToPoint = new CFullPoint();
            M_NewToPoint = new CFullPoint();
            m_ID = C_ID;
            C_ID++;
            m_VisibilityState = new bool[10];
            DrawingSetup.LoadTextSizeAdjustment();
        }

        /// <summary>
        /// The setter passes the flag on to the drawing attributes as 1 for true or 0 for false.
        /// </summary>
        internal bool CalcZoom
        {
            get { return m_bCalcZoom; }
            set
            {
                m_bCalcZoom = value;
                m_drawingAttributes.SetCalculationStatus((value) ? 1 : 0);
            }
        }

        #endregion Data
        internal Rectangle ZoomRect
        {
            get { return m_rRect; }
        }

        internal BaseDrawAtt MyDrawingAttributes
        {
            get { return this.m_drawingAttributes; }
        }


        internal bool FirstZoomTurner
        {
            get { return m_bFirstZoomCorner; }
        }

        /// <summary>
        /// The getter and setter pass straight through to the drawing attributes. Mode 1 attaches
        /// MnuAlterEntity as the picture box's context menu and lays out the buttons again, so
        /// GetButtonPositions must have run first. Any other value only removes the context menu.
        /// </summary>
        public int DrawingMode
        {
            get { return m_drawingAttributes.GetDrawingMode(); }
            set
            {
                m_drawingAttributes.SetDrawingMode(value);
                if (value == 1) // Set Menu to popup menu
                {
                    this.m_picTunnelCrossSection.ContextMenuStrip = this.MnuAlterEntity;
                    SetButtonPositions();
                    Refresh();
                }
                else
                {
                    this.m_picTunnelCrossSection.ContextMenuStrip = null;
                }
            }
        }

        /// <summary>
        /// Gets/Sets current reference line which will be rendered
        /// </summary>
        public RefLine RefLine
        {
            get { return m_currentRefLine; }
            set
            {
                // The field is stored before the null test, so assigning null clears the line and
                // disables the buttons.
                m_currentRefLine = value;
                if (m_currentRefLine != null)
                {
                    EnableButtons(true);

                    // GetTotalPerimetersRange fills both values by reference, so both start at
                    // 0.0. With a range of 100 to 600 and margin m, the window runs from 100 - m
                    // to 600 + m, a span of 500 + 2m.
                    double StartOfChain = 0.0;
                    double EndOfChain = 0.0;
                    RefLine.GetTotalPerimetersRange(ref StartOfChain, ref EndOfChain);
                    M_FromChainage = StartOfChain - C_Margin;
                    M_ToChainage = EndOfChain + C_Margin;
                    M_ChainageRange = Math.Abs(M_ToChainage - M_FromChainage);

                    // The scroll bar and M_ScBI are loaded only while the scroll bar is visible,
                    // so VerticalScrollbarVisible must be set before RefLine for scrolling to
                    // match the new line.
                    if (m_vScrollBar1.Visible)
                    {
                        M_ScBI.GlobalChainageStart = M_FromChainage;
                        M_ScBI.GlobalChainageRange = M_ToChainage - M_FromChainage;
                        M_ScBI.LocalChainageRange = M_ToChainage - M_FromChainage;
                        // The bounds are cut to whole numbers. Value is set last, after both
                        // bounds are in place, and LargeChange is a tenth of the span; a span of
                        // 520 gives a LargeChange of 52.
                        m_vScrollBar1.Maximum = ((int)M_ToChainage);
                        m_vScrollBar1.Minimum = ((int)M_FromChainage);
                        m_vScrollBar1.Value = ((int)M_FromChainage);
                        m_vScrollBar1.LargeChange = (int)((M_ToChainage - M_FromChainage) / 10.0);
                        ToScrollBarInfo();
                    }
                }
                else
                    EnableButtons(false);
            }
        }

        /// <summary>
        /// Returns path to repository
        /// 
        /// </summary>
        public System.String Repository
        {
            get { return m_Repository; }
            set { m_Repository = value; }
        }


        /// <summary>
        /// Returns path to repository
        /// 
        /// </summary>
        public System.String Backgrounditory
        {
            get { return m_Backgrounditory; }
            set { m_Backgrounditory = value; }
        }


        /// <summary>
        /// Returns path to repository
        /// 
        /// </summary>
        public System.String Blastitory
        {
            get { return m_Blastitory; }
            set { m_Blastitory = value; }
        }


        public BaseDrawAtt DrawAttributes
        {
            get { return m_drawingAttributes; }
            set { m_drawingAttributes = value; }
        }


        public bool BaseDesignStarted
        {
            get { return m_bBaseDesignStarted; }
            set
            {
                m_bBaseDesignStarted = value;
                // The exclusive-or calls ProcessInput only when the new flag and the test M_State
                // == 12 disagree. For example, setting true while in state 12, or false while in
                // any other state, sends no input.
                if (value ^ (M_State == 12))
                    ProcessInput(Inputs.IN_BAS, 0, 0, 0);
            }
        }

        public BaseDesignedBase DesignedBase
        {
            get { return m_DesignedBase; }
            set { m_DesignedBase = value; }
        }

        public double CurrentChainageNo
        {
            get { return m_dCurrentChainageNo; }
            set
            {
                m_dCurrentChainageNo = value;
            }
        }


        /// <summary>
        /// The field holds the chainage in internal orientation. While the tunnel is turned, the
        /// getter and setter map a value v to From + To - v. With From 90 and To 610, an outside
        /// start of 200 is stored as 500 and read back as 200.
        /// </summary>
        public double PlanDrawingFromChainage
        {
            get
            {
                double dRetVal = M_PlanDrawingFromChainage;
                if (m_chkTurnTunnel.Checked)
                    dRetVal = M_FromChainage + M_ToChainage - (M_PlanDrawingFromChainage);
                return dRetVal;
            }
            set
            {
                M_PlanDrawingFromChainage = value;
                if (m_chkTurnTunnel.Checked)
                    M_PlanDrawingFromChainage = (M_FromChainage + M_ToChainage) - value;
                // Each assignment appends to the text box and never clears it, so its text grows
                // with every change of the start chainage.
                M_ShowState.Text += "ST: " + M_PlanDrawingFromChainage;
                double dStartChainage = 0.0;
                double dEndChainage = 0.0;
                // RefLine must already be set: this call goes through the property and fails on a
                // null line.
                RefLine.GetTotalPerimetersRange(ref dStartChainage,
                    ref dEndChainage);

                // The zoom is applied from the new start before ToScrollBarInfo updates the scroll
                // state.
                DoPlanDrawingZoom(false);

                ToScrollBarInfo();
            }
        }


        public double PlanDrawingChainageInterval
        {
            get { return M_PlanDrawingChainageInterval; }
            set
            {
                // Steps run in order: zoom to the new interval, recompute the mm-to-pixel factor,
                // then update the scroll bar state.
                M_PlanDrawingChainageInterval = value;
                DoPlanDrawingZoom(false);
                CalcConversionFactor();
                ToScrollBarInfo();
                M_ShowState.Text += "SI: " + M_PlanDrawingFromChainage;
            }
        }


        public bool DoNotDraw
        {
            get { return M_NoDraw; }
            set { M_NoDraw = value; }
        }


        public double XPan
        {
            // The getter returns the zoom origin X from DrawAttributes unchanged.
            get { return DrawAttributes.GetZoomOrgX(); }
            set
            {
                // After the origin moves, pixel 0 and the picture box's Right coordinate are
                // converted to world X. Their difference becomes the visible width used for
                // scrolling; the Y coordinate is only a scratch value for the conversion.
                double dY = 0.0;
                double dZoomEndX = 0.0;
                DrawAttributes.SetZoomOrgX(value);
                M_XPosForScrolling = 0.0;
                dZoomEndX = m_picTunnelCrossSection.Right;
                DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle,
                    ref M_XPosForScrolling, ref dY);
                DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle,
                    ref dZoomEndX, ref dY);
                M_XWidthForScrolling = dZoomEndX - M_XPosForScrolling;
            }
        }


        public UserProjectPersistence MyUserProjectPersistence
        {
            get { return m_UPPersistence; }
            set
            {
                // The settings are read before the field is replaced, so a null argument fails
                // inside LoadUserSettings before anything is stored.
                LoadUserSettings(value);
                m_UPPersistence = value;
            }
        }

        public AreaCalculationForm AreaCalculationForm
        {
            get { return m_AreaCalculationForm; }
            set { m_AreaCalculationForm = value; }
        }

        private void LoadUserSettings(UserProjectPersistence settings)
        {
            // Any stored value other than exactly "Yes", including a missing one if Get returns
            // null, leaves the tunnel unturned.
            m_chkTurnTunnel.Checked = settings.Get("TunnelInverted") == "Yes";
        }

        private void StoreUserSettings()
        {
            // When turned, the stored start is M_PlanDrawingFromChainage - From - To +
            // M_ClientHgtInWorldUnits. With From 90, To 610, a stored field of 500 and a height of
            // 100, the result is 500 - 700 + 100 = -100.
            double dFromChainage = M_PlanDrawingFromChainage;
            if (TurnTunnel.Checked)
                dFromChainage = -M_FromChainage - M_ToChainage +
                                M_PlanDrawingFromChainage +
                                M_ClientHgtInWorldUnits;
            if (m_UPPersistence != null)
            {
                // Both values are saved as strings made by concatenating the double with "", so
                // they use the current culture's number format. Nothing is saved when no
                // persistence object has been assigned.
                m_UPPersistence.Set("InternalFromChainage", dFromChainage + "");
                m_UPPersistence.Set("InternalChainageRange",
                    M_PlanDrawingChainageInterval + "");
            }
        }
        /// <summary>
        /// NUnit supporting setup;
        /// </summary>
        public void SetAlternateDrawingSetupImage()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(
                    typeof(TunnelCrossSection));
            // The icon resource is turned into a bitmap and set as the drawing setup button's
            // image.
            m_btnDrawingSetup.Image =
                (Image)
                Properties.Resources.AlternateDrawSetupIcon.
                    ToBitmap();

        }

        //:start of Control Properties---------------------------------

        public bool DistanceButtonVisible
        {
            // Each of these properties is write-only and sets Visible on one toolbar control; the
            // host cannot read the state back through them.
            set { m_btnDistance.Visible = value; }
        }


        public bool AreaCalculationButtonVisible
        {
            set { m_btnAreaCalculation.Visible = value; }
        }


        public bool DrawingAttributesButtonVisible
        {
            set { m_btnDrawingSetup.Visible = value; }
        }

        public bool ImportDrawingMetaDataVisible
        {
            set { m_btnImportDrawingMetaData.Visible = value; }
        }


        public bool DrawQIntervalButtonVisible
        {
            set { m_btnDrawQInterval.Visible = value; }
        }


        public bool DrawGougeFaultButtonVisible
        {
            set { m_btnDrawGougeFault.Visible = value; }
        }


        public bool SelectButtonVisible
        {
            set { m_btnSelect.Visible = value; }
        }


        public bool DrawTextButtonVisible
        {
            set { m_btnDrawText.Visible = value; }
        }


        public bool DrawFoliationButtonVisible
        {
            set { m_btnDrawFoliation.Visible = value; }
        }


        public bool DrawCrackSetButtonVisible
        {
            set { m_btnDrawCrackSet.Visible = value; }
        }


        public bool DrawCrackButtonVisible
        {
            set { m_btnDrawCrack.Visible = value; }
        }


        public bool DrawWeaknessZoneLT1ButtonVisible
        {
            set { m_btnDrawWeaknessZoneLT1.Visible = value; }
        }


        public bool DrawWeaknessZoneGT1ButtonVisible
        {
            set { m_btnDrawWeaknessZoneGT1.Visible = value; }
        }


        public bool DrawRockTypeAreaButtonVisible
        {
            set { m_btnDrawRockTypeArea.Visible = value; }
        }


        public bool DrawRockTypeIntervalButtonVisible
        {
            set { m_btnDrawRockTypeInterval.Visible = value; }
        }


        public bool DrawRockBurstIntervalButtonVisible
        {
            set { m_btnDrawRockBurstInterval.Visible = value; }
        }

        public bool VerticalScrollbarVisible
        {
            set
            {
                // Setting this before RefLine lets the RefLine setter load the scroll bar bounds.
                m_vScrollBar1.Visible = value;
            }
        }
        //:end of Control properties

        public void UpdateGUI(
            String sParameterName,
            String sParameterValue,
            GuiUpdateAction gAction, String
                sInfo)
        {
            // Only direct children in this.Controls are checked, not controls nested inside them.
            // Each Tag must be null or a string; null is treated as an empty tag, which never
            // matches.
            String cTag;
            foreach (Control c in this.Controls)
            {
                cTag = c.Tag == null ? "" : (String)c.Tag;
                // Only a return of 1 changes visibility; malformed tags (-1) and tags without a
                // match (0) leave the control as it is.
                if (CheckTag(cTag, sParameterName, sParameterValue) == 1)
                {
                    if (gAction == GuiUpdateAction.GUA_SHOW)
                    {
                        c.Visible = true;
                    }
                    else if (gAction == GuiUpdateAction.GUA_HIDE)
                    {
                        c.Visible = false;
                    }

                }
            }
        }

        /// <summary>
        /// Scans the tag as a sequence of key:value pairs, each ending in ';'. It returns 1 at the
        /// first pair equal to the given name and value, -1 as soon as the syntax breaks, and 0
        /// otherwise. For example, "Mode:Edit;" matches the name "Mode" with value "Edit". A final
        /// pair without ';' is never compared.
        /// </summary>
        private int CheckTag(String cTag, String sParameterName,
            String sParameterValue)
        {
            // The tables are indexed by state times 6 plus character class (letter, digit, ':',
            // ';', backslash, other). State 0 accepts only a letter or '_' to start a key. State 1
            // extends the key with letters or digits until ':'. State 2 collects the value until
            // ';'. State 3 takes the next character literally after a backslash, so "a\;b" yields
            // the value "a;b".
            int[] aiNewStatus ={ 1, 0, 0, 0, 0, 0, 1, 1, 2, 1, 1, 1, 2, 2, 2, 0,
						   3, 2, 2, 2, 2, 2, 2, 2 };
            int[] aiNewLabelFlag ={ 2, 0, 0, 0, 0, 0, 2, 2, 1, 0, 0, 0, 3, 3, 3, 4,
							  1, 3, 3, 3, 3, 3, 3, 3 };
            int iStatus = 0;
            int iIndex;
            int iCheck;
            StringBuilder sbKeyBuilder = new StringBuilder();
            StringBuilder sbValueBuilder = new StringBuilder();
            for (int i = 0; i < cTag.Length; i++)
            {
                char cChar = cTag[i];
                iCheck = 5;
                if ((cChar >= 'A' && cChar <= 'Z') || (cChar >= 'a' && cChar <= 'z') || cChar == '_') /*Alpha*/
                    iCheck = 0;
                if (cChar >= '0' && cChar <= '9') /*Numeric*/
                    iCheck = 1;
                if (cChar == ':') /*Delimiter*/
                    iCheck = 2;
                if (cChar == ';') /*Separator*/
                    iCheck = 3;
                if (cChar == '\\') /*Break marker*/
                    iCheck = 4;
                // Any character not classified above keeps class 5. It is valid only inside a
                // value, where it is appended, and makes the tag malformed in a key.
                iIndex = iStatus * 6 + iCheck;
                iCheck = aiNewLabelFlag[iIndex];
                iStatus = aiNewStatus[iIndex];
                // Flag 1 marks a consumed delimiter or escape and has no case, so the character is
                // skipped. Flag 4 compares the finished pair and clears both builders when it does
                // not match.
                switch (iCheck)
                {
                    case 0:
                        return -1;
                    case 2:
                        sbKeyBuilder.Append(cChar);
                        break;
                    case 3:
                        sbValueBuilder.Append(cChar);
                        break;
                    case 4:
                        if ((sbKeyBuilder.ToString() == sParameterName) && (sbValueBuilder.ToString() == sParameterValue))
                            return 1;
                        else
                        {
                            sbKeyBuilder.Remove(0, sbKeyBuilder.Length);
                            sbValueBuilder.Remove(0, sbValueBuilder.Length);
                        }
                        break;
                }
            } /*for*/
            return 0;
        } /*CheckTag*/

        public RadioButton DrawTextButton
        {
            get { return m_btnDrawText; }
            // Setting replaces only the field reference; the control already placed on the form is
            // not swapped.
            set { m_btnDrawText = value; }
        }


        public RadioButton DrawFoliationButton
        {
            get { return m_btnDrawFoliation; }
            set { m_btnDrawFoliation = value; }
        }


        public RadioButton DrawCrackSetButton
        {
            get { return m_btnDrawCrackSet; }
            set { m_btnDrawCrackSet = value; }
        }


        public RadioButton DrawCrackButton
        {
            get { return m_btnDrawCrack; }
            set { m_btnDrawCrack = value; }
        }


        public RadioButton DrawWeaknessZoneLT1Button
        {
            get { return m_btnDrawWeaknessZoneLT1; }
            set { m_btnDrawWeaknessZoneLT1 = value; }
        }


        public RadioButton DrawWeaknessZoneGT1Button
        {
            get { return m_btnDrawWeaknessZoneGT1; }
            set { m_btnDrawWeaknessZoneGT1 = value; }
        }


        public RadioButton DrawRockTypeAreaButton
        {
            get { return m_btnDrawRockTypeArea; }
            set { m_btnDrawRockTypeArea = value; }
        }


        public RadioButton DrawRockTypeIntervalButton
        {
            get { return m_btnDrawRockTypeInterval; }
            set { m_btnDrawRockTypeInterval = value; }
        }


        public RadioButton DrawRockBurstIntervalButton
        {
            get { return m_btnDrawRockBurstInterval; }
            set { m_btnDrawRockBurstInterval = value; }
        }

        public RadioButton ImportDrawingMetaDataButton
        {
            get { return m_btnImportDrawingMetaData; }
        }

        public RadioButton DrawQIntervalButton
        {
            get { return m_btnDrawQInterval; }
        }


        public RadioButton DrawGougeFaultButton
        {
            get { return m_btnDrawGougeFault; }
        }


        public RadioButton SelectButton
        {
            get { return m_btnSelect; }
        }


        public Button DrawingSetupButton
        {
            get { return m_btnDrawingSetup; }
        }


        public CheckBox ZoomButton
        {
            get { return m_chkZoomWithBoxButton; }
        }


        public Button ZoomExtentButton
        {
            get { return m_btnZoomExtentButton; }
        }


        public CheckBox PanButton
        {
            get { return m_chkPan; }
        }

        public Button ShowGridButton
        {
            get { return m_btnShowGrid; }
        }

        /// <summary>
        /// Returns the same button as ReCalcAngleXButton.
        /// </summary>
        public Button ShowReCalcAngleXButton
        {
            get { return m_btnReCalcAngleX; }
        }
        public Button ReCalcAngleXButton
        {
            get { return m_btnReCalcAngleX; }
        }

        public CheckBox TurnTunnel
        {
            get { return m_chkTurnTunnel; }
        }

        public Boolean IsUsageProfileLibrary
        {
            get { return m_IsUsageProfileLibrary; }
            set
            {
                m_IsUsageProfileLibrary = value;
                // A profile library hides the area calculation and distance buttons, and clearing
                // the flag shows them again.
                AreaCalculationButtonVisible = !value;
                DistanceButtonVisible = !value;
            }
        }

        public RadioButton RegRockSupport
        {
            get { return m_btnRegRockSupport; }
        }


        public RadioButton Photo
        {
            get { return m_btnMakePhoto; }
        }


        public RadioButton TextDoc
        {
            get { return m_btnMakeGeneralDoc; }
        }


        public RadioButton GroutingDoc
        {
            get { return m_btnMakeInjectionDoc; }
        }


        public RadioButton LabTestDoc
        {
            get { return m_btnMakeSampleDoc; }
        }


        public RadioButton MWDDoc
        {
            get { return m_btnMakeMWDDoc; }
        }


        public RadioButton LeakagePointButton
        {
            get { return m_btnMakeLeakagePoint; }
        }


        public RadioButton LeakageAreaButton
        {
            get { return m_btnMakeLeakageArea; }
        }


        public RadioButton LeakageIntervalButton
        {
            get { return m_btnMakeLeakageInterval; }
        }


        public RadioButton WaterFrostIntervalButton
        {
            get { return m_btnMakeWaterFrostInterval; }
        }


        public RadioButton InterpHardnessButton
        {
            get { return m_btnInterpHardness; }
        }


        public RadioButton InterpCrackedButton
        {
            get { return m_btnInterpCracked; }
        }


        public RadioButton InterpWaterOccurrenceButton
        {
            get { return m_btnInterpWaterOccurrence; }
        }


        public RadioButton PhotoOfSurfaceButton
        {
            get { return m_btnPhotoOfSurface; }
        }


        public RadioButton HandSketchButton
        {
            get { return m_btnHandSketch; }
        }

        public VScrollBar VerticalScrollbar
        {
            get { return m_vScrollBar1; }
        }

        private void GetButtonPositions()
        {
            // The order is the layout order: the first entry stays where it is as the anchor, and
            // each later entry is placed to the left of the one before it.
            m_ButtonsAndCheckBoxes = new ArrayList();
            m_ButtonsAndCheckBoxes.Add(m_btnReCalcAngleX);
            m_ButtonsAndCheckBoxes.Add(m_chkTurnTunnel);
            m_ButtonsAndCheckBoxes.Add(m_btnShowGrid);
            m_ButtonsAndCheckBoxes.Add(m_chkPan);
            m_ButtonsAndCheckBoxes.Add(m_btnZoomExtentButton);
            m_ButtonsAndCheckBoxes.Add(m_chkZoomWithBoxButton);
            m_ButtonsAndCheckBoxes.Add(m_btnDrawingSetup);
            m_ButtonsAndCheckBoxes.Add(m_btnSelect);
        }

        /// <summary>
        /// All controls take the anchor's Y and step left by the width of the turn check box. After
        /// the third control the next gap widens by 4: with a width of 24 and the anchor at X 500,
        /// the controls land at 476, 452, 424, 400 and so on.
        /// </summary>
        public void SetButtonPositions()
        {
            int iButtonInc;
            int iYPos;
            int iXSwap = 0;
            iButtonInc = m_chkTurnTunnel.Width;
            iYPos = ((Control)m_ButtonsAndCheckBoxes[0]).Location.Y;
            for (int j = 1; j < m_ButtonsAndCheckBoxes.Count; j++)
            {
                int iXPos =
                    ((Control)m_ButtonsAndCheckBoxes[j - 1]).Location.X -
                    iButtonInc -
                    iXSwap;
                ((Control)m_ButtonsAndCheckBoxes[j]).Location =
                    new System.Drawing.Point(iXPos, iYPos);
                iXSwap = (j == 2) ? 4 : 0;
            }
        }



        /// <summary>
        /// Like the other events here, the payload travels as the sender, so handlers must cast
        /// sender and ignore the null event arguments.
        /// </summary>
        public event EventHandler CoordinateUpdate;

        public void RaiseCoordinateUpdate(string text)
        {
            if (CoordinateUpdate != null)
                CoordinateUpdate(text, null);
        }

        public event EventHandler DistanceUpdate;

        public void RaiseDistanceUpdate(string text)
        {
            if (DistanceUpdate != null)
                DistanceUpdate(text, null);
        }

        public event EventHandler DesignBaseUpdate;
        public void RaiseDesignBaseUpdate(bool bCancelled)
        {
            if (DesignBaseUpdate != null)
                DesignBaseUpdate(bCancelled, null);
        }

        public event EventHandler PlanDrawingSelectionChanged;

        public void RaisePlanDrawingSelectionChanged()
        {
            if (PlanDrawingSelectionChanged != null)
                PlanDrawingSelectionChanged(null,
                    null);
        }


        public event EventHandler PlanDrawingDisplayChanged;

        public void RaisePlanDrawingDisplayChanged(double newChainage,
            bool bFromScrollBar)
        {
            double dXStart = 0.0;
            double dYStart = 0.0;
            // Pixel rows 0 and Height of the picture box are converted to world Y. Their distance
            // becomes the visible chainage interval, except when the call comes from the scroll
            // bar, which keeps the current interval.
            double dWorldHeight = m_picTunnelCrossSection.Height;
            DrawAttributes.ConvertToWorldCoordinate(
                m_picTunnelCrossSection.Handle,
                ref dXStart, ref dYStart);
            DrawAttributes.ConvertToWorldCoordinate(
                m_picTunnelCrossSection.Handle,
                ref dXStart, ref dWorldHeight);
            if (!bFromScrollBar)
                M_PlanDrawingChainageInterval = Math.Abs(dWorldHeight - dYStart);
            // With a non-zero ratio, the world Y of the bottom pixel row becomes the stored start
            // chainage.
            if (DrawAttributes.GetRatio() != 0)
                M_PlanDrawingFromChainage = dWorldHeight;
            if (PlanDrawingDisplayChanged != null)
            {
                PlanDrawingDisplayChanged(
                    newChainage, null);
            }
        }

        public event EventHandler PlanDrawingInsertingObjectOfType;

        public void RaisePlanDrawingInsertingObjectOfType(string sObjectTypeIndex)
        {
            // This method and the raise methods after it invoke the event without a null check, so
            // a handler must be attached before they are called.
            PlanDrawingInsertingObjectOfType(sObjectTypeIndex, null);
        }

        public event EventHandler PlanDrawingBlastSymbolEdit;

        public void RaisePlanDrawingBlastSymbolEdit(string sBlastNumber)
        {
            PlanDrawingBlastSymbolEdit(sBlastNumber, null);
        }

        public event EventHandler PlanDrawingBlastSymbolDelete;

        public void RaisePlanDrawingBlastSymbolDelete(string sBlastNumber)
        {
            PlanDrawingBlastSymbolDelete(sBlastNumber, null);
        }


        public event EventHandler RockSupportDialogClosed;

        public void RaiseRockSupportDialogClosed()
        {
            // Unlike the other events, this one passes the control itself as sender.
            RockSupportDialogClosed(this, null);
        }


        public event EventHandler AreaCalculationFormEvent;

        public void RaiseAreaCalculationFormEvent(int iOp)
        {
            AreaCalculationFormEvent(iOp, null);
        }
    }// End class TunnelCrossSection
}//End namespace
