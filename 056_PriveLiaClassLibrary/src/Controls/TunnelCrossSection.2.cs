/*
 * Sets up a tunnel cross-section user control. The constructor stores the parent form, builds the
 * UI, loads a pan cursor from an embedded resource and binds a reference line, sizing the vertical
 * scroll bar to that line's perimeter range. It then takes an instance id from a shared counter. A
 * drawing-attributes object holds the layer visibility flags: init sets their defaults, and the
 * drawing setup dialog edits them by reference. When that dialog reports a change, the parent form
 * is refreshed, the inner tunnel profile is rebuilt for the current chainage and the image is
 * redrawn. Dispose disposes the reference line and attributes and closes the setup dialog.
 */
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Source;
using structure;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    #region Declarations

    public partial class TunnelCrossSection : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Starts as the factory's null strategy rather than null, so calls made before a real
        /// strategy is chosen reach an object instead of a null reference.
        /// </summary>
        private ITunnelDrawStrategy m_DrawingStrategy = CDrawStrategyFactory.Instance.CreateNullDrawStrategy();

        #endregion Declarations

        public TunnelCrossSection(Form parentForm, RefLine refLine)
        {
            // Kept so later dialogs, such as the drawing setup, can be given this form as their
            // owner.
            m_ParentForm = parentForm;
            InitializeComponent();
            init();
            GetButtonPositions();
            LoadLocalizedTexts();
            SetMenuTexts();

            Stream PanHand = Assembly.GetAssembly(typeof(TunnelCrossSection)).GetManifestResourceStream("PriveLiaClassLibrary.Resources.PanHand.cur");
            m_PanCursor = new Cursor(PanHand);
            // The stream is closed once the cursor has been built from it.
            PanHand.Close();

            this.RefLine = refLine;
            M_FromPoint = new CFullPoint();
            M_OldToPoint = new CFullPoint();
            M_NewToPoint = new CFullPoint();
            M_SelectionMarkerOn = false;
            M_SelectionMarkerState = false;
            M_ShowState = new TextBox();
            M_ShowState.Height = 30;
            M_ShowState.Width = 400;
            M_ShowState.Top = 35;
            if (this.RefLine != null)
            {
                double temp1 = 0;
                double    temp2 = 0;
                // Fills both values through ref. The int casts below truncate, so a range of 0.0
                // to 1234.9 gives a Minimum of 0 and a Maximum of 1234.
                this.RefLine.GetTotalPerimetersRange(ref temp1, ref temp2);
                this.m_vScrollBar1.Minimum = (int)temp1;
                this.m_vScrollBar1.Maximum = (int)temp2;
                // Runs only after the scroll limits are set, so it works against the new range.
                ToScrollBarInfo();
            }
            EditUpdate();

            m_ID = C_ID;
            // Each control takes the current counter value and then bumps the shared counter, so
            // controls built one after another get consecutive ids.
            C_ID++;
            DrawingSetup.LoadTextSizeAdjustment();
        }

        private void init()
        {
            m_drawingAttributes.SetShowPerimeter(true);
            m_drawingAttributes.SetShowTheoreticalBase(true);
            m_drawingAttributes.SetShowDesignedBase(true);
            m_drawingAttributes.SetShowFreeSpace(true);
            m_drawingAttributes.SetShowScannedDataPoints(false);
            m_drawingAttributes.SetShowScannedDataProfile(false);
            m_drawingAttributes.SetShowScannedArea(false);
            m_drawingAttributes.SetShowScannedDistance(false);
            m_drawingAttributes.SetShowPavement(true);
            m_drawingAttributes.SetShowReferenceLine(true);
            m_drawingAttributes.SetShowSurfaceEdgesPointNo(false);
            m_drawingAttributes.SetShowCoord(false);
            m_drawingAttributes.SetShowBolts(true);
            m_drawingAttributes.SetShowLandXMLOverlay(true);
            m_drawingAttributes.SetShowLXOInnerProfile(true);
            m_drawingAttributes.SetShowLXOInnerProfileRadius(false);
            m_drawingAttributes.SetShowLXOPerimeter(true);
            m_drawingAttributes.SetShowLXOPerimeterRadius(false);
            m_drawingAttributes.SetShowLXOFreeSpace(true);
            m_drawingAttributes.SetShowLandXMLLongitudinal(true);
            m_drawingAttributes.SetShowLXLTheoreticalBase(true);
            m_drawingAttributes.SetShowLXLWSDitch(true);
            m_drawingAttributes.SetShowLXLConnectingLines(false);
            m_drawingAttributes.SetShowLXLIdentifyingText(false);

            // The control starts in state 0, with the select button checked but disabled.
            M_State = 0;
            
            m_btnSelect.Enabled = false;
            m_btnSelect.Checked = true;
            // Ten visibility flags, all false until set.
            m_VisibilityState = new bool[10];
        }

        public void NoAreaAndDistanceDisplayOnCrossSectionWindow()
        {
            if (m_DrawingSetup != null)
            {
                if (m_DrawingSetup.Visible)
                {
                    // The open dialog is closed and rebuilt after area and distance are turned
                    // off, so the new instance shows the changed flags. The handler is attached
                    // again because it belongs to the new instance.
                    m_DrawingSetup.Close();
                    m_drawingAttributes.SetShowScannedArea(false);
                    m_drawingAttributes.SetShowScannedDistance(false);
                    m_DrawingSetup = new DrawingSetup(this, 1, ref m_drawingAttributes);
                    m_DrawingSetup.DrawingAttributeChanged +=
                        new DrawingSetup.DrawingAttributeChangedHandler(DrawingAttributesChanged);
                    m_DrawingSetup.Owner = m_ParentForm;
                    m_DrawingSetup.TopMost = false;
                    m_DrawingSetup.Show();
                }
            }
        }

        public void DrawingAttributesChanged(Object sender, EventArgs args)
        {
            var errorCode = 0;
            //Refresh the tunnel graphics
            if (this.MyParentForm != null)
            {
                this.MyParentForm.Refresh();
            }

            // The profile is rebuilt before UpdateImage, so the redraw uses the profile for the
            // current chainage. errorCode is passed by ref so the call can fill it.
            RefLine.BuildInnerTunnelProfile(this.CurrentChainageNo, ref errorCode);
            // Brought to the front after the parent refresh, so the dialog stays above the form.
            m_DrawingSetup.BringToFront();
            this.UpdateImage();
        }

        public void AreaCalculationChanged(Object sender, EventArgs args)
        {
            //Refresh the tunnel graphics
            if (this.MyParentForm != null)
            {
                this.MyParentForm.Refresh();
            }

            // Same order as for drawing changes: refresh the parent, raise the area form, then
            // redraw.
            m_AreaCalculationForm.BringToFront();
            this.UpdateImage();
        }



        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned objects are released only on an explicit dispose, while base.Dispose runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (RefLine != null)
                {
                    RefLine.Dispose();
                }

                if (m_drawingAttributes != null)
                {
                    m_drawingAttributes.Dispose();
                }

                if (m_DrawingSetup != null)
                {
                    m_DrawingSetup.Close();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Mouse event handlers
        bool m_bFirstZoomCorner = true;
        int M_IDrawID = -1;
        
        /// <summary>
        /// These rectangles start empty at the origin.
        /// </summary>
        Rectangle m_reversibleRectangle = new Rectangle(0, 0, 0, 0);
        
        Rectangle m_rRect = new Rectangle(0, 0, 0, 0);
        Rectangle m_rScRect = new Rectangle(0, 0, 0, 0);
        Rectangle m_rPan = new Rectangle(0, 0, 0, 0);
        #endregion

        //Drawing attributes
        private BaseDrawAtt m_drawingAttributes = new BaseDrawAtt();
        private BaseDrawAtt m_drawingAttributesDB = new BaseDrawAtt();

    }
}
