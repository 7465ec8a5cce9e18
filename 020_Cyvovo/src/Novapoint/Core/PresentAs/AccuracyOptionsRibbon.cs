/*
 * Builds the Accuracy ribbon group for a tool that uses PublicDwgOptions and keeps three editable
 * boxes in step with the sampling settings: segment count, step and tessellation. The constructor
 * lays out a horizontal strip with a right-aligned column of labels beside a column of combo
 * boxes, and wires each box to its own TextChanged handler. When the tool activates, or options
 * are set or changed, UpdateUI copies the sampling values into the boxes, and the handlers parse
 * typed text and write it back. Step is held in meters in the options but shown in the configured
 * display distance unit, so it is converted in both directions.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UnitConfiguration;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.PresentAs.ResourceFiles;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class AccuracyOptionsRibbon : RibbonToolOptionsControl
    {
        /// <summary>
        /// Re-entry guard that is true while the constructor builds the controls and while UpdateUI
        /// writes values into the boxes.
        /// </summary>
        bool m_isUpdating;
        UiRibbonComboBox m_cbNumSeg;
        UiRibbonComboBox m_cbStep;
        UiRibbonComboBox m_cbTessellation;
        UiRibbonLabel m_stepLabel;
        /// <summary>
        /// Gives the unit text for the step label and converts step between meters and the display
        /// unit.
        /// </summary>
        Units m_units = new Units();

        public AccuracyOptionsRibbon()
        {
            m_isUpdating = true;

            RibbonChunkItem = new UiRibbonChunk(Cyvovo.Novapoint.Core.PresentAs.ResourceFiles.RibbonResources.Accuracy_Label);
            ((UiRibbonChunk)RibbonChunkItem).ItemsLayout = UiItemsLayout.Horizontal;

            var outerStripLayout = new UiStripLayout();
            outerStripLayout.LayoutDirection = UiLayoutDirection.Horizontal;
            RibbonChunkItem.RibbonChunkItems.Add(outerStripLayout);

            var stripLayout = new UiStripLayout();
            stripLayout.LayoutDirection = UiLayoutDirection.Vertical;
            stripLayout.ItemJustification = UiItemJustification.Right;
            stripLayout.ItemSpacing = 6;
            outerStripLayout.RibbonChunkItems.Add(stripLayout);

            UiRibbonLabel numSegLabel = new UiRibbonLabel(RibbonResources.NumSeg_Label);
            numSegLabel.SuperToolTip = new SuperToolTip(RibbonResources.NumSeg_Label, RibbonResources.NumSeg_Desc);
            stripLayout.RibbonChunkItems.Add(numSegLabel);

            // The unit is read here only for the initial label; UpdateUI rebuilds the label text
            // on every refresh, so a later change of display unit shows up after the next refresh.
            var dispUnit = UnitConfigurationManager.GetInstance().GetDisplayUnitForDistance();
            string stepText = RibbonResources.Step_Label +
                              " (" + m_units.Distance.GetUnitText(dispUnit) + "):";
            m_stepLabel = new UiRibbonLabel(stepText);
            m_stepLabel.SuperToolTip = new SuperToolTip(RibbonResources.Step_Label, RibbonResources.Step_Desc);
            stripLayout.RibbonChunkItems.Add(m_stepLabel);

            UiRibbonLabel tessLabel = new UiRibbonLabel(RibbonResources.Tessellation_Label);
            tessLabel.SuperToolTip = new SuperToolTip(RibbonResources.Tessellation_Label,
                                                      RibbonResources.Tessellation_Desc);
            stripLayout.RibbonChunkItems.Add(tessLabel);


            var cbLayout = new UiStripLayout();
            cbLayout.LayoutDirection = UiLayoutDirection.Vertical;
            cbLayout.ItemJustification = UiItemJustification.Right;
            cbLayout.ItemSpacing = 1;
            outerStripLayout.RibbonChunkItems.Add(cbLayout);

            m_cbNumSeg = new UiRibbonComboBox("m_cbNumSeg");
            m_cbNumSeg.DropDownSize = new System.Drawing.Size(1, 1);
            m_cbNumSeg.Editable = true;
            m_cbNumSeg.TextChanged += new EventHandler(OnNumSegChanged);
            // Only unsigned integers can be typed here, which matches the uint parse in
            // OnNumSegChanged; the step box below filters to Single, while its handler parses a
            // double.
            m_cbNumSeg.InputFilter = UiRibbonComboBox.InputFilterType.UnsignedInt;
            cbLayout.RibbonChunkItems.Add(m_cbNumSeg);

            m_cbStep = new UiRibbonComboBox("m_cbStep");
            m_cbStep.DropDownSize = new System.Drawing.Size(1, 1);
            m_cbStep.Editable = true;
            m_cbStep.TextChanged += new EventHandler(OnStepChanged);
            m_cbStep.InputFilter = UiRibbonComboBox.InputFilterType.Single;
            cbLayout.RibbonChunkItems.Add(m_cbStep);

            m_cbTessellation = new UiRibbonComboBox("m_cbTessellation");
            m_cbTessellation.DropDownSize = new System.Drawing.Size(1, 1);
            m_cbTessellation.Editable = true;
            m_cbTessellation.TextChanged += new EventHandler(OnTessellationChanged);
            m_cbTessellation.InputFilter = UiRibbonComboBox.InputFilterType.UnsignedInt;
            cbLayout.RibbonChunkItems.Add(m_cbTessellation);

            // Cleared only after every box is wired. UpdateUI is not called here, so the boxes
            // stay empty until the tool is activated or options are set.
            m_isUpdating = false;
        }

        public PublicDwgOptions Options
        {
            // The as cast gives null when the base options are of another type.
            get { return base.Options as PublicDwgOptions; }
        }

        public Type ToolOptionsType
        {
            get { return typeof(PublicDwgOptions); }
        }

        public override void OnToolActivated()
        {
            base.OnToolActivated();

            UpdateUI();
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);

            UpdateUI();
        }

        protected override void OnOptionsRemoved(ToolOptions options)
        {
            base.OnOptionsRemoved(options);
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            UpdateUI();
        }

        protected void UpdateUI()
        {
            // Returns at once if a refresh is already under way, so UpdateUI calls do not nest.
            if (m_isUpdating) return;

            // While this is true, OnStepChanged ignores text changes, so the converted step
            // written into its box is not parsed and stored back.
            m_isUpdating = true;

            var samplingParam = Options.Options.Sampling;
            m_cbNumSeg.Text = samplingParam.NumSeg.ToString();

            var dispUnit = UnitConfigurationManager.GetInstance().GetDisplayUnitForDistance();
            // The stored meters are converted into the display unit; for example, 0.5 m shows as
            // 500 when the display unit is millimetres.
            double step = m_units.Distance.Convert(DistanceType.Meters, samplingParam.Step, dispUnit);
            m_cbStep.Text = step.ToString();
            string stepText = RibbonResources.Step_Label + " (" + m_units.Distance.GetUnitText(dispUnit) + "):";
            m_stepLabel.Text = stepText;

            m_cbTessellation.Text = samplingParam.Tessellation.ToString();

            // All three boxes follow the options' Enabled flag together.
            m_cbStep.Enabled = Options.Enabled;
            m_cbNumSeg.Enabled = Options.Enabled;
            m_cbTessellation.Enabled = Options.Enabled;

            m_isUpdating = false;
        }

        protected void OnNumSegChanged(object sender, EventArgs arg)
        {
            uint numSeg = 0;
            // TryParse rejects blank, negative, fractional or non-numeric text and values above
            // UInt32.MaxValue; in those cases nothing is stored and no message appears. For
            // example, "12" stores 12.
            if (!String.IsNullOrWhiteSpace(m_cbNumSeg.Text) && UInt32.TryParse(m_cbNumSeg.Text, out numSeg))
            {
                try
                {
                    Options.Options.Sampling.NumSeg = numSeg;
                }
                catch (Exception e)
                {
                    // A setter that rejects the value is reported here, with the error text
                    // formatted from the field label and the exception message.
                    MessageBox.Show(String.Format(
                        RibbonResources.ParsingNumberError,
                        RibbonResources.NumSeg_Label,
                        e.Message));
                }
            }
        }

        protected void OnStepChanged(object sender, EventArgs arg)
        {
            double step = 0;
            // Unlike OnNumSegChanged, this checks m_isUpdating, so values written by UpdateUI are
            // not stored again. Parsing follows the current culture's number format.
            if (!m_isUpdating && !String.IsNullOrWhiteSpace(m_cbStep.Text) && Double.TryParse(m_cbStep.Text, out step))
            {
                try
                {
                    var param = Options.Options.Sampling;

                    var dispUnit = UnitConfigurationManager.GetInstance().GetDisplayUnitForDistance();
                    // The typed value is in the display unit and is converted to meters before it
                    // is stored; for example, typing 250 with millimetres displayed stores 0.25.
                    step = m_units.Distance.Convert(dispUnit, step, DistanceType.Meters);
                    param.Step = step;
                }
                catch (Exception e)
                {
                    MessageBox.Show(String.Format(
                        RibbonResources.ParsingNumberError,
                        RibbonResources.Step_Label,
                        e.Message));
                }
            }
        }

        protected void OnTessellationChanged(object sender, EventArgs arg)
        {
        }
    }
}
