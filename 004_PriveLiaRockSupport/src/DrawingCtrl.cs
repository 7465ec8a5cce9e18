/*
 * Sets up a tunnel cross-section drawing control. The constructor builds the base view, chooses
 * which button groups the base shows, turns on the vertical scroll bar and gives each drawing,
 * document, leakage and view button a localized tooltip. The buttons, the picture box and
 * UpdateGUI all come from TunnelCrossSection; this class only configures them and exposes the
 * drawn image. InitializeComponent runs before the tooltips are set, so the control's own layout
 * settings are already in place.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PriveLia.RockSupport.Properties;
using PriveLiaClassLibrary.Controls;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Derived view that adds no drawing logic of its own; everything drawn comes from the
    /// inherited cross-section control.
    /// </summary>
    public class DrawingCtrl : TunnelCrossSection
    {
        /// <summary>
        /// Holds every button tooltip set in the constructor, where it is created with no
        /// container.
        /// </summary>
        private ToolTip toolTip1;
        /// <summary>
        /// Disposed in Dispose, but only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Returns the image the inherited picture box currently holds, so callers read the drawing
        /// as the base rendered it; there is no setter, and the value is null when the picture box
        /// has no image.
        /// </summary>
        public Image Image
        {
            get
            {
                return m_picTunnelCrossSection.Image;
            }
        }

        /// <summary>
        /// parentForm goes straight to the base constructor; every later step only adjusts controls
        /// the base owns, so the base must have built its buttons first.
        /// </summary>
        public DrawingCtrl( Form parentForm )
            : base( parentForm )
        {
            InitializeComponent();
            this.toolTip1 = new ToolTip();

            // Each UpdateGUI call targets one named button group: the plan-drawing and geo groups
            // are hidden, and the profile, document, leakage and background-image groups are
            // shown, each with an empty last argument.
            this.UpdateGUI( "Group", "PlanDrawButtons", GuiUpdateAction.Hide, "" );
            this.UpdateGUI( "Group", "ProfileButtons", GuiUpdateAction.Show, "" );
            this.UpdateGUI( "Group", "GeoButtons", GuiUpdateAction.Hide, "" );
            this.UpdateGUI( "Group", "DocButtons", GuiUpdateAction.Show, "" );
            this.UpdateGUI( "Group", "LeakageButtons", GuiUpdateAction.Show, "" );
            this.UpdateGUI( "Group", "BackgImgButtons", GuiUpdateAction.Show, "" );

            this.VerticalScrollbarVisible = true;

            // Every tooltip text is a resource string, so the labels follow the resource culture;
            // most keys start with strToolTip, but the metadata, recalculate-angle and
            // rock-support buttons use keys of other forms.
            this.toolTip1.SetToolTip( DrawQIntervalButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawQIntervalButton );
            this.toolTip1.SetToolTip( ImportDrawingMetaDataButton, Properties.Resource.strBackgroundImageEntityDrawingMetaData );
            this.toolTip1.SetToolTip( DrawGougeFaultButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawGougeFaultButton );
            this.toolTip1.SetToolTip( DrawTextButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawTextButton );
            this.toolTip1.SetToolTip( DrawFoliationButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawFoliationButton );
            this.toolTip1.SetToolTip( DrawCrackSetButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawCrackSetButton );
            this.toolTip1.SetToolTip( DrawCrackButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawCrackButton );
            this.toolTip1.SetToolTip( DrawWeaknessZoneLT1Button, PriveLia.RockSupport.Properties.Resource.strToolTipDrawWeaknessZoneLT1Button );
            this.toolTip1.SetToolTip( DrawWeaknessZoneGT1Button, PriveLia.RockSupport.Properties.Resource.strToolTipDrawWeaknessZoneGT1Button );
            this.toolTip1.SetToolTip( DrawRockTypeAreaButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawRockTypeAreaButton );
            this.toolTip1.SetToolTip( DrawRockTypeIntervalButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawRockTypeIntervalButton );
            this.toolTip1.SetToolTip( DrawRockBurstIntervalButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawRockBurstIntervalButton );
            this.toolTip1.SetToolTip( SelectButton, PriveLia.RockSupport.Properties.Resource.strToolTipSelectButton );
            this.toolTip1.SetToolTip( ZoomButton, PriveLia.RockSupport.Properties.Resource.strToolTipZoomButton );
            this.toolTip1.SetToolTip( ZoomExtentButton, PriveLia.RockSupport.Properties.Resource.strToolTipZoomExtentButton );
            this.toolTip1.SetToolTip( PanButton, PriveLia.RockSupport.Properties.Resource.strToolTipPanButton );
            this.toolTip1.SetToolTip( ShowGridButton, PriveLia.RockSupport.Properties.Resource.strToolTipShowGridButton );
            this.toolTip1.SetToolTip( ShowReCalcAngleXButton, PriveLia.RockSupport.Properties.Resource.strShowReCalcAngleXButton );
            this.toolTip1.SetToolTip( TurnTunnel, PriveLia.RockSupport.Properties.Resource.strToolTipTurnTunnelButton );
            this.toolTip1.SetToolTip( Photo,PriveLia.RockSupport.Properties.Resource.strToolTipPhotoButton );
            this.toolTip1.SetToolTip( TextDoc, PriveLia.RockSupport.Properties.Resource.strToolTipTextDocumentButton );
            this.toolTip1.SetToolTip( GroutingDoc, PriveLia.RockSupport.Properties.Resource.strToolTipGroutingDocumentButton );
            this.toolTip1.SetToolTip( LabTestDoc, PriveLia.RockSupport.Properties.Resource.strToolTipLabTestDocumentButton );
            this.toolTip1.SetToolTip( MWDDoc, PriveLia.RockSupport.Properties.Resource.strToolTipMWDDocumentButton );
            this.toolTip1.SetToolTip( LeakagePointButton, PriveLia.RockSupport.Properties.Resource.strToolTipLeakagePointButton );
            this.toolTip1.SetToolTip( LeakageAreaButton, PriveLia.RockSupport.Properties.Resource.strToolTipLeakageAreaButton );
            this.toolTip1.SetToolTip( LeakageIntervalButton, PriveLia.RockSupport.Properties.Resource.strToolTipLeakageIntervalButton );
            this.toolTip1.SetToolTip( WaterFrostIntervalButton, PriveLia.RockSupport.Properties.Resource.strToolTipWaterFrostButton );
            this.toolTip1.SetToolTip( InterpHardnessButton, PriveLia.RockSupport.Properties.Resource.strToolTipInterpHardnessButton );
            this.toolTip1.SetToolTip( InterpCrackedButton, PriveLia.RockSupport.Properties.Resource.strToolTipInterpCrackedButton );
            this.toolTip1.SetToolTip( InterpWaterOccurrenceButton, PriveLia.RockSupport.Properties.Resource.strToolTipInterpWaterOccurrenceButton );
            this.toolTip1.SetToolTip( PhotoOfSurfaceButton, PriveLia.RockSupport.Properties.Resource.strToolTipPhotoOfSurfaceButton );
            this.toolTip1.SetToolTip( HandSketchButton, PriveLia.RockSupport.Properties.Resource.strToolTipHandSketchButton );
            this.toolTip1.SetToolTip( RegRockSupport, PriveLia.RockSupport.Properties.Resource.strRegRockSupportButton );
            this.toolTip1.SetToolTip( DrawingSetupButton, PriveLia.RockSupport.Properties.Resource.strToolTipDrawingSetupButton );

            // Called last, once all tooltips are attached; its work lives in the base class.
            this.SetAlternateDrawingSetupImage();

        }

        /// <summary>
        /// Disposes components only on an explicit dispose (disposing true), then always lets the
        /// base release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer-style setup: font-based autoscaling against a 6 by 13 base size, auto-size and
        /// no border; ResumeLayout(false) skips an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DrawingCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BorderStyle = BorderStyle.None;
            this.Name = "DrawingCtrl";
            this.ResumeLayout( false );

        }
    }

}
