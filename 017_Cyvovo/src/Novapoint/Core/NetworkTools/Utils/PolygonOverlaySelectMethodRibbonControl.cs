/*
 * Builds a ribbon panel for the polygon overlay tool with an icon button showing the current
 * boolean operation and a fixed list combo of the operations valid for the current layers. Combo
 * entries are gallery buttons whose Text is an operation's display text, and
 * PolygonOverlayToolOptions maps that text back to the operation value when one is picked. On
 * activation and on every options change, the list is rebuilt from the state of layers A and B.
 * UpdateUI then reselects the entry whose text matches Options.BooleanOperation and refreshes the
 * icon. An m_Updating flag stops the selection handler and UpdateUI from re-entering each other.
 */
using System;
using System.Linq;
using System.Drawing;
using Cyvovo.Core.UI;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Actions;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.NetworkTools.Utils
{
    #region PolygonOverlaySelectMethodRibbonControl
    public class PolygonOverlaySelectMethodRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Icon-only button whose image reflects the chosen operation. setMethodIcon disables it
        /// when the operation has no image of its own.
        /// </summary>
        private UiRibbonButton m_booleanMethod;
        /// <summary>
        /// Set while the handler or UpdateUI is running, so changes they make do not trigger the
        /// other.
        /// </summary>
        private bool m_Updating;
        private readonly UiRibbonComboBox m_SelectMethodComboBox;
        private QuadriModel m_qm = null;

        public PolygonOverlaySelectMethodRibbonControl()
        {

            RibbonChunkItem = new UiRibbonChunk(string.Empty);

            #region Selection Tools
            {
                RibbonChunkItem = new UiStripLayout
                {
                    LayoutDirection = UiLayoutDirection.Vertical,
                    ItemSpacing = 1,
                    Padding = System.Windows.Forms.Padding.Empty,
                    Margin = System.Windows.Forms.Padding.Empty,
                    ItemJustification = UiItemJustification.Auto
                };

                var methodTools = new UiStripLayout
                {
                    LayoutDirection = UiLayoutDirection.Horizontal,
                    ItemSpacing = 3,
                    ItemJustification = UiItemJustification.Auto
                };

                // The starting image is replaced by setMethodIcon as soon as UpdateUI runs on
                // activation.
                m_booleanMethod = new UiRibbonButton(RibbonResources.PolygonOverlaySelectMethod_Button)
                {                    
                    Image = ConfigurationResources.PolygonOverlayMethod1_32,
                    TextContentRelation = UiTextContentRelation.Vertical,
                    Enabled = true,
                    ShowText = false,
                    SuperToolTip = new SuperToolTip(RibbonResources.PolygonOverlaySelectMethod_ButtonTooltip, RibbonResources.PolygonOverlaySelectMethod_ButtonTooltipDescription)
                };

                methodTools.RibbonChunkItems.Add(m_booleanMethod);

                var selectionTools = new UiStripLayout
                {
                    LayoutDirection = UiLayoutDirection.Horizontal,
                    ItemSpacing = 3,
                    ItemJustification = UiItemJustification.Auto
                };

                // Not editable, so only the listed operations can be chosen. The 15-pixel left
                // padding indents the combo inside its strip.
                m_SelectMethodComboBox = new UiRibbonComboBox(Guid.NewGuid().ToString()) { DisplaySize = new Size(150, 20), DropDownSize = new Size(150, 160), Padding = new System.Windows.Forms.Padding(15, 0, 0, 0), Editable = false };
                m_SelectMethodComboBox.SelectedItemChanged += new EventHandler(m_SelectMethodComboBox_SelectedItemChanged);

                selectionTools.RibbonChunkItems.Add(m_SelectMethodComboBox);

                RibbonChunkItem.RibbonChunkItems.Add(methodTools);
                RibbonChunkItem.RibbonChunkItems.Add(selectionTools);
            }
            #endregion
        }

        public override void OnToolActivated()
        {
            // Cleared here as well because InitMethodComboBox returns before clearing when a layer
            // is missing, which would otherwise leave stale entries.
            m_SelectMethodComboBox.RibbonChunkItems.Clear();
            PopulateUI();
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
            // Leaves the combo empty with no selection while the tool is inactive.
            m_SelectMethodComboBox.SelectedItem = null;
            m_SelectMethodComboBox.RibbonChunkItems.Clear();
        }

        void PopulateUI()
        {
            m_qm = Options.CurrentModel;
            InitMethodComboBox();
        }

        private void InitMethodComboBox()
        {
            
            // With either layer missing no operations are offered. The existing list is kept as it
            // is, not cleared.
            if (Options.PolygonLayerA == null || Options.PolygonLayerB == null)
                return;

            m_SelectMethodComboBox.RibbonChunkItems.Clear();
            
            // Intersection is offered when at least one layer has content. The other four
            // operations need both layers to be non-empty. For example, if A has polygons and B is
            // empty, only Intersection is listed. Union is never listed here.
            if (!Options.PolygonLayerA.IsEmpty() || !Options.PolygonLayerB.IsEmpty())
            {
                m_SelectMethodComboBox.RibbonChunkItems.Add(new UiRibbonGalleryButton(PolygonOverlayToolOptions.getBooleanOperationText(Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.Intersection), Guid.NewGuid().ToString()) { Stretch = true });
            }

            if (!Options.PolygonLayerA.IsEmpty() && !Options.PolygonLayerB.IsEmpty())
            {
                m_SelectMethodComboBox.RibbonChunkItems.Add(new UiRibbonGalleryButton(PolygonOverlayToolOptions.getBooleanOperationText(Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.Difference), Guid.NewGuid().ToString()) { Stretch = true });
                m_SelectMethodComboBox.RibbonChunkItems.Add(new UiRibbonGalleryButton(PolygonOverlayToolOptions.getBooleanOperationText(Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.MaskedDifference), Guid.NewGuid().ToString()) { Stretch = true });
                m_SelectMethodComboBox.RibbonChunkItems.Add(new UiRibbonGalleryButton(PolygonOverlayToolOptions.getBooleanOperationText(Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.FillOut), Guid.NewGuid().ToString()) { Stretch = true });
                m_SelectMethodComboBox.RibbonChunkItems.Add(new UiRibbonGalleryButton(PolygonOverlayToolOptions.getBooleanOperationText(Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.ReverseFillOut), Guid.NewGuid().ToString()) { Stretch = true });
            }
        }

        #region Combo Events

        /// <summary>
        /// Turns the picked entry's text back into an operation value and stores it in the options.
        /// </summary>
        void m_SelectMethodComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            m_Updating = true;
            try
            {
                UiRibbonChunkItem method = m_SelectMethodComboBox.SelectedItem;
                if (method != null)
                {
                    PolygonOverlayToolOptions tempOption = Options;

                    // Re-enabled on every pick because setMethodIcon disables the button for an
                    // operation without its own image.
                    m_booleanMethod.Enabled = true;
                    // tempOption is the same options object, so this sets
                    // Options.BooleanOperation. The mapping relies on the entry text being exactly
                    // the text that getBooleanOperationText produced.
                    tempOption.BooleanOperation = PolygonOverlayToolOptions.getBooleanOperationValue(method.Text);
                    setMethodIcon(Options.BooleanOperation);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Chooses the button image for each known operation. Union keeps the generic image and
        /// leaves the enabled state unchanged. Any other value also gets the generic image but
        /// disables the button.
        /// </summary>
        private void setMethodIcon(Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation method)
        {
            if (method == Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.Union)
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_32;
            }
            else if (method == Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.Intersection)
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_M4_32;
            }
            else if (method == Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.Difference)
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_M2_32;
            }
            else if (method == Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.MaskedDifference)
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_M3_32;
            }
            else if (method == Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.FillOut)
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_M5_32;
            }
            else if (method == Cyvovo.Novapoint.Core.IO.PolygonBooleanOperation.ReverseFillOut)
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_M6_32;
            }
            else
            {
                m_booleanMethod.Image = RibbonResources.PolygonOverlay_32;
                m_booleanMethod.Enabled = false;
            }


        }

        #endregion Events
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(PolygonOverlayToolOptions);
            }
        }

        public new PolygonOverlayToolOptions Options
        {
            get { return (PolygonOverlayToolOptions)base.Options; }
            set { base.Options = value; }
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
        }

        /// <summary>
        /// Rebuilds the list before reselecting, because a change to layer A or B can add or remove
        /// operations.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            InitMethodComboBox();
            UpdateUI();
        }

        /// <summary>
        /// Resets the selection and text, then selects every entry whose text equals the current
        /// operation's text and enables the button. If no entry matches, the combo stays blank
        /// while the icon still reflects the stored operation.
        /// </summary>
        private void UpdateUI()
        {
            PolygonOverlayToolOptions tempOption = Options;
            if (m_Updating) return;
            // These resets run before m_Updating is set. Any selection event they raise reaches
            // the handler with a null item, which it ignores.
            m_SelectMethodComboBox.SelectedItem = null;
            m_SelectMethodComboBox.Text = string.Empty;
            setMethodIcon(Options.BooleanOperation);
            m_Updating = true;
            try
            {
                foreach (UiRibbonChunkItem method in m_SelectMethodComboBox.RibbonChunkItems)
                {
                    if (method.Text == Options.getBooleanOperationText())
                    {
                        m_SelectMethodComboBox.SelectedItem = method;
                        m_booleanMethod.Enabled = true;
                        setMethodIcon(Options.BooleanOperation);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures while reselecting are swallowed and logged only at debug level.
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("ComboBox not updated - " + e.Message, m_Updating);
            }
            finally
            {
                m_Updating = false;
            }
        }
        
        #region Log
        /// <summary>
        /// Created on first access and shared by all instances of this control through static
        /// fields.
        /// </summary>
        private static log4net.ILog m_Log = null;
        private static log4net.ILog Log
        {
            get
            {
                return m_Log ?? (m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        private static IUserLog m_UserLog;
        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion



        
    }
    #endregion
}
