/*
 * Shows the number of 2D and 3D curves held in the tool options as two ribbon rows, each a fixed
 * caption followed by a count in parentheses. The constructor builds the layout once, and the two
 * value labels read "(0)" until the first refresh. Afterwards, tool activation, a newly set
 * options object and option changes all call UpdateUI, which rewrites both counts from Options.
 * The loggers are created lazily and shared by all instances.
 */
using System;

using Cyvovo.Core.UI;
using System.Reflection;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Implementation of IUiControl
    /// </summary>
    public class DesignCurveConverterShowAlignmentsControl : RibbonToolOptionsControl
    {
        private UiRibbonLabel m_2DLabel;
        /// <summary>
        /// The value labels are the only parts rewritten after construction; the caption labels
        /// keep their resource text.
        /// </summary>
        private UiRibbonLabel m_2DValue;
        private UiRibbonLabel m_3DLabel;
        private UiRibbonLabel m_3DValue;

        /// <summary>
        /// Created on first access and cached in the static field below; inside this getter
        /// GetCurrentMethod().DeclaringType is this class, so the logger carries its name.
        /// </summary>
        private static ILog Log { get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); } }
        private static IUserLog UserLog { get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); } }

        private static ILog m_Log;
        private static IUserLog m_UserLog;

        /// <summary>
        /// Constructor
        /// </summary>
        public DesignCurveConverterShowAlignmentsControl()
        {
            RibbonChunkItem = new UiRibbonChunk("") { };
            
            // The outer layout stacks its items vertically, so the 2D row ends up above the 3D row
            // in the order they are added below.
            var stripLayoutOuter = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 2, ItemJustification = UiItemJustification.Left };
            RibbonChunkItem = stripLayoutOuter;

            m_2DLabel = new UiRibbonLabel(RibbonResources.DesignCurveConverter_2DAlignmentsLabel);
            m_2DValue = new UiRibbonLabel("(0)");
            // Each row is horizontal, with the caption first and its count to the right.
            var stripLayout2D = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 10, ItemJustification = UiItemJustification.Left };
            stripLayout2D.RibbonChunkItems.Add(m_2DLabel);
            stripLayout2D.RibbonChunkItems.Add(m_2DValue);

            m_3DLabel = new UiRibbonLabel(RibbonResources.DesignCurveConverter_3DAlignmentsLabel);
            m_3DValue = new UiRibbonLabel("(0)");
            var stripLayout3D = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 10, ItemJustification = UiItemJustification.Left };
            stripLayout3D.RibbonChunkItems.Add(m_3DLabel);
            stripLayout3D.RibbonChunkItems.Add(m_3DValue);

            stripLayoutOuter.RibbonChunkItems.Add(stripLayout2D);
            stripLayoutOuter.RibbonChunkItems.Add(stripLayout3D);
        }

        /// <summary>
        /// Called when the tool is activated
        /// </summary>
        public override void OnToolActivated()
        {
            // UpdateUI dereferences Options, so an options object must already be set when the
            // tool is activated.
            PopulateUI();
            UpdateUI();
        }
        
        /// <summary>
        /// Called when the tool is deactivated
        /// </summary>
        public override void OnToolDeactivated()
        {
        }

        /// <summary>
        /// Populates the UI
        /// </summary>
        private void PopulateUI()
        {
        }


        /// <summary>
        /// Type of the associated tool options
        /// </summary>
        public override System.Type ToolOptionsType { get { return typeof(DesignCurveConverterToolOptions); } }

        /// <summary>
        /// The associated tool options
        /// </summary>
        public DesignCurveConverterToolOptions Options
        {
            // The base options must be a DesignCurveConverterToolOptions, the type ToolOptionsType
            // reports; any other type makes this cast throw InvalidCastException.
            get { return (DesignCurveConverterToolOptions)base.Options; }
            set { base.Options = value; }
        }

        /// <summary>
        /// Called when the options have been set
        /// </summary>
        protected override void OnOptionsSet(Cyvovo.Core.Tools.ToolOptions options)
        {
            // The base call runs first, so Options already refers to the new object when UpdateUI
            // reads the counts.
            base.OnOptionsSet(options);
            UpdateUI();
        }

        /// <summary>
        /// Called when the options change
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            // The base handling runs before the refresh, so the labels show the values after the
            // change.
            base.Options_Changed(sender, e);
            UpdateUI();


        }

        /// <summary>
        /// Updates the displayed information
        /// </summary>
        private void UpdateUI()
        {
            // The counts come only from the options; for example, NoOf2DCurves = 5 and
            // NoOf3DCurves = 0 give the texts "(5)" and "(0)".
            m_2DValue.Text = "(" + Options.NoOf2DCurves.ToString() + ")";
            m_3DValue.Text = "(" + Options.NoOf3DCurves.ToString() + ")";
        }
    }
}
