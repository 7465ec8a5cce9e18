using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core;
using System.Linq;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering;
using System.Reflection;
using Cyvovo.Novapoint.Core.Network;
using System.Linq.Expressions;
using log4net;
using Cyvovo.Core.Interaction;
using Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using Cyvovo.Novapoint.Core.LinearReferences;

using InteractionTool = Cyvovo.Novapoint.Core.InteractionTool;
using Binder = Cyvovo.Novapoint.Core.Binder;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
    /// <summary>
    /// Most public members forward to m_segmentEditor; the explicit interface methods handle Escape
    /// key filtering and reactions to application selection changes.
    /// </summary>
    public class LinkSequenceControl : UserControl, IMessageFilter, ISelectionChangeListener, IEditor, ITraseTool
    {
        /// <summary>
        /// Win32 message id for a key press, compared in PreFilterMessage.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// Owning view; supplies the sticky-editor flag, object-pick requests and the switch to the
        /// feature view, so it must be set through View before those handlers run.
        /// </summary>
        private SegmentEditorView m_view;
        /// <summary>
        /// These setting menu items are built in the constructor rather than by the designer, so
        /// they outlive OnSettings clearing m_settingMenu and keep their click handlers; OnSettings
        /// re-adds them on each opening.
        /// </summary>
        ToolStripMenuItem m_mniShowLink;
        ToolStripMenuItem m_mniShowFLA;
        ToolStripMenuItem m_mniHideHistoricalFeature;
        ToolStripMenuItem m_mniShowPositionAsMeter;
        ToolStripMenuItem m_mniDoesNotShowDividerBetweenLinkSeq;
        ToolStripMenuItem m_mniShowObjectStateIcon;

        private ToolStripEx m_toolBar;
        private TableLayoutPanel m_layout;
        private ToolStripButton m_btnDefinedFeatures;
        private Label m_lblRowCount;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton m_btnApply;
        private FlowLayoutPanel flowLayoutPanel1;
        private ToolTip m_tooltipAddLink;
        private ToolStripButton m_btnEditLocationAttr;
        private ToolStripButton m_btnAddFeature;
        /// <summary>
        /// Rebuilt from scratch each time OnSettings runs; the two designer items placed here are
        /// cleared at that point.
        /// </summary>
        private ContextMenuStrip m_settingMenu;
        private ToolStripMenuItem item1ToolStripMenuItem;
        private ToolStripMenuItem item2ToolStripMenuItem;
        private ContextMenuStrip m_linkSectionMenu;
        private ToolStripMenuItem appendToExistingSectionToolStripMenuItem;
        private ToolStripButton m_btbSwapView;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem newRouteByQueryToolStripMenuItem;
        private ToolStripButton m_btnPutHistorical;
        private ToolStripSplitButton m_btnDefinedRefLinkSection;
        private ToolStripButton m_btnLockSelection;
        private ToolStripButton m_btnGotoFView;
        private ToolStripButton m_btnAutoNumber;
        private ToolStripButton m_btnCorrectVersion;
        private ToolStripMenuItem selectionToolStripMenuItem;
        /// <summary>
        /// Its Tag holds a bool guard that is true while UpdateStatus sets the selection in code,
        /// so OnSelectItemChanged does not reload the grid for that change.
        /// </summary>
        private ToolStripComboBox m_cbAttrTypeList;
        private ToolStripButton m_btnBack;
        private ToolStripLabel m_lblMotherFeatureInfo;
        /// <summary>
        /// Serves both as the input box for SLRS route definitions and as a list of recently used
        /// ones, showing a gray placeholder when idle.
        /// </summary>
        private ToolStripComboBox m_cbRouteDefBySLRS;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem deleteLinklinkSequenceToolStripMenuItem;
        private ToolStripMenuItem emptySelectionSetToolStripMenuItem;
        private ToolStripButton m_btnNewVersion;
        private ToolStripMenuItem m_mniAddNewLinkFromModel;
        private ToolStripSplitButton m_btnAddLink;
        private ToolStripMenuItem addLinkSequenceToolStripMenuItem;
        private ToolStripMenuItem addRouteFromMapToolStripMenuItem;
        private ToolStripButton m_btnDivRowByStationNumber;

        public LinkSequenceControl()
        {
            // Designer controls are built first so m_layout exists before the grid is placed in
            // its second row.
            this.InitializeComponent();
            this.SuspendLayout();
            // The selection guard starts released so the first user choice in the attribute-type
            // combo is handled.
            m_cbAttrTypeList.Tag = false;
            m_segmentEditor = new SegmentEditorControl();
            m_segmentEditor.Dock = DockStyle.Fill;
            m_segmentEditor.BorderStyle = BorderStyle.None;
            m_segmentEditor.HideToolBar();
            m_segmentEditor.Settings = LinkSeqSettingManager.Instance.CurrentSetting;
            // The grid sits in row 1 under the toolbar row and spans every column of the layout.
            m_layout.Controls.Add(m_segmentEditor, 0, 1);
            m_layout.SetColumnSpan(m_segmentEditor, m_layout.ColumnCount);

            // Placeholder text in gray; OnUserBeginEditSLRSQuery clears it on entry and
            // UpdateStatus restores it when no SLRS load is running.
            m_cbRouteDefBySLRS.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.EnterSRLSquery;
            m_cbRouteDefBySLRS.ForeColor = SystemColors.GrayText;

            this.ResumeLayout();

            // The grid raises this after its own changes, so toolbar and status follow edits made
            // inside the grid.
            m_segmentEditor.NeedUpdateStatus += this.OnNeedUpdateStatus;

            // Each Checked state is seeded here from the current setting or a manager flag;
            // OnSettings reads them again before every display, since the values can change
            // elsewhere.
            m_mniShowLink = new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ShowLink);
            m_mniShowLink.Checked = m_segmentEditor.Settings.IncludeLink;
            m_mniShowLink.Click += this.OnShowLinkChanged;

            m_mniDoesNotShowDividerBetweenLinkSeq = new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ShowDividerBetweenLinkSeq);
            m_mniDoesNotShowDividerBetweenLinkSeq.Checked = m_segmentEditor.DoesNotMergeCellOverLinkSeq;
            m_mniDoesNotShowDividerBetweenLinkSeq.Click += this.OnShowLinkSeqDivider;

            m_mniShowObjectStateIcon = new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ShowObjectStateIcon);
            m_mniShowObjectStateIcon.Checked = m_segmentEditor.ShowObjectStateIcon;
            m_mniShowObjectStateIcon.Click += this.OnShowObjectStateIcon;

            m_mniShowFLA = new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ShowFeatureLA);
            m_mniShowFLA.Checked = LinkSeqSettingManager.Instance.ShowSLRS;
            m_mniShowFLA.Click += this.OnShowFeatureLocAttribute;

            m_mniHideHistoricalFeature = new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.HideHistoricalFeature);
            m_mniHideHistoricalFeature.Checked = m_segmentEditor.Settings.HideHistoricalFeature;
            m_mniHideHistoricalFeature.Click += this.OnHideHistoricalFeature;

            m_mniShowPositionAsMeter = new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ShowPositionAsMeter);
            m_mniShowPositionAsMeter.Checked = LinkSeqSettingManager.Instance.ShowPositionAsMeter;
            m_mniShowPositionAsMeter.Click += this.OnShowPositionAsMeter;
        }

        private void OnNeedUpdateStatus(UpdateUIFlag flags)
        {
            // Flags are tested bitwise, so one notification can request both refreshes; the status
            // pass runs before the button pass.
            if ((flags & UpdateUIFlag.UpdateStatus) == UpdateUIFlag.UpdateStatus)
                this.UpdateStatus();
            if ((flags & UpdateUIFlag.UpdateUI) == UpdateUIFlag.UpdateUI)
                this.UIUpdate();
        }

        /// <summary>
        /// Refreshes the row-count label, the mother-mode widgets and the SLRS placeholder from the
        /// grid's current state. Pass false to keep the attribute-type combo as it is, as
        /// OnSelectItemChanged does after the user has just chosen from it.
        /// </summary>
        private void UpdateStatus(bool updateAttrTypeList = true)
        {
            QuadriFeatureItem motherFeature = m_segmentEditor.MotherFeature;
            string str = string.Empty;
            // The first two grid rows are not counted: RowCount 5 shows 3 rows, and a RowCount of
            // 2 or less shows 0.
            if (m_segmentEditor.RowCount > 2)
                str = string.Format("{0} {1}", m_segmentEditor.RowCount - 2, Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Rows);
            else
                str = String.Format("0 {0}", Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Rows);
            // Mother mode shows the back and add-link buttons and the mother feature label, and
            // hides swap view and route definition.
            if (motherFeature != null)
            {
                m_btnAddLink.Visible = true;
                m_btnBack.Visible = true;

                // Back is enabled only while the grid has a step it can return to.
                m_btnBack.Enabled = m_segmentEditor.CanGoBack();
                m_btbSwapView.Visible = false;
                m_btnDefinedRefLinkSection.Visible = false;
                m_lblMotherFeatureInfo.Visible = true;
                m_lblMotherFeatureInfo.Text = motherFeature.ToString();

                // The combo is refilled with the association list types the mother feature offers,
                // and the one currently shown is selected by matching attribute type Id.
                if (updateAttrTypeList)
                {
                    m_cbAttrTypeList.Visible = true;

                    m_cbAttrTypeList.Items.Clear();
                    m_cbAttrTypeList.Items.AddRange(m_segmentEditor.GetAllMotherAssocListType().ToArray());
                    foreach (object it in m_cbAttrTypeList.Items)
                    {
                        if ((it as QuadriAttributeType).Id == m_segmentEditor.MotherAssocListType.Id)
                        {
                            // Guard on while selecting in code so SelectedIndexChanged does not
                            // trigger a second load of the same list.
                            m_cbAttrTypeList.Tag = true;
                            m_cbAttrTypeList.SelectedItem = it;
                            m_cbAttrTypeList.Tag = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Without a mother feature the reverse set of controls is shown.
                m_btnBack.Visible = false;
                m_cbAttrTypeList.Visible = false;
                m_btnAddLink.Visible = false;
                m_btbSwapView.Visible = true;
                m_btnDefinedRefLinkSection.Visible = true;
                m_lblMotherFeatureInfo.Visible = false;
            }
            m_lblRowCount.Text = str;

            // Skipped while an SLRS query is loading so the typed query text stays visible
            // afterwards.
            if (!m_inDefineBySLRS)
            {
                m_cbRouteDefBySLRS.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.EnterSRLSquery;
                m_cbRouteDefBySLRS.ForeColor = SystemColors.GrayText;
            }

        }

        /// <summary>
        /// Returns true when the grid holds at least one row beyond the first two. A change caused
        /// by this grid's own selection returns true at once without reloading.
        /// </summary>
        bool ISelectionChangeListener.CurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_segmentEditor.ObjectSelectedByThisControl)
                return true;
            // A pending pick from OnAddExistingRefLink appends the selected links to the mother
            // feature's list instead of replacing the grid, then drops the pick mode and clears
            // SelectManager's selection condition.
            if (m_isAddRefLinkMode)
            {
                m_segmentEditor.AppendLinkFromSelection(null);
                m_isAddRefLinkMode = false;
                SelectManager.Instance.SelectCondition = null;
            }
            else
                m_segmentEditor.LoadFromSelection(false, null, m_view.IsStickyActiveEditor);
            UpdateStatus();
            return m_segmentEditor.RowCount > 2;
        }

        private void OnSelectFeatureTypeAndAttributeType(object sender, EventArgs e)
        {
        }

        private void OnDefineRefLinkSection(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts the locational edit tool on the feature in the plan window. Returns early when
        /// the feature has no model or the zoom call yields null, so no tool is activated for an
        /// object that could not be shown.
        /// </summary>
        protected void EditFeatureInPlanWindow(QuadriFeatureItem feature)
        {
            QuadriModel model = feature.Model;
            if (model == null)
                return;

            if (UtilFunc.ZoomToObjInPlanWindow(feature) == null)
                return;

            ToolManager toolMgr = ApplicationBase.Instance.ToolManager;
            ComprehensiveTool ct = toolMgr.ActiveComprehensiveTool;

            // Interaction tools of the active comprehensive tool that have no model yet receive
            // this one; tools already bound keep theirs.
            foreach (InteractionTool it in ct.Tools.OfType<InteractionTool>())
            {
                if (it.CurrentModel == null)
                    it.CurrentModel = model;
            }

            string s_toolName = "Beldalio.Core.UI.SegmentEditor.EditFeature";
            // The tool is looked up by name once and cached; if the tool manager has none, it is
            // created with a controller dated now and registered, so later calls reuse the same
            // instance.
            if (m_editObjectTool == null)
            {
                m_editObjectTool = toolMgr.Find(s_toolName) as InteractionTool;
                if (m_editObjectTool == null)
                {
                    EditLocationalObjectInteractionController eloic =
                        new EditLocationalObjectInteractionController(new QuadriDateTime(DateTime.Now));
                    eloic.ReferenceFeatureTypeId = 0;
                    m_editObjectTool = new InteractionTool(s_toolName, Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.EditFeatureToolModus, eloic);
                    m_editObjectTool.IsActiveChanged += M_editObjectTool_IsActiveChanged;
                    toolMgr.Add(m_editObjectTool);
                }
            }

            // Per-call state: the controller is pointed at this feature, model and project with a
            // fresh modification timestamp, because the cached tool may last have served another
            // feature.
            EditLocationalObjectInteractionController editObjectInteraction = m_editObjectTool.InteractionController as EditLocationalObjectInteractionController;
            m_editObjectTool.CurrentModel = model;
            editObjectInteraction.Parent = feature;
            editObjectInteraction.ModifyDate = new QuadriDateTime(DateTime.Now);
            editObjectInteraction.CurrentModel = model;
            editObjectInteraction.CurrentProject = model.Project;
            // The intersection distance is set to 12 before activation; DefineRefLinkSection and
            // OnDivideRowByStationNumber use the same value.
            OsgEditionHelper.SetIntersectionDistance(12d);
            NetworkToolIntegrator.Ins.ActivateEditLocationalObjectTool(toolMgr, m_editObjectTool, feature);
        }

        private void M_editObjectTool_IsActiveChanged(object sender, EventArgs e)
        {
        }

        private void OnFeatureCreated(QuadriFeatureItem feature, DataGridViewCell cell)
        {
            // A newly created feature is opened straight away for locational editing.
            EditFeatureInPlanWindow(feature);
        }

        private void OnAutoNumber(object sender, EventArgs e)
        {
            // Marks the selection as locked, both the flag and the button image, before handing
            // numbering to the grid.
            m_isLockSelection = true;
            m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.locked;
            m_segmentEditor.OnAutoNumber(sender, e);
        }

        private void OnApply(object sender, EventArgs e)
        {
            QuadriFeatureSet features = m_segmentEditor.Features;
            // Nothing happens without a loaded feature set.
            if (features == null)
                return;

            // Features are validated against the current time with messages going to the grid's
            // user log; on failure nothing is applied. After a successful apply the grid reloads
            // without the removed-object check.
            if (UtilFunc.Validate(features, DateTime.Now, SegmentEditorControl.UserLog))
            {
                m_segmentEditor.OnApply(sender, e);
                m_segmentEditor.Reload(false);

            }
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // Only Escape during an in-grid edit is consumed, by returning true; every other
            // message passes on.
            if (m.Msg == WM_KEYDOWN)
            {
                if (m.WParam == new IntPtr((int)Keys.Escape) && m_segmentEditor.IsInEditMode)
                {
                    m_segmentEditor.CancelEdit();
                    return true;
                }
            }
            return false;
        }

        public string Title
        {
            get
            {
                // The model comes from the loaded net elements, falling back to the binder's
                // active model when none are loaded.
                QuadriModel model = NetElements?.Model;
                if (model == null)
                    model = Binder.Current?.ActiveModel;
                // Captions are chosen by permission in priority order: feature edit, then link
                // edit, then read-only; each level has a separate child-table caption when a
                // mother feature is loaded.
                if (TransactionManager.Ins.CanEditFeature(this, model))
                {
                    if (m_segmentEditor.MotherFeature != null)
                        return Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ChildLinkSeqTable_Edit;
                    return Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SegmentEditorObjects_Edit;
                }
                if (TransactionManager.Ins.CanEditLink(this, model))
                {
                    if (m_segmentEditor.MotherFeature != null)
                        return Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ChildLinkSeqTable_Edit;
                    return Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SegmentEditorNetwork_Edit;
                }
                if (m_segmentEditor.MotherFeature != null)
                    return Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ChildLinkSeqTable_View;
                return Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.LinkSequenceTable_View;
            }
        }

        public void UIUpdate()
        {
            // The divide-by-station button depends only on loaded net elements, so it is decided
            // before the fallback to the data manager's active model.
            QuadriModel model = NetElements?.Model;
            m_btnDivRowByStationNumber.Enabled = model != null;
            if (model == null)
                model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // With feature-edit permission every edit button is shown, each enabled by the grid's
            // matching capability check.
            if (TransactionManager.Ins.CanEditFeature(this, model))
            {
                m_toolBar.SuspendLayout();

                m_btnAddFeature.Visible = true;
                m_btnAddFeature.Enabled = m_segmentEditor.CanCreateFeatureFromSelection();

                m_btnCorrectVersion.Visible = true;
                m_btnCorrectVersion.Enabled = m_segmentEditor.CanCorrectVersionFromSelection();

                m_btnNewVersion.Visible = true;
                m_btnNewVersion.Enabled = m_segmentEditor.CanCreateNewVersionFromSelection();

                m_btnEditLocationAttr.Visible = true;
                m_btnEditLocationAttr.Enabled = m_segmentEditor.CanEditLocation();

                m_btnPutHistorical.Visible = true;
                m_btnPutHistorical.Enabled = m_segmentEditor.CanPutFeatureToHistorical();

                m_btnAutoNumber.Visible = true;
                m_btnAutoNumber.Enabled = m_segmentEditor.CanEditNumbering();

                m_toolBar.ResumeLayout();

                // The grid's lock mode is copied into the local flag only when it is on; an
                // unlocked grid leaves the flag and image untouched.
                if (m_segmentEditor.IsLockMode())
                {
                    m_isLockSelection = m_segmentEditor.IsLockMode();
                    m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.locked;
                }
            }
            else if (TransactionManager.Ins.CanEditLink(this, model))
            {
                // With link-edit permission only, new feature and auto-numbering are hidden, and
                // location editing stays visible but disabled.
                m_toolBar.SuspendLayout();
                m_btnAddFeature.Visible = false;

                m_btnCorrectVersion.Visible = true;
                m_btnCorrectVersion.Enabled = m_segmentEditor.CanCorrectVersionFromSelection();

                m_btnNewVersion.Visible = true;
                m_btnNewVersion.Enabled = m_segmentEditor.CanCreateNewVersionFromSelection();

                m_btnEditLocationAttr.Visible = true;
                m_btnEditLocationAttr.Enabled = false;

                m_btnPutHistorical.Visible = true;
                m_btnPutHistorical.Enabled = m_segmentEditor.CanPutFeatureToHistorical();

                m_btnAutoNumber.Visible = false;

                m_toolBar.ResumeLayout();

                if (m_segmentEditor.IsLockMode())
                {
                    m_isLockSelection = m_segmentEditor.IsLockMode();
                    m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.locked;
                }
            }
            else
            {
                // Read-only: the two version buttons stay visible but disabled and the other edit
                // buttons are hidden.
                m_toolBar.SuspendLayout();
                m_btnAddFeature.Visible = false;

                m_btnCorrectVersion.Visible = true;
                m_btnCorrectVersion.Enabled = false;

                m_btnNewVersion.Visible = true;
                m_btnNewVersion.Enabled = false;

                m_btnEditLocationAttr.Visible = false;
                m_btnEditLocationAttr.Enabled = false;

                m_btnPutHistorical.Visible = false;
                m_btnPutHistorical.Enabled = false;

                m_btnAutoNumber.Visible = false;

                m_toolBar.ResumeLayout();
            }
            // The SLRS query box depends only on SLRS being enabled, not on permission.
            m_cbRouteDefBySLRS.Visible = SLRSManager.IsSLRSEnabled;
        }

        private void OnSelectItemChanged(object sender, EventArgs e)
        {
            // Ignored while UpdateStatus is setting the selection in code.
            if (m_cbAttrTypeList.Tag is bool && (bool)m_cbAttrTypeList.Tag)
                return;

            QuadriFeatureItem motherFeature = m_segmentEditor.MotherFeature;
            QuadriAttributeType type = m_cbAttrTypeList.SelectedItem as QuadriAttributeType;
            // Needs both a mother feature and a chosen type; the grid then reloads with that
            // association list, and UpdateStatus(false) avoids rebuilding the combo the user is
            // working in.
            if (motherFeature != null && type != null)
            {
                m_segmentEditor.LoadFromMotherFeature(motherFeature, type);
                UpdateStatus(false);
            }
        }

        private void OnEditLocationalAttribute(object sender, EventArgs e)
        {
            // Acts only when the grid's current object is a feature; any other kind of object is
            // ignored.
            QuadriFeatureItem feature = m_segmentEditor.CurrentObject as QuadriFeatureItem;
            if (feature != null)
            {
                EditFeatureInPlanWindow(feature);
            }
        }

        private void OnCreateNewFeature(object sender, EventArgs e)
        {
            // Locks the selection and then creates; the boolean result is dropped here, while
            // ProcessHotKey returns it.
            m_isLockSelection = true;
            m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.locked;
            this.CreateNewFeature();
        }

        /// <summary>
        /// Returns true only when permission, the grid's capability check and BeginEdit all succeed
        /// and the grid returns a new feature.
        /// </summary>
        private bool CreateNewFeature()
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            if (TransactionManager.Ins.CanEditFeature(this, model) && m_segmentEditor.CanCreateFeatureFromSelection())
            {
                if (TransactionManager.Ins.BeginEdit(this, model))
                {
                    try
                    {
                        return m_segmentEditor.CreateFeatureFromSelection() != null;
                    }
                    finally
                    {
                        // EndEdit runs in finally so the edit session closes even if creation
                        // throws; it receives the binder's active model as read at that moment.
                        TransactionManager.Ins.EndEdit(this, Binder.Current?.ActiveModel);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the settings drop-down on each click and shows it below, or above, the settings
        /// button. The model's catalogue standard is needed for filtering, so with no model the
        /// menu is not shown.
        /// </summary>
        private void OnSettings(object sender, EventArgs e)
        {
            var model = NetElements?.Model;
            if (model == null)
                model = Binder.Current?.ActiveModel;
            if (model == null)
                return;

            QuadriModel.Info info = model.Information;
            ModelInfo modelInfo = new ModelInfo(info.FeatureCatalogueStandard, info.FeatureCatalogueVersion);

            m_settingMenu.Items.Clear();

            // Predefined settings are listed only when their task tag matches the active tool's
            // tag and their standard matches the model's; an empty tag or standard matches
            // anything.
            foreach(var it in LinkSeqSettingManager.Instance.PredefinedSettings)
            {
                if (!String.IsNullOrEmpty(it.Value.TaskTagInfo) && 
                    !it.Value.TaskTagInfo.Equals(NetworkToolIntegrator.Ins.FindActiveToolTag()))
                    continue;
                if (!String.IsNullOrEmpty(it.Value.ModelInfoStandard) && !it.Value.ModelInfoStandard.Equals(info.FeatureCatalogueStandard))
                    continue;
                var item = new ToolStripMenuItem(it.Key);
                item.Tag = it.Value;
                item.Checked = LinkSeqSettingManager.Instance.IsCurrent(it.Value);
                item.Click += this.OnSettingSelected;
                m_settingMenu.Items.Add(item);
            }
            // A separator follows when the menu already has items and the predefined collection is
            // not empty.
            if (m_settingMenu.Items.Count > 0 && LinkSeqSettingManager.Instance.PredefinedSettings.Count > 0)
                m_settingMenu.Items.Add("-");

            // User settings pass the same two filters, checked in the other order.
            foreach (var it in LinkSeqSettingManager.Instance.Settings)
            {
                if (!String.IsNullOrEmpty(it.Value.ModelInfoStandard) && !it.Value.ModelInfoStandard.Equals(info.FeatureCatalogueStandard))
                    continue;
                if (!String.IsNullOrEmpty(it.Value.TaskTagInfo) && !it.Value.TaskTagInfo.Equals(NetworkToolIntegrator.Ins.FindActiveToolTag()))
                    continue;
                var item = new ToolStripMenuItem(it.Key);
                item.Tag = it.Value;
                item.Checked = LinkSeqSettingManager.Instance.IsCurrent(it.Value);
                item.Click += this.OnSettingSelected;
                m_settingMenu.Items.Add(item);
            }
            if (m_settingMenu.Items.Count > 0 && LinkSeqSettingManager.Instance.Settings.Count > 0)
                m_settingMenu.Items.Add("-");

            // The display toggles follow, each refreshed from current state because it may have
            // changed since the last opening.
            m_mniShowLink.Checked = m_segmentEditor.Settings.IncludeLink;
            m_settingMenu.Items.Add(m_mniShowLink);

            m_mniShowFLA.Enabled = SLRSManager.IsSLRSEnabled;
            // Show-FLA counts as checked only when SLRS is enabled, even if the manager flag is
            // set.
            m_mniShowFLA.Checked = LinkSeqSettingManager.Instance.ShowSLRS && m_mniShowFLA.Enabled;
            m_settingMenu.Items.Add(m_mniShowFLA);
            if(m_mniShowFLA.Checked)
            {   // m_mniShowLink is disable when m_mniShowFLA is checked
                // Only the menu mark is cleared; Settings.IncludeLink is left unchanged, though
                // OnSettingSelected later copies this unchecked mark into a newly chosen setting.
                m_mniShowLink.Checked = false;
                m_mniShowLink.Enabled = false;
            }
            else            
                m_mniShowLink.Enabled = true;          

            m_mniShowPositionAsMeter.Checked = LinkSeqSettingManager.Instance.ShowPositionAsMeter;
            // Position as meter is available only when links are shown and FLA is not; any other
            // combination disables it.
            m_mniShowPositionAsMeter.Enabled = m_mniShowLink.Checked && !m_mniShowFLA.Checked;
            m_settingMenu.Items.Add(m_mniShowPositionAsMeter);

            m_mniDoesNotShowDividerBetweenLinkSeq.Checked = m_segmentEditor.DoesNotMergeCellOverLinkSeq;
            m_settingMenu.Items.Add(m_mniDoesNotShowDividerBetweenLinkSeq);

            m_mniShowObjectStateIcon.Checked = m_segmentEditor.ShowObjectStateIcon;
            m_settingMenu.Items.Add(m_mniShowObjectStateIcon);

            m_mniHideHistoricalFeature.Checked = m_segmentEditor.Settings.HideHistoricalFeature;
            m_settingMenu.Items.Add(m_mniHideHistoricalFeature);

            m_settingMenu.Items.Add("-");
            m_settingMenu.Items.Add(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.CreateNewSetting).Click += this.OnNewSettingSelected;
            m_settingMenu.Items.Add(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ManageSetting).Click += this.OnManageSettingSelected;

            // The menu flips above the button when it would run past the bottom of the primary
            // screen's working area. Example: button at screen Y 900, menu height 300, working
            // height 1040; 1200 > 1040, so it opens at offset -300. Size is read after all items
            // have been added.
            Rectangle rc = m_btnDefinedFeatures.Bounds;
            Point pt = m_toolBar.PointToScreen(rc.Location);
            Size sz = m_settingMenu.Size;
            if (pt.Y + sz.Height > Screen.PrimaryScreen.WorkingArea.Height)
                m_settingMenu.Show(m_toolBar, new Point(rc.Left, -sz.Height));
            else
                m_settingMenu.Show(m_toolBar, new Point(rc.Left, rc.Height));
        }

        /// <summary>
        /// Makes the clicked setting current in both the manager and the grid, carries over the
        /// show-link mark from the menu, and reloads. Items without an EditorSettings tag do
        /// nothing.
        /// </summary>
        private void OnSettingSelected(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            EditorSettings setting = item?.Tag as EditorSettings;
            if (setting != null)
            {
                LinkSeqSettingManager.Instance.CurrentSetting = setting;
                m_segmentEditor.Settings = setting;
                m_segmentEditor.Settings.IncludeLink = m_mniShowLink.Checked;
                m_segmentEditor.Reload(false);
            }
        }

        private void OnManageSettingSelected(object sender, EventArgs e)
        {
            // Settings are saved after the dialog closes whatever its result, then the grid
            // reloads to pick up changes.
            ManageSettingForm frm = new ManageSettingForm();
            frm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);
            LinkSeqSettingManager.Instance.Save();
            m_segmentEditor.Reload(false);
        }

        /// <summary>
        /// Order: name dialog (Cancel stops here), a query form that fills a QuadriSelection,
        /// registration of the new setting with that selection, the model's standard and the active
        /// tool tag, then an editor on a copy of the current setting.
        /// </summary>
        private void OnNewSettingSelected(object sender, EventArgs e)
        {
            NewSettingForm frm = new NewSettingForm(false);
            if (frm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm) != DialogResult.OK)
                return;

            QuadriModel model = Binder.Current?.ActiveModel;
            if (model != null)
            {
                Cyvovo.Novapoint.Core.Tools.FeatureQueryForm qf = new Cyvovo.Novapoint.Core.Tools.FeatureQueryForm();
                FeatureQuerySetupArgs fqsa = new FeatureQuerySetupArgs(null, null, false, false, null);
                QuadriSelection qsel = new QuadriSelection();
                qf.Initialize(model, qsel, fqsa);
                qf.StartPosition = FormStartPosition.CenterParent;
                // The query form receives the new setting's name through its Tag.
                qf.Tag = frm.SettingName;
                qf.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);

                LinkSeqSettingManager.Instance.AddNewSetting(frm.SettingName, qsel, true, model.Information.FeatureCatalogueStandard,
                    NetworkToolIntegrator.Ins.FindActiveToolTag());

                EditorSettings current = LinkSeqSettingManager.Instance.CurrentSetting;
                // Editing a copy means Cancel leaves the current setting unchanged; on OK the copy
                // is written back into it and saved. The grid reloads either way once a model
                // exists.
                EditorSettings copy = new EditorSettings();
                EditorSettingsForm.CopySetting(ref copy, current);
                EditorSettingsForm settingsForm = new EditorSettingsForm(model, copy);
                settingsForm.StartPosition = FormStartPosition.CenterParent;
                if (settingsForm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm) == DialogResult.OK)
                {
                    EditorSettingsForm.CopySetting(ref current, settingsForm.CurrentSetting);
                    LinkSeqSettingManager.Instance.Save();
                }
                m_segmentEditor.Settings = LinkSeqSettingManager.Instance.CurrentSetting;
                m_segmentEditor.Reload(false);
            }
        }

        /// <summary>
        /// Static condition accepting only QuadriRefLink objects, shared by every instance; used
        /// alone for link-sequence picks and inside an AND group for add-link picks.
        /// </summary>
        private static BaseCondition m_selCondition = new ObjectItemInheritsFromTypeCondition(typeof(QuadriRefLink));
        private SegmentEditorControl m_segmentEditor = null;
        /// <summary>
        /// Route tool, resolved on first use by DefineRefLinkSection and kept afterwards.
        /// </summary>
        private CreateRouteFSMTool m_createRefLinkSectionTool = null;
        /// <summary>
        /// Edit tool, resolved on first use by EditFeatureInPlanWindow and kept afterwards.
        /// </summary>
        private InteractionTool m_editObjectTool = null;
        /// <summary>
        /// Set by OnAddExistingRefLink; the next pick result arriving through
        /// CurrentSelectionChanged or LoadFrom appends links instead of loading, then clears it.
        /// </summary>
        private bool m_isAddRefLinkMode = false;
        /// <summary>
        /// Set by DefineRefLinkSection, then read and cleared when the route tool reports back.
        /// </summary>
        private bool m_isAppendRefLinkSection = false;
        /// <summary>
        /// Local lock flag, kept in step with the lock button image by each handler that changes
        /// it.
        /// </summary>
        private bool m_isLockSelection = false;
        /// <summary>
        /// True only while OnEnterSLRSQuery loads a route, so UpdateStatus keeps the typed query
        /// text.
        /// </summary>
        private bool m_inDefineBySLRS = false;
        private IContainer components = null;

        /// <summary>
        /// Callback from the route tool. The result is cast directly, so it must be a
        /// CreateRouteOnNetworkInteractionResult. Without an active model nothing happens and the
        /// append flag stays as it was.
        /// </summary>
        private void OnDefineSectionInteractionResult(Cyvovo.Core.Interaction.InteractionResult interactionResult)
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            if (model != null)
            {
                CreateRouteOnNetworkInteractionResult result = (CreateRouteOnNetworkInteractionResult)interactionResult;
                // In mother mode the route is appended to the mother feature; otherwise it loads
                // or appends according to the flag stored when the tool was started.
                if (m_segmentEditor.MotherFeature != null)
                    m_segmentEditor.AppendRouteInMotherMode(model, result);
                else
                    m_segmentEditor.LoadFromRoute(model, result, m_isAppendRefLinkSection);
                m_isAppendRefLinkSection = false;
                UpdateStatus();
            }
        }

        /// <summary>
        /// Activates the route-picking tool; its result arrives later in
        /// OnDefineSectionInteractionResult, which reads the append flag stored here. The tool is
        /// found by its type's full name, or created with that callback and registered, then kept.
        /// </summary>
        private void DefineRefLinkSection(bool append)
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            if (model == null)
                return;

            ToolManager toolMgr = ApplicationBase.Instance.ToolManager;
            if (m_createRefLinkSectionTool == null)
            {
                string s_toolName = typeof(CreateRouteFSMTool).FullName;
                m_createRefLinkSectionTool = toolMgr.Find(s_toolName) as CreateRouteFSMTool;
                if (m_createRefLinkSectionTool == null)
                {
                    InteractionResultDelegate del = new InteractionResultDelegate(this.OnDefineSectionInteractionResult);
                    CreateRouteFSMInteractionController controller = new CreateRouteFSMInteractionController(del);

                    m_createRefLinkSectionTool = new CreateRouteFSMTool(s_toolName, Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.CreateRouteToolModus, controller);
                    toolMgr.Add(m_createRefLinkSectionTool);
                }
            }
            m_isAppendRefLinkSection = append;
            // Model and project are assigned on every call, since the active model may differ from
            // the one in use when the tool was first cached.
            m_createRefLinkSectionTool.CurrentModel = model;
            var ctrl = m_createRefLinkSectionTool.InteractionController;
            ctrl.CurrentProject = model.Project;
            OsgEditionHelper.SetIntersectionDistance(12d);
            NetworkToolIntegrator.Ins.ActivateFindRouteTool(toolMgr, m_createRefLinkSectionTool);
        }

        public QuadriNetElementSet NetElements
        {
            get
            {
                return m_segmentEditor.NetElements;
            }
        }

        public QuadriFeatureSet Features
        {
            get
            {
                return m_segmentEditor.Features;
            }
        }

        /// <summary>
        /// Reloads the grid and refreshes status; true asks the grid to check for removed objects.
        /// </summary>
        public void Reload(bool checkForRemoved = false)
        {
            m_segmentEditor.Reload(checkForRemoved);
            UpdateStatus();
        }

        private void OnShowLinkChanged(object sender, EventArgs e)
        {
            // Toggles the setting rather than the menu mark; OnSettings refreshes the mark from
            // the setting on its next opening.
            m_segmentEditor.Settings.IncludeLink = !m_segmentEditor.Settings.IncludeLink;
            m_segmentEditor.Reload(false);
        }

        private void OnShowLinkSeqDivider(object sender, EventArgs e)
        {
            // No reload is requested for this toggle or the state-icon one, unlike the link and
            // history toggles.
            m_segmentEditor.DoesNotMergeCellOverLinkSeq = !m_segmentEditor.DoesNotMergeCellOverLinkSeq;
        }

        private void OnShowObjectStateIcon(object sender, EventArgs e)
        {
            m_segmentEditor.ShowObjectStateIcon = !m_segmentEditor.ShowObjectStateIcon;
        }

        private void OnSwapView(object sender, EventArgs e)
        {
            // In mother mode the view opens the mother feature in its feature control; otherwise
            // the grid tries to switch to a mother view, and status is refreshed only if it did.
            if (m_segmentEditor.MotherFeature != null)
                m_view.LoadFeatureControlInMotherMode(m_segmentEditor.MotherFeature, m_segmentEditor.MotherAssocListType, true);
            else
            {
                if (m_segmentEditor.ChangeToMotherView())
                    UpdateStatus();
            }
        }

        private void OnTrackSelectionChanged(object sender, EventArgs e)
        {
            // Unlocking also clears the grid's lock mode and reloads from the current selection
            // without appending, so the grid reflects the selection at once.
            m_isLockSelection = !m_isLockSelection;
            if (m_isLockSelection)
                m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.locked;
            else
            {
                m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.unlocked;
                m_segmentEditor.IsLockMode(false);
                m_segmentEditor.LoadFromSelection(false, null, false);
            }
        }

        private void OnShowFeatureLocAttribute(object sender, EventArgs e)
        {
            // Changes the manager-wide flag rather than the current setting, then reloads.
            LinkSeqSettingManager.Instance.ShowSLRS = !LinkSeqSettingManager.Instance.ShowSLRS;
            m_segmentEditor.Reload(false);
        }

        private void OnHideHistoricalFeature(object sender, EventArgs e)
        {
            m_segmentEditor.Settings.HideHistoricalFeature = !m_segmentEditor.Settings.HideHistoricalFeature;
            m_segmentEditor.Reload(false);
        }

        private void OnShowPositionAsMeter(object sender, EventArgs e)
        {
            LinkSeqSettingManager.Instance.ShowPositionAsMeter = !LinkSeqSettingManager.Instance.ShowPositionAsMeter;
            // Only segment positions are updated; no full reload runs.
            m_segmentEditor.UpdateSegmentPosition();
        }

        private void OnSelectLinkSeq(object sender, EventArgs e)
        {
            // Asks the view for a pick limited to ref links, with this control as the requester.
            m_view.RequestSelectObjects(m_selCondition, this, true);
        }

        private void OnAppendSelectionSection(Object sender, EventArgs e)
        {
            DefineRefLinkSection(true);
        }

        private void OnRemoveSelectedLinkLinkSeqs(object sender, EventArgs e)
        {
            m_segmentEditor.RemoveSelectedLinkLinkSeqs();
        }

        private void OnEmptySelectionSet(object sender, EventArgs e)
        {
            // On anything but Yes the grid is left as it is; on Yes the loaded net elements are
            // cleared and the lock is released.
            if (VnMessageBox.Show(this, Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RemoveSelectionAsk,
                Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Warning,
                MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            m_segmentEditor.NetElements = null;
            m_isLockSelection = false;
            m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.unlocked;
        }

        private void OnNewRouteByQuery(Object sender, EventArgs e)
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            if (model != null)
            {
                // The query form fills qsel; the matching features in the model's task tree are
                // then loaded as a route, appending, whatever the dialog result.
                Cyvovo.Novapoint.Core.Tools.FeatureQueryForm qf = new Cyvovo.Novapoint.Core.Tools.FeatureQueryForm();
                FeatureQuerySetupArgs fqsa = new FeatureQuerySetupArgs(null, null, false, false, null);
                QuadriSelection qsel = new QuadriSelection();
                qf.Initialize(model, qsel, fqsa);
                qf.StartPosition = FormStartPosition.CenterParent;
                qf.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);
                QuadriFeatureSet set = model.Project.GetFeaturesBySelection(qsel, model.TaskTree, true);
                m_segmentEditor.LoadRouteFromFeatureSet(set,true);
                UpdateStatus();
            }
        }

        private void OnNewRouteBySLRS(Object sender, EventArgs e)
        {
            QuadriModel aModel = Binder.Current?.ActiveModel;
            if (aModel == null)
                return;

            LinearReferenceSystem lrs = SLRSManager.GetLinearReferenceSystem(aModel);
            if (lrs == null)
                return;

            SLRSInformationForm slrs = new SLRSInformationForm() { LRS = lrs };
            // Without extents from the dialog, a network route is searched between its from and to
            // positions and loaded only if found; with extents, they are loaded directly as a
            // section set. Both paths load in append mode.
            if(slrs.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm) == DialogResult.OK)
            {
                if(slrs.Extents == null)
                {
                    var result = RefLinkSectionLocationHelper.FindRoute(aModel, slrs.FromPosition.Id, slrs.FromPosition.Position, 
                        slrs.ToPosition.Id, slrs.ToPosition.Position);
                    if (result != null)
                    {
                        var route = new CreateRouteOnNetworkInteractionResult(result);
                        m_segmentEditor.LoadFromRoute(aModel, route, true);
                    }
                }
                else
                {
                    CreateRouteOnNetworkInteractionResult route = CreateRouteOnNetworkInteractionResult.CreateSectionSet(slrs.Extents);
                    m_segmentEditor.LoadFromRoute(aModel, route, true);
                }
                // UpdateStatus runs while m_inDefineBySLRS is false, so it first resets the box to
                // the placeholder; the route definition text is then written over it in normal
                // color and added to the recent list.
                UpdateStatus();
                m_cbRouteDefBySLRS.ForeColor = SystemColors.WindowText;
                m_cbRouteDefBySLRS.Text = slrs.RouteDef;
                AddToRecentlyRoute(slrs.RouteDef);
            }
        }

        public void OnAppendSubRoute(object p, System.EventArgs empty)
        {
            // Extends the loaded route with neighbouring ref links as the grid finds them.
            m_segmentEditor.AppendNeighborRefLinks();
        }

        /// <summary>
        /// Collects each ref link in the project flagged as new or locally new, as a whole-link
        /// positive section from 0 to 1 that is not excluded, and appends them to the grid as one
        /// route. Example: two new links give two sections 0..1; when none are found the grid and
        /// status are left untouched.
        /// </summary>
        private void OnAddNewLinkFromModel(object sender, EventArgs e)
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null)
                return;
            QuadriNetElementSet set = model.Project.GetCompleteNetElementSet();
            List<QuadriLocationRefLinkSection> segmentList = new List<QuadriLocationRefLinkSection>();
            for (int i = 0; i < set.Count; ++i)
            {
                QuadriRefLink refLink = set.GetItem(i) as QuadriRefLink;
                if (refLink == null)
                    continue;

                var flags = refLink.Flags;
                if (UtilFunc.IsLocalNew(flags) || UtilFunc.IsNew(flags))
                {
                    var seg = new QuadriLocationRefLinkSection
                    {
                        NetElementId = refLink.NetElementId,
                        Direction = QuadriDirection.Positive,
                        StartPosition = 0,
                        EndPosition = 1,
                        Exclude = false,
                    };
                    segmentList.Add(seg);
                }
            }
            if(segmentList.Count > 0)
            {
                CreateRouteOnNetworkInteractionResult route = CreateRouteOnNetworkInteractionResult.CreateSectionSet(segmentList);
                m_segmentEditor.LoadFromRoute(model, route, true);
                UpdateStatus();
            }
        }

        private void OnAddExistingRefLink(object sender, EventArgs e)
        {
            // Only in mother mode: arms m_isAddRefLinkMode and requests a pick that must satisfy
            // both conditions, the mother feature's model and the ref link type.
            if (m_segmentEditor.MotherFeature != null)
            {
                m_isAddRefLinkMode = true;
                GroupCondition gcond = new GroupCondition();
                gcond.Operator = BoolOperator.AND;
                gcond.SubConditions.Add(new ModelCondition(m_segmentEditor.MotherFeature.Model.ModelId));
                gcond.SubConditions.Add(m_selCondition);
                View.RequestSelectObjects(gcond, this, true);
            }
        }

        public List<NetElementSegment> NetElementSegmentList
        {
            get
            {
                return m_segmentEditor.GetNetElementSegments();
            }
        }

        public void EditorActivated()
        {
            // Activation refreshes the permission-dependent buttons; deactivation does nothing.
            this.UIUpdate();
        }

        public void EditorDeactivated()
        {
        }

        public SegmentEditorView View { get => m_view; set => m_view = value; }

        /// <summary>
        /// Returns false without loading when no association type is given and the feature cannot
        /// be a mother, or when the given type is not a feature association list. Otherwise loads,
        /// refreshes status and returns true.
        /// </summary>
        public bool LoadFromMotherMode(QuadriFeatureItem motherFeature, QuadriAttributeType assocType)
        {
            if (assocType == null)
            {
                if (!m_segmentEditor.CanBeMotherFeature(motherFeature))
                    return false;
            }
            else if (assocType.ValueType != QuadriAttributeValueType.FEATURE_ASSOC_LIST)
                return false;
            m_segmentEditor.LoadFromMotherFeature(motherFeature, assocType);
            UpdateStatus();
            return true;
        }

        private void OnPutHistorical(object sender, EventArgs e)
        {
            m_segmentEditor.PutFeatureToHistorical();
        }

        private void OnSwitchToFeatureMode(object sender, EventArgs e)
        {
            m_view.ActivateFeatureViewControl(true);
        }
        #region Delstrekning/Sekvens
        public bool IsLockSelection
        {
            get => m_isLockSelection;
        }

        /// <summary>
        /// Reorders the loaded route by walking the network from a base link with a SortingVisitor,
        /// with no dialog. Needs a route, with a message otherwise, and at least one net element.
        /// </summary>
        public void TopologySortingWithouUI(NumberingTool tool)
        {
            CreateRouteOnNetworkInteractionResult route = m_segmentEditor.Route;
            if (route == null)
            {
                VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.TopologgyNunberingNeedRoute);
                return;
            }

            QuadriNetElementSet netElementList = m_segmentEditor.NetElements;
            if (netElementList == null || netElementList.Count == 0)
                return;

            // The tool's own visitor is swapped out for the walk and restored in finally, even if
            // navigation throws.
            var visitor = tool.Visitor;
            try
            {
                SortingVisitor v = new SortingVisitor();
                tool.Visitor = v;

                // The base link is the first net element that is a QuadriRefLink; it stays null
                // when none is.
                QuadriRefLink baseLink = null;
                for (int i = 0; i < netElementList.Count; ++i)
                {
                    baseLink = netElementList.GetItem(i) as QuadriRefLink;
                    if (baseLink != null)
                        break;
                }
                // Base-link updating is on only for SetBaseRefLink and is turned off again before
                // the tree is built and walked.
                tool.Matcher.UpdateBaseRefLinkWhileNavigating = true;
                tool.Matcher.SetBaseRefLink(baseLink);

                // The base feature is the first feature on the base link whose VersionEndDate is
                // unset; if each has an end date, none is set.
                QuadriFeatureSet featureSet = tool.Options.GetFeatures(baseLink);
                for (int i = 0; i < featureSet.Count; ++i)
                {
                    QuadriFeatureItem feature = featureSet.GetItem(i);
                    if (!feature.VersionEndDate.HasValue)
                    {
                        tool.VisitCondition.SetBaseFeature(baseLink, feature);
                        break;
                    }
                }

                NetworkTree tree = new NetworkTree();
                TreeNavigator nav = new TreeNavigator();
                QuadriModel aModel = netElementList.Model;
                tool.Matcher.UpdateBaseRefLinkWhileNavigating = false;
                tree.BuildFromRoute(aModel, route.RefLinkSections, tool.Matcher);
                nav.Navigate(tree, tool.Options, tool.VisitCondition, tool.Visitor);

                // A null route from the visitor is logged under this method's name and the grid
                // keeps its rows; otherwise the sorted route replaces the grid content.
                CreateRouteOnNetworkInteractionResult route2 = v.MakeRoute();
                if(route2 == null)
                {
                    MethodBase meth = MethodBase.GetCurrentMethod();
                    ILog log = LogManager.GetLogger(meth.Name);
                    log.Error("Cannot sort");
                }
                else
                    m_segmentEditor.LoadFromRoute(aModel, route2, false);
            }
            finally
            {
                tool.Visitor = visitor;
            }
        }

        public void TopologySorting(NumberingTool tool)
        {
            // Same preconditions as the dialog-free sort, but the order comes from
            // TopologyOrderingForm, and the grid is replaced only when that dialog returns OK.
            CreateRouteOnNetworkInteractionResult route = m_segmentEditor.Route;
            if (route == null)
            {
                VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.TopologgyNunberingNeedRoute);
                return;
            }

            QuadriNetElementSet netElementList = m_segmentEditor.NetElements;
            if (netElementList == null || netElementList.Count == 0)
                return;

            QuadriModel model = netElementList.Model;

            TopologyOrderingForm frm = new TopologyOrderingForm(model, this, route.RefLinkSections, netElementList, tool);
            if (frm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm) == DialogResult.OK)
            {
                m_segmentEditor.LoadFromRoute(model, frm.SortingOrder.MakeRoute(), false);
            }
        }

        /// <summary>
        /// Runs the dialog-free sort with the Delstrekning tool; the next method does the same with
        /// Sekvens.
        /// </summary>
        public void DelstrekningTopologySorting()
        {
	        TopologySortingWithouUI(NumberingTool.Delstrekning);
        }
        public void SekvenskningTopologySorting()
        {
	        TopologySortingWithouUI(NumberingTool.Sekvens);
        }
        #endregion

        /// <summary>
        /// Preconditions in order: a route, a non-empty net element set, and link-edit permission
        /// for its model; a missing route or permission shows a message.
        /// </summary>
        public void OnTopologyNumbering(object sender, EventArgs e)
        {
            CreateRouteOnNetworkInteractionResult route = m_segmentEditor.Route;
            if (route == null)
            {
                VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.TopologgyNunberingNeedRoute);
                return;
            }

            QuadriNetElementSet netElementList = m_segmentEditor.NetElements;
            if (netElementList == null || netElementList.Count == 0)
                return;

            QuadriModel model = netElementList.Model;
            
            if(!TransactionManager.Ins.CanEditLink(this, model))
            {
                VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NeedObjectTool);
                return;
            }

            TopologyNumberingForm frm = new TopologyNumberingForm(model, this, route.RefLinkSections, netElementList);
            if (frm.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm) == DialogResult.OK)
            {
                // On OK the links the form changed are appended to the grid with the flag true; a
                // null map leaves the grid as it is.
                if (frm.UpdatedRefLinks != null)
                {
                    m_segmentEditor.AppendRefLinks(frm.UpdatedRefLinks.Values.ToList(), true);
                }
            }
        }

        private void OnNewFeatureVersion(object sender, EventArgs e)
        {
            m_segmentEditor.CreateNewFeatureVersionFromSelection();
        }

        private void OnCorrectFeatureVersion(object sender, EventArgs e)
        {
            // Locks the selection, then applies corrections per permission.
            m_isLockSelection = true;
            m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.locked;
            QuadriModel model = NetElements?.Model;
            if (model == null)
                model = Binder.Current?.ActiveModel;
            // The two permission checks are independent: with both rights the feature correction,
            // correction mode and link correction all run, in that order.
            if (TransactionManager.Ins.CanEditFeature(this, model))
            {
                m_segmentEditor.CorrectFeatureVersionFromSelection();
                m_segmentEditor.SetIsFeatureCorrectionMode(true);
                m_btnPutHistorical.Enabled = m_segmentEditor.CanPutFeatureToHistorical();
                // Location editing becomes available once feature correction mode is on.
                m_btnEditLocationAttr.Enabled = true;
            }
            if (TransactionManager.Ins.CanEditLink(this, model))
            {
                m_segmentEditor.CorrectLinkVersionFromSelection();
                m_btnPutHistorical.Enabled = m_segmentEditor.CanPutFeatureToHistorical();
            }
        }

        public void Reset()
        {
            m_segmentEditor.Reset();
        }

        public bool ObjModifiedByThisEditor
        {
            // True when the grid reports it has modified objects itself.
            get => m_segmentEditor.ObjModifiedByThisControl;
        }

        /// <summary>
        /// Finds a route between two points of the model's linear reference system, with the line
        /// identifier given by literal attribute values, and loads it into the grid. Returns when
        /// the model has no linear reference system.
        /// </summary>
        private void Test()
        {
            var model = Binder.Current?.ActiveModel;
            LinearReferenceSystem lrs = SLRSManager.GetLinearReferenceSystem(model);

            if (lrs == null)
                return;
            var list = lrs.FindAllUniqueLineIdentifiers();

            LinearReferenceQuery lrq = new LinearReferenceQuery();
            LineIdentifierQuery lineQuery = lrs.CreateLineIdentifierQuery();
            LineIdentifierDefinition lrsDef = lrs.LineIdentifierDefinition;
            List<LineIdentifierAttributeDefinition> attDefs = lrsDef.AttributeDefinitions;

            LineIdentifierValue value = null;

            // Only attribute definitions matching the listed feature and attribute type ids
            // receive a value in the line query.
            foreach (LineIdentifierAttributeDefinition def in attDefs)
            {
                if (def.FeatureTypeId == 915)
                {
                    switch (def.AttributeTypeId)
                    {
                        case 11276:
                            value = new EnumIdValue(19024);
                            break;
                        case 11278:
                            value = new EnumIdValue(19032);
                            break;
                        case 11277:
                            value = new IntegerValue(6);
                            break;
                    }
                }
                else if (def.FeatureTypeId == 916)
                {
                    switch (def.AttributeTypeId)
                    {
                        case 11281:
                            value = new IntegerValue(61);
                            break;
                    }
                }
                if (value != null)
                {
                    lineQuery.SetValue(def, value);
                    // Reset so a value set for one definition is not applied to the next.
                    value = null;
                }
            }

            // The first lookup uses offset 0 at both ends, the second uses 2500; each takes the
            // start of the first link extent of the first non-empty point reference it finds.
            lrq.LineIdentifierQuery = lineQuery;
            lrq.FromOffset = 0;
            lrq.ToOffset = 0;
            List<LinearReferenceSequence> fromSeq = lrs.FindLinearReferences(lrq);

            // Defaults when no point is found: ids stay 0, with positions 0 and 1.
            int fromLinkId = 0;
            double fromLinkPosition = 0;

            int toLinkId = 0;
            double toLinkPosition = 1;

            if (fromSeq != null && fromSeq.Count > 0)
            {
                foreach (LinearReferenceSequence seq in fromSeq)
                {
                    if (seq.IsEmpty)
                        continue;
                    if (!seq.IsPointReference)
                        continue;
                    var exts = seq.LinkExtents;
                    if (exts.Count > 0)
                    {
                        fromLinkId = exts[0].Id;
                        fromLinkPosition = exts[0].Start;
                        break;
                    }
                }
            }
            lrq.FromOffset = 2500;
            lrq.ToOffset = 2500;

            var toSeq = lrs.FindLinearReferences(lrq);

            if (toSeq != null && toSeq.Count > 0)
            {
                foreach (LinearReferenceSequence seq in toSeq)
                {
                    if (seq.IsEmpty)
                        continue;
                    if (!seq.IsPointReference)
                        continue;
                    var exts = seq.LinkExtents;
                    if (exts.Count > 0)
                    {
                        toLinkId = exts[0].Id;
                        toLinkPosition = exts[0].Start;
                        break;
                    }
                }
            }

            // A route is searched only when both ends were found, meaning both ids are non-zero;
            // it replaces the grid content.
            if (fromLinkId != 0 && toLinkId != 0)
            {
                var result = RefLinkSectionLocationHelper.FindRoute(model, fromLinkId, fromLinkPosition, toLinkId, toLinkPosition);
                if (result != null)
                {
                    var route = new CreateRouteOnNetworkInteractionResult(result);
                   m_segmentEditor.LoadFromRoute(model, route, false);
                }
            }
        }
        /// <summary>
        /// Both km-reference members pass straight through to the grid.
        /// </summary>
        public bool CanSplitKmReference(int sideTrackFtypeId, int sporSegTypeId)
        {
            return m_segmentEditor.CanSplitKmReference(sideTrackFtypeId, sporSegTypeId);
        }
        public void SplitKmReference(DateTime date, int sideTrackFtypeId, int sideTracKmAt, int sporSegTypeId, int sporSegFromKmAt, int sporSegToKmAt)
        {
            m_segmentEditor.SplitKmReference(date, sideTrackFtypeId, sideTracKmAt, sporSegTypeId, sporSegFromKmAt, sporSegToKmAt);
        }

        /// <summary>
        /// Entry point for picked objects. In add-link mode the objects are appended to the mother
        /// feature's list and the mode is cleared; otherwise they load, replacing or appending per
        /// the append flag, without the sticky flag.
        /// </summary>
        public void LoadFrom(IEnumerable<IObjectBase> objs, bool append)
        {
            // Unlike CurrentSelectionChanged, no selection condition is cleared and no status
            // refresh follows.
            if (m_isAddRefLinkMode)
            {
                m_segmentEditor.AppendLinkFromSelection(objs);
                m_isAddRefLinkMode = false;
            }
            else
                m_segmentEditor.LoadFromSelection(append, objs, false);
        }

        private void OnGoBack(object sender, EventArgs e)
        {
            // Steps back through the grid's history and refreshes status, including the back
            // button's enabled state.
            m_segmentEditor.GoBack();
            UpdateStatus();
        }
        private void OnUserBeginEditSLRSQuery(object sender, EventArgs e)
        {
            // On entry the gray placeholder is cleared; real text is selected whole so typing
            // replaces it. The text color turns normal either way.
            if (m_cbRouteDefBySLRS.Text == Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.EnterSRLSquery)
                m_cbRouteDefBySLRS.Text = string.Empty;
            else
                m_cbRouteDefBySLRS.SelectAll();
            m_cbRouteDefBySLRS.ForeColor = SystemColors.WindowText;
        }
        /// <summary>
        /// Adds the definition to the drop-down only if an identical, case-sensitive string is not
        /// already there, so the list keeps order of first use.
        /// </summary>
        private void AddToRecentlyRoute(string routeDef)
        {
            bool found = false;
            foreach(string s in m_cbRouteDefBySLRS.Items)
                if(s == routeDef)
                {
                    found = true;
                    break;
                }
            if (!found)
                m_cbRouteDefBySLRS.Items.Add(routeDef);
        }

        private void OnEnterSLRSQuery(object sender, KeyEventArgs e)
        {
            // Acts on Return only; other keys leave the box to normal typing.
            if (e.KeyCode != Keys.Return)
                return;

            QuadriModel aModel = ApplicationBase.DataManager.CurrentModelSet?.ActiveModel as QuadriModel;
            if (aModel == null)
                return;

            LinearReferenceSystem lrs = SLRSManager.GetLinearReferenceSystem(aModel);
            if (lrs == null)
                return;

            string errMsg = null;
            LinearReferenceQuery fromQuery = null;
            LinearReferenceQuery toQuery = null;
            string routeDef = m_cbRouteDefBySLRS.Text.Trim();
            // The trimmed text is parsed against the model's linear reference system; a failed
            // parse shows the empty-definition message when no error text came back, else the
            // parse error.
            if(!SLRSInformationForm.ParseQuery( lrs, routeDef, out errMsg, out fromQuery, out toQuery))
            {
                if(errMsg == null)
                    VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RouteDefEmpty);
                else
                    VnMessageBox.Show(string.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.UnableToParse, errMsg));
            }
            else
            {
                LinkPosition from = new LinkPosition();
                LinkPosition to = new LinkPosition();
                List<QuadriLocationRefLinkSection> extents;
                // On success the query goes into the recent list and the route loads in append
                // mode, searched between the two positions when no extents come back and otherwise
                // built from them. If the position lookup fails nothing is shown or loaded.
                if (SLRSInformationForm.FindPosition(lrs, fromQuery, ref from, toQuery, ref to, out extents))
                {
                    m_inDefineBySLRS = true;
                    AddToRecentlyRoute(routeDef);
                    if (extents == null)
                    {
                        var result = RefLinkSectionLocationHelper.FindRoute(aModel, from.Id, from.Position, to.Id, to.Position);
                        if (result != null)
                        {
                            var route = new CreateRouteOnNetworkInteractionResult(result);
                            m_segmentEditor.LoadFromRoute(aModel, route, true);
                        }
                    }
                    else
                    {
                        CreateRouteOnNetworkInteractionResult route = CreateRouteOnNetworkInteractionResult.CreateSectionSet(extents);
                        m_segmentEditor.LoadFromRoute(aModel, route, true);
                    }
                    UpdateStatus();
                    m_inDefineBySLRS = false;
                }
            }
        }

        /// <summary>
        /// Ctrl+F outside an in-grid edit creates a feature from the selection and returns whether
        /// that worked; any other key, or any key during an edit, returns false.
        /// </summary>
        public bool ProcessHotKey(Message m)
        {
            if (!m_segmentEditor.IsInEditMode)
            {
                if (m.WParam == new IntPtr((int)Keys.F))
                {
                    if (Control.ModifierKeys.HasFlag(Keys.Control))
                        return CreateNewFeature();
                }
            }
            return false;
        }

        public void CommitEdit()
        {
            m_segmentEditor.CommitEdit();
        }

        /// <summary>
        /// The grid's attribute header is row 1, one of the two rows UpdateStatus leaves out of the
        /// count.
        /// </summary>
        public int AttributeHeaderRowIndex => 1;

        public Control EditingControl => m_segmentEditor.EditingControl;

        public bool IsInEditing => m_segmentEditor.IsInEditMode;

        public void ActiveToolChanged()
        {
            m_segmentEditor.ActiveToolChanged();
        }

        /// <summary>
        /// Toggles the lock only outside an in-grid edit and returns whether it did.
        /// </summary>
        public bool ToggleLockSelection()
        {
            if (!m_segmentEditor.IsInEditMode)
            {
                OnTrackSelectionChanged(null, EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the correction only when not editing and the grid allows correcting the selection;
        /// returns whether it ran.
        /// </summary>
        public bool CorrectSelectedObject()
        {
            if (!m_segmentEditor.IsInEditMode && m_segmentEditor.CanCorrectVersionFromSelection())
            {
                OnCorrectFeatureVersion(null, EventArgs.Empty);
                return true;
            }
            return false;
        }

        public bool SelectColumnOfCurrentCell()
        {
            // Refused during an edit; otherwise the grid's own result is returned.
            if (!m_segmentEditor.IsInEditMode)
                return m_segmentEditor.Grid.SelectColumn(2 /* attribute value */);
            return false;
        }

        /// <summary>
        /// Starts the shared pick-point tool for the loaded net elements' model, with
        /// OnPickPointResult as its callback and the action set to finding a chainage value. Does
        /// nothing when no net elements are loaded.
        /// </summary>
        private void OnDivideRowByStationNumber(object sender, EventArgs e)
        {
            QuadriNetElementSet netElementList = m_segmentEditor.NetElements;
            if (netElementList == null)
                return;

            QuadriModel model = netElementList.Model;

            PickPointOnLinkSeqTool tool = SharedToolManager.Ins.EnsurePickPointOnLinkSeq(model, 12d,
                this.OnPickPointResult);
            tool.PickPointAction = PickPointOnLinkSeqTool.PickPointActionEnum.FindChainageValue;
            SharedToolManager.Ins.ActivateTool(tool);
        }

        /// <summary>
        /// The action is read back from the shared tool when the result arrives; only
        /// FindChainageValue is handled, and other results are ignored. When the grid refuses to
        /// split the row at the picked link and position, a message is shown.
        /// </summary>
        private void OnPickPointResult(Cyvovo.Core.Interaction.InteractionResult result)
        {
            PickPointOnLinkSeqResult pickResult = result as PickPointOnLinkSeqResult;
            if(pickResult != null)
            {
                switch (SharedToolManager.Ins.PickPointOnLinkSeq.PickPointAction)
                {
                    case PickPointOnLinkSeqTool.PickPointActionEnum.FindChainageValue:
                        if(!m_segmentEditor.DivideRowByStationNumber(pickResult.RefLink, pickResult.Position, true))
                            VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.PointOnNotSelectedLinkSeq);
                        break;
                }
            }
        }

        /// <summary>
        /// Disposes the component container, which owns the two context menus and the tooltip; the
        /// grid and toolbar, as child controls, are disposed through base.Dispose.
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
        /// Builds the layout with the toolbar in cell (0,0) and the row-count panel in (1,0), sets
        /// the toolbar item order and wires events, with texts and sizes taken from the resource
        /// file. The add-link split button and its first menu item both go to OnAddExistingRefLink,
        /// and both route-append items go to OnAppendSelectionSection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkSequenceControl));
            this.m_layout = new System.Windows.Forms.TableLayoutPanel();
            this.m_toolBar = new Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls.ToolStripEx();
            this.m_btnBack = new System.Windows.Forms.ToolStripButton();
            this.m_btnLockSelection = new System.Windows.Forms.ToolStripButton();
            this.m_btnDefinedRefLinkSection = new System.Windows.Forms.ToolStripSplitButton();
            this.m_linkSectionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appendToExistingSectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newRouteByQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniAddNewLinkFromModel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteLinklinkSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emptySelectionSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnAddLink = new System.Windows.Forms.ToolStripSplitButton();
            this.addLinkSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRouteFromMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnDivRowByStationNumber = new System.Windows.Forms.ToolStripButton();
            this.m_btnDefinedFeatures = new System.Windows.Forms.ToolStripButton();
            this.m_cbRouteDefBySLRS = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_btbSwapView = new System.Windows.Forms.ToolStripButton();
            this.m_btnGotoFView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_btnAddFeature = new System.Windows.Forms.ToolStripButton();
            this.m_btnNewVersion = new System.Windows.Forms.ToolStripButton();
            this.m_btnCorrectVersion = new System.Windows.Forms.ToolStripButton();
            this.m_btnEditLocationAttr = new System.Windows.Forms.ToolStripButton();
            this.m_btnPutHistorical = new System.Windows.Forms.ToolStripButton();
            this.m_btnAutoNumber = new System.Windows.Forms.ToolStripButton();
            this.m_btnApply = new System.Windows.Forms.ToolStripButton();
            this.m_cbAttrTypeList = new System.Windows.Forms.ToolStripComboBox();
            this.m_lblMotherFeatureInfo = new System.Windows.Forms.ToolStripLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.m_lblRowCount = new System.Windows.Forms.Label();
            this.m_tooltipAddLink = new System.Windows.Forms.ToolTip(this.components);
            this.m_settingMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.item1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.item2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_layout.SuspendLayout();
            this.m_toolBar.SuspendLayout();
            this.m_linkSectionMenu.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.m_settingMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            resources.ApplyResources(this.m_layout, "m_layout");
            this.m_layout.Controls.Add(this.m_toolBar, 0, 0);
            this.m_layout.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.m_layout.Name = "m_layout";
            // 
            // m_toolBar
            // 
            resources.ApplyResources(this.m_toolBar, "m_toolBar");
            this.m_toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.m_btnBack,
                this.m_btnLockSelection,
                this.m_btnDefinedRefLinkSection,
                this.m_btnAddLink,
                this.m_btnDivRowByStationNumber,
                this.m_btnDefinedFeatures,
                this.m_cbRouteDefBySLRS,
                this.toolStripSeparator1,
                this.m_btbSwapView,
                this.m_btnGotoFView,
                this.toolStripSeparator2,
                this.m_btnAddFeature,
                this.m_btnNewVersion,
                this.m_btnCorrectVersion,
                this.m_btnEditLocationAttr,
                this.m_btnPutHistorical,
                this.m_btnAutoNumber,
                this.m_btnApply,
                this.m_cbAttrTypeList,
                this.m_lblMotherFeatureInfo});
            this.m_toolBar.Name = "m_toolBar";
            // 
            // m_btnBack
            // 
            this.m_btnBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnBack.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.BackArrow;
            resources.ApplyResources(this.m_btnBack, "m_btnBack");
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.Click += new System.EventHandler(this.OnGoBack);
            // 
            // m_btnLockSelection
            // 
            this.m_btnLockSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnLockSelection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.unlocked;
            resources.ApplyResources(this.m_btnLockSelection, "m_btnLockSelection");
            this.m_btnLockSelection.Name = "m_btnLockSelection";
            this.m_btnLockSelection.Click += new System.EventHandler(this.OnTrackSelectionChanged);
            // 
            // m_btnDefinedRefLinkSection
            // 
            this.m_btnDefinedRefLinkSection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnDefinedRefLinkSection.DropDown = this.m_linkSectionMenu;
            this.m_btnDefinedRefLinkSection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Route_16;
            resources.ApplyResources(this.m_btnDefinedRefLinkSection, "m_btnDefinedRefLinkSection");
            this.m_btnDefinedRefLinkSection.Name = "m_btnDefinedRefLinkSection";
            this.m_btnDefinedRefLinkSection.ButtonClick += new System.EventHandler(this.OnSelectLinkSeq);
            // 
            // m_linkSectionMenu
            // 
            this.m_linkSectionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.selectionToolStripMenuItem,
                this.appendToExistingSectionToolStripMenuItem,
                this.newRouteByQueryToolStripMenuItem,
                this.m_mniAddNewLinkFromModel,
                this.toolStripSeparator3,
                this.deleteLinklinkSequenceToolStripMenuItem,
                this.emptySelectionSetToolStripMenuItem});
            this.m_linkSectionMenu.Name = "m_linkSectionMenu";
            resources.ApplyResources(this.m_linkSectionMenu, "m_linkSectionMenu");
            // 
            // selectionToolStripMenuItem
            // 
            this.selectionToolStripMenuItem.Name = "selectionToolStripMenuItem";
            resources.ApplyResources(this.selectionToolStripMenuItem, "selectionToolStripMenuItem");
            this.selectionToolStripMenuItem.Click += new System.EventHandler(this.OnSelectLinkSeq);
            // 
            // appendToExistingSectionToolStripMenuItem
            // 
            this.appendToExistingSectionToolStripMenuItem.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AddLink_16;
            this.appendToExistingSectionToolStripMenuItem.Name = "appendToExistingSectionToolStripMenuItem";
            resources.ApplyResources(this.appendToExistingSectionToolStripMenuItem, "appendToExistingSectionToolStripMenuItem");
            this.appendToExistingSectionToolStripMenuItem.Click += new System.EventHandler(this.OnAppendSelectionSection);
            // 
            // newRouteByQueryToolStripMenuItem
            // 
            this.newRouteByQueryToolStripMenuItem.Name = "newRouteByQueryToolStripMenuItem";
            resources.ApplyResources(this.newRouteByQueryToolStripMenuItem, "newRouteByQueryToolStripMenuItem");
            this.newRouteByQueryToolStripMenuItem.Click += new System.EventHandler(this.OnNewRouteByQuery);
            // 
            // m_mniAddNewLinkFromModel
            // 
            this.m_mniAddNewLinkFromModel.Name = "m_mniAddNewLinkFromModel";
            resources.ApplyResources(this.m_mniAddNewLinkFromModel, "m_mniAddNewLinkFromModel");
            this.m_mniAddNewLinkFromModel.Click += new System.EventHandler(this.OnAddNewLinkFromModel);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // deleteLinklinkSequenceToolStripMenuItem
            // 
            this.deleteLinklinkSequenceToolStripMenuItem.Name = "deleteLinklinkSequenceToolStripMenuItem";
            resources.ApplyResources(this.deleteLinklinkSequenceToolStripMenuItem, "deleteLinklinkSequenceToolStripMenuItem");
            this.deleteLinklinkSequenceToolStripMenuItem.Click += new System.EventHandler(this.OnRemoveSelectedLinkLinkSeqs);
            // 
            // emptySelectionSetToolStripMenuItem
            // 
            this.emptySelectionSetToolStripMenuItem.Name = "emptySelectionSetToolStripMenuItem";
            resources.ApplyResources(this.emptySelectionSetToolStripMenuItem, "emptySelectionSetToolStripMenuItem");
            this.emptySelectionSetToolStripMenuItem.Click += new System.EventHandler(this.OnEmptySelectionSet);
            // 
            // m_btnAddLink
            // 
            this.m_btnAddLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnAddLink.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addLinkSequenceToolStripMenuItem,
                this.addRouteFromMapToolStripMenuItem});
            this.m_btnAddLink.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AddLink_16;
            resources.ApplyResources(this.m_btnAddLink, "m_btnAddLink");
            this.m_btnAddLink.Name = "m_btnAddLink";
            this.m_btnAddLink.ButtonClick += new System.EventHandler(this.OnAddExistingRefLink);
            // 
            // addLinkSequenceToolStripMenuItem
            // 
            this.addLinkSequenceToolStripMenuItem.Name = "addLinkSequenceToolStripMenuItem";
            resources.ApplyResources(this.addLinkSequenceToolStripMenuItem, "addLinkSequenceToolStripMenuItem");
            this.addLinkSequenceToolStripMenuItem.Click += new System.EventHandler(this.OnAddExistingRefLink);
            // 
            // addRouteFromMapToolStripMenuItem
            // 
            this.addRouteFromMapToolStripMenuItem.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AddLink_16;
            this.addRouteFromMapToolStripMenuItem.Name = "addRouteFromMapToolStripMenuItem";
            resources.ApplyResources(this.addRouteFromMapToolStripMenuItem, "addRouteFromMapToolStripMenuItem");
            this.addRouteFromMapToolStripMenuItem.Click += new System.EventHandler(this.OnAppendSelectionSection);
            // 
            // m_btnDivRowByStationNumber
            // 
            this.m_btnDivRowByStationNumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnDivRowByStationNumber.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ChainageNumber;
            resources.ApplyResources(this.m_btnDivRowByStationNumber, "m_btnDivRowByStationNumber");
            this.m_btnDivRowByStationNumber.Name = "m_btnDivRowByStationNumber";
            this.m_btnDivRowByStationNumber.Click += new System.EventHandler(this.OnDivideRowByStationNumber);
            // 
            // m_btnDefinedFeatures
            // 
            this.m_btnDefinedFeatures.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnDefinedFeatures.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Settings_16;
            resources.ApplyResources(this.m_btnDefinedFeatures, "m_btnDefinedFeatures");
            this.m_btnDefinedFeatures.Name = "m_btnDefinedFeatures";
            this.m_btnDefinedFeatures.Click += new System.EventHandler(this.OnSettings);
            // 
            // m_cbRouteDefBySLRS
            // 
            this.m_cbRouteDefBySLRS.Name = "m_cbRouteDefBySLRS";
            resources.ApplyResources(this.m_cbRouteDefBySLRS, "m_cbRouteDefBySLRS");
            this.m_cbRouteDefBySLRS.Enter += new System.EventHandler(this.OnUserBeginEditSLRSQuery);
            this.m_cbRouteDefBySLRS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEnterSLRSQuery);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_btbSwapView
            // 
            this.m_btbSwapView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btbSwapView.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.ForwardArrow;
            resources.ApplyResources(this.m_btbSwapView, "m_btbSwapView");
            this.m_btbSwapView.Name = "m_btbSwapView";
            this.m_btbSwapView.Click += new System.EventHandler(this.OnSwapView);
            // 
            // m_btnGotoFView
            // 
            this.m_btnGotoFView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnGotoFView.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SwapView_16;
            resources.ApplyResources(this.m_btnGotoFView, "m_btnGotoFView");
            this.m_btnGotoFView.Name = "m_btnGotoFView";
            this.m_btnGotoFView.Click += new System.EventHandler(this.OnSwitchToFeatureMode);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // m_btnAddFeature
            // 
            this.m_btnAddFeature.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnAddFeature.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NewFeature_16;
            resources.ApplyResources(this.m_btnAddFeature, "m_btnAddFeature");
            this.m_btnAddFeature.Name = "m_btnAddFeature";
            this.m_btnAddFeature.Click += new System.EventHandler(this.OnCreateNewFeature);
            // 
            // m_btnNewVersion
            // 
            this.m_btnNewVersion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnNewVersion.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.VersionNew_16;
            resources.ApplyResources(this.m_btnNewVersion, "m_btnNewVersion");
            this.m_btnNewVersion.Name = "m_btnNewVersion";
            this.m_btnNewVersion.Click += new System.EventHandler(this.OnNewFeatureVersion);
            // 
            // m_btnCorrectVersion
            // 
            this.m_btnCorrectVersion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnCorrectVersion.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.VersionEdit_16;
            resources.ApplyResources(this.m_btnCorrectVersion, "m_btnCorrectVersion");
            this.m_btnCorrectVersion.Name = "m_btnCorrectVersion";
            this.m_btnCorrectVersion.Click += new System.EventHandler(this.OnCorrectFeatureVersion);
            // 
            // m_btnEditLocationAttr
            // 
            this.m_btnEditLocationAttr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnEditLocationAttr.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NetworkEditSmall_16;
            resources.ApplyResources(this.m_btnEditLocationAttr, "m_btnEditLocationAttr");
            this.m_btnEditLocationAttr.Name = "m_btnEditLocationAttr";
            this.m_btnEditLocationAttr.Click += new System.EventHandler(this.OnEditLocationalAttribute);
            // 
            // m_btnPutHistorical
            // 
            this.m_btnPutHistorical.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnPutHistorical.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NetworkPutHistorically_16;
            resources.ApplyResources(this.m_btnPutHistorical, "m_btnPutHistorical");
            this.m_btnPutHistorical.Name = "m_btnPutHistorical";
            this.m_btnPutHistorical.Click += new System.EventHandler(this.OnPutHistorical);
            // 
            // m_btnAutoNumber
            // 
            this.m_btnAutoNumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnAutoNumber.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AutoNumber_16;
            resources.ApplyResources(this.m_btnAutoNumber, "m_btnAutoNumber");
            this.m_btnAutoNumber.Name = "m_btnAutoNumber";
            this.m_btnAutoNumber.Click += new System.EventHandler(this.OnAutoNumber);
            // 
            // m_btnApply
            // 
            this.m_btnApply.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnApply.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Apply_16;
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_cbAttrTypeList
            // 
            this.m_cbAttrTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbAttrTypeList.Name = "m_cbAttrTypeList";
            resources.ApplyResources(this.m_cbAttrTypeList, "m_cbAttrTypeList");
            this.m_cbAttrTypeList.SelectedIndexChanged += new System.EventHandler(this.OnSelectItemChanged);
            // 
            // m_lblMotherFeatureInfo
            // 
            this.m_lblMotherFeatureInfo.Name = "m_lblMotherFeatureInfo";
            resources.ApplyResources(this.m_lblMotherFeatureInfo, "m_lblMotherFeatureInfo");
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.m_lblRowCount);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // m_lblRowCount
            // 
            resources.ApplyResources(this.m_lblRowCount, "m_lblRowCount");
            this.m_lblRowCount.Name = "m_lblRowCount";
            // 
            // m_settingMenu
            // 
            this.m_settingMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.item1ToolStripMenuItem,
                this.item2ToolStripMenuItem});
            this.m_settingMenu.Name = "m_settingMenu";
            resources.ApplyResources(this.m_settingMenu, "m_settingMenu");
            // 
            // item1ToolStripMenuItem
            // 
            this.item1ToolStripMenuItem.Name = "item1ToolStripMenuItem";
            resources.ApplyResources(this.item1ToolStripMenuItem, "item1ToolStripMenuItem");
            // 
            // item2ToolStripMenuItem
            // 
            this.item2ToolStripMenuItem.Name = "item2ToolStripMenuItem";
            resources.ApplyResources(this.item2ToolStripMenuItem, "item2ToolStripMenuItem");
            // 
            // LinkSequenceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "LinkSequenceControl";
            this.m_layout.ResumeLayout(false);
            this.m_layout.PerformLayout();
            this.m_toolBar.ResumeLayout(false);
            this.m_toolBar.PerformLayout();
            this.m_linkSectionMenu.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.m_settingMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
