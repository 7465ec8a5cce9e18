/*
 * Provides a popup, shown under a property editor, with two ways to set the editor's features. One
 * is a button that closes the popup and opens a feature query form seeded with the editor's
 * current selection. The other is a gallery of non-empty selections read from the model's most
 * recently modified tasks. The gallery is cleared and rebuilt from the editor's model just before
 * each opening. Each gallery item keeps its task property and selection in its Tag, and clicking
 * it runs that selection in memory and assigns the resulting feature set to the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using FeatureQueryForm = Cyvovo.Novapoint.Core.Tools.FeatureQueryForm;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor
{
    /// <summary>
    /// This popup control will be displayed when the user clicks the list control's dropdown button.
    /// It allows the users to create a new selection with a dynamic query or 
    /// reuse a selection from the recently modified tasks of the model.
    /// </summary>
    public partial class FeatureQueryPopupControl : PopupControlContainer
    {
        private LayoutControlGroup m_root;
        private LayoutControlGroup m_selectMethodHeading;
        private LayoutControlGroup m_recentlyTasksHeading;
        private LayoutControl m_layoutControl;
        private GalleryItemGroup m_recentlyTasksGroup;
        /// <summary>
        /// Fetched on first use and cached; while the service lookup returns null it stays null, so
        /// the lookup is repeated on the next call.
        /// </summary>
        private ITaskPerformerRegistry m_taskPerformerRegistry = null;
        private readonly IPropertyEditor m_theEditor;

        // Class constructor.
        public FeatureQueryPopupControl(IPropertyEditor theEditor)
        {
            m_theEditor = theEditor;
            // Same height that BeforePopup restores whenever the editor has a model.
            Height = 300;
            InitControl();
        }

        /// <summary>
        /// Lays the popup out: under one heading the button that opens the dynamic query, under the other the
        /// gallery of the selections of the recently modified tasks (filled before each popup).
        /// </summary>
        private void InitControl()
        {
            m_layoutControl = new LayoutControl();
            m_layoutControl.Dock = DockStyle.Fill;
            m_root = m_layoutControl.Root;

            Button dynamicQuery = new Button();
            dynamicQuery.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SelectFeatures;
            dynamicQuery.Click += DynamicQuery_Click;
            m_selectMethodHeading = new LayoutControlGroup();
            m_selectMethodHeading.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SelectFeatures;
            // The layout item gets an empty caption, so the group heading is the only label over
            // the button.
            m_selectMethodHeading.AddItem(string.Empty, dynamicQuery);

            GalleryControl gallery = new GalleryControl();
            m_recentlyTasksGroup = new GalleryItemGroup();
            m_recentlyTasksGroup.Caption = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RecentlyModifiedTasks;
            gallery.Gallery.Groups.Add(m_recentlyTasksGroup);
            m_recentlyTasksHeading = new LayoutControlGroup();
            m_recentlyTasksHeading.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RecentlyModifiedTasks;
            m_recentlyTasksHeading.AddItem(string.Empty, gallery);

            m_root.Add(m_selectMethodHeading);
            m_root.Add(m_recentlyTasksHeading);
            Controls.Add(m_layoutControl);
            // The gallery stays empty until this handler runs, so its items always reflect the
            // model at the moment the popup opens.
            BeforePopup += FeatureQueryPopupControl_BeforePopup;
        }

        /// <summary>
        /// Populate the popup control before it becomes visible.
        /// </summary>
        private void FeatureQueryPopupControl_BeforePopup(object sender, CancelEventArgs e)
        {
            var model = m_theEditor.Model;

            // Cleared first so that items from an earlier opening, possibly for another model, do
            // not pile up.
            m_recentlyTasksGroup.Items.Clear();

            if (model == null)
            {
                // Without a model there are no tasks to offer, so only the query button is shown
                // in a shorter popup.
                Height = 120;
                m_recentlyTasksHeading.Visibility = LayoutVisibility.Never;
            }
            else
            {
                Height = 300;
                m_recentlyTasksHeading.Visibility = LayoutVisibility.Always;
                SetupRuGallery(model, m_recentlyTasksGroup);
            }
        }

        private TaskTypeDefinition GetTaskTypeDef(string taskTypeTag)
        {
            if (m_taskPerformerRegistry == null)
            {
                // The service is requested by the concrete registry type and cast to the
                // interface; if it is absent, callers get null, which yields no properties and no
                // icon.
                m_taskPerformerRegistry = (ITaskPerformerRegistry)Cyvovo.Core.ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                if (m_taskPerformerRegistry == null) return null;
            }
            return m_taskPerformerRegistry.FindTaskTypeDefinition(taskTypeTag);
        }

        /// <summary>
        /// Pairs a task property with its selection value; stored as a gallery item's Tag and read
        /// back in RuQueryBtn_ItemClick.
        /// </summary>
        private class SelectionPropertyData
        {
            public SelectionPropertyData(TaskPropertyDefinition propertyDef, QuadriSelection selection)
            {
                PropertyDef = propertyDef;
                Selection = selection;
            }

            public TaskPropertyDefinition PropertyDef { get; }
            public QuadriSelection Selection { get; }
        }

        /// <summary>
        /// Iterator method: the null check and the work run only when the result is enumerated, and
        /// it yields each property of the given datatype whose value is a non-empty
        /// QuadriSelection.
        /// </summary>
        private IEnumerable<SelectionPropertyData> GetPropertiesOfType(QuadriTaskDefinition taskDefinition, TaskPropertyType taskPropertyType)
        {
            if (taskDefinition == null) throw new ArgumentNullException(nameof(taskDefinition));

            var taskTypeDef = GetTaskTypeDef(taskDefinition.TaskTypeTag);

            if (taskTypeDef != null)
            {
                var serializer = new GenericTaskSerializer(taskTypeDef);
                // Values from the task's last execution take precedence over those stored on the
                // definition itself.
                if (taskDefinition.LastExecution != null) serializer.Initialize(taskDefinition.LastExecution);
                else serializer.Initialize(taskDefinition);
                foreach (var taskPropertyDefinition in taskTypeDef.Properties)
                {
                    if (taskPropertyDefinition.Datatype == taskPropertyType)
                    {
                        // The as-cast turns a value of any other type into null, which is then
                        // treated as empty and skipped.
                        var qSelection = serializer.GetPropertyValue(taskPropertyDefinition) as QuadriSelection;
                        var isEmpty = qSelection == null || qSelection.IsEmpty();
                        if (!isEmpty)
                        {
                            yield return new SelectionPropertyData(taskPropertyDefinition, qSelection);
                        }
                    }
                }
            }
        }

        private void SetupRuGallery(QuadriModel model, DevExpress.XtraBars.Ribbon.GalleryItemGroup recentlyGroup)
        {
            if (model != null)
            {
                // Newest first, so the earliest gallery items come from the most recently modified
                // tasks.
                var recentlyTasks = model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>().OrderByDescending(taskDef => taskDef.LastModified);
                int count = 0;
                foreach (QuadriTaskDefinition taskDef in recentlyTasks)
                {
                    var selectionPropertyDatas = GetPropertiesOfType(taskDef, TaskPropertyType.Selection);
                    foreach (var selectionPropertyData in selectionPropertyDatas)
                    {
                        var caption = taskDef.Name + " - " + selectionPropertyData.PropertyDef.Caption;
                        var toolTip = new SuperToolTip();
                        toolTip.Items.AddTitle(caption);
                        toolTip.Items.Add(new ToolTipItem { Text = taskDef.Description });
                        var item = new DevExpress.XtraBars.Ribbon.GalleryItem
                        {
                            Caption = caption,
                            Tag = selectionPropertyData,
                            SuperTip = toolTip
                        };
                        // A second registry lookup; a missing registry or type definition just
                        // leaves the item without an image.
                        item.ImageOptions.Image = GetTaskTypeDef(taskDef.TaskTypeTag)?.Icon;

                        item.ItemClick += RuQueryBtn_ItemClick;
                        recentlyGroup.Items.Add(item);

                        count++;
                    }
                    // The limit is checked only after all of a task's selections are added, so the
                    // count can pass five: with four items after three tasks, a fourth task
                    // holding three selections brings it to seven before the break.
                    if (count >= 5) break;
                }
            }
        }

        /// <summary>
        /// Open dynamic query dialog.
        /// The default selection is the current selection.
        /// </summary>
        public void DynamicQuery()
        {
            var curModel = m_theEditor.Model;

            if (curModel != null)
            {
                var qform = new FeatureQueryForm();
                var setupArgs = new FeatureQuerySetupArgs(null, null, false, false, null);

                IDynamicQuerySupported dynamicQuerySupporter = m_theEditor as IDynamicQuerySupported;
                var defaultSelection = dynamicQuerySupporter?.Selection;
                // When the editor exposes no selection of its own, one is built from the features
                // it currently holds.
                if (defaultSelection == null) defaultSelection = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc.CreateSelection(m_theEditor.Features);

                qform.Initialize(curModel, defaultSelection, setupArgs);
                qform.StartPosition = FormStartPosition.CenterParent;
                // The form is shown non-modally, so its result is applied here on close instead of
                // after the call returns.
                qform.FormClosed += (sender, e) =>
                {
                    // Get QuadriFeatureSet whether or not the mode is valid.
                    var features = curModel.Project.GetFeaturesBySelection(defaultSelection, curModel.TaskTree, true);
                    // A null result leaves the editor unchanged; otherwise editors supporting
                    // dynamic queries get the selection, others the resolved features.
                    if (features != null)
                    {
                        if (dynamicQuerySupporter != null) dynamicQuerySupporter.Selection = defaultSelection;
                        else m_theEditor.Features = features;
                    }
                };
                qform.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SelectFeatures;
                // Show with the main form as owner returns at once; the popup is already hidden by
                // the caller.
                qform.Show(Cyvovo.Core.Application.ApplicationBase.Instance.UI.MainForm);
            }
        }
        
        private void RuQueryBtn_ItemClick(object sender, DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e)
        {
            // Closed before the query runs so the popup does not stay open over the editor while
            // the features change.
            HidePopup();
            var curModel = m_theEditor.Model;
            var item = e.Item;
            var selectionData = item.Tag as SelectionPropertyData;
            // A selection recorded against another model, detected by a differing ModelId, is
            // ignored.
            if (curModel != null && selectionData != null && curModel.ModelId == selectionData.Selection.ModelId)
            {
                // If the query result is not a QuadriFeatureSet, the cast gives null and the
                // editor's features are cleared.
                var features = curModel.RunQueryInMemory(selectionData.Selection) as QuadriFeatureSet;
                m_theEditor.Features = features;
            }
        }

        private void ClearObj_Click(object sender, EventArgs e)
        {
            m_theEditor.Features = null;
            HidePopup();
        }

        private void DynamicQuery_Click(object sender, EventArgs e)
        {
            // Hidden first so the query form does not open beneath the still-visible popup.
            HidePopup();
            DynamicQuery();
        }
    }
}
