/*
 * Builds a ribbon options panel holding a label and a searchable, grouped combo box that lists the
 * road and railway design task definitions of the current model. When the tool is activated, the
 * list is filled from the options' current model and the stored task id is selected. Picking an
 * entry writes its Tag to RoadTaskId. Any later option change reselects the matching entry. One
 * m_Updating flag, shared by the selection handler and UpdateUI, stops each of them from
 * re-entering the other.
 */
using System;
using System.Linq;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class RoadReferenceToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(RoadReferenceToolOptionsRibbonControl));

        private readonly UiRibbonSearchableCombo m_RoadTaskList;

        /// <summary>
        /// Set while the code itself writes the selection or the options, so that a resulting
        /// SelectedItemChanged or Options_Changed call returns at once instead of writing the value
        /// back.
        /// </summary>
        private bool m_Updating;

        public RoadReferenceToolOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.RoadReferenceToolOptionsRibbonControl_RibbonChunkText);
            var outerStrip = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 0
            };
            RibbonChunkItem.RibbonChunkItems.Add(outerStrip);

            var roadTaskLabel = new UiRibbonLabel(RibbonResources.RoadReferenceToolOptionsRibbonControl_RibbonLabelText)
            {
                TextSpace = 120,
                SuperToolTip =
                    new SuperToolTip(RibbonResources.RoadReferenceToolOptionsRibbonControl_RibbonLabelText,
                                     RibbonResources.RoadReferenceToolOptionsRibbonControl_RibbonLabelDescription)
            };
            outerStrip.RibbonChunkItems.Add(roadTaskLabel);
            
            m_RoadTaskList = new UiRibbonSearchableCombo(Guid.NewGuid().ToString())
            {
                Padding = System.Windows.Forms.Padding.Empty,
                DisplaySize = new System.Drawing.Size(220, 20),
                UseGrouping = true,
            };
            m_RoadTaskList.SelectedItemChanged += OnSelectRoadTask;
            outerStrip.RibbonChunkItems.Add(m_RoadTaskList);
        }

        public override void OnToolActivated()
        {
            base.OnToolActivated();
            // Options may be null here; then the model is null and the id is 0, so the list is
            // left empty.
            var curQm = Options?.CurrentModel;
            InitRoadTaskComboBox(curQm, Options?.RoadTaskId ?? 0);
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
            // Passing a null model only clears the list, so no task items from the previous model
            // stay in it while the tool is inactive.
            InitRoadTaskComboBox(null, 0);
            base.OnToolDeactivated();
        }

        private void OnSelectRoadTask(object sender, EventArgs e)
        {
            m_Log.Debug($"Road Task selected (updating: {m_Updating})");
            if (m_Updating) return;

            m_Updating = true;
            try
            {
                var sel = m_RoadTaskList.SelectedItem;
                // The Tag must hold a boxed int for this cast; when nothing is selected, or the
                // Tag is null, RoadTaskId becomes 0.
                Options.RoadTaskId = (int)(sel?.Tag ?? 0);

                m_Log.Debug($"Selected Road Task '{sel?.Text}' set in Options");
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void InitRoadTaskComboBox(QuadriModel qm, int currentRoadTaskId)
        {
            m_RoadTaskList.DropDownItems.Clear();

            qm?.TaskRoot.ForEachTaskDefinition(t =>
            {
                // Keeps only road or railway design tasks, and drops obsolete ones unless it is
                // the task already stored; for example, an obsolete task with id 7 stays listed
                // only when currentRoadTaskId is 7.
                if ((t.TaskTypeTag == "RoadDesign" ||  t.TaskTypeTag == "RailwayDesign") 
                    && (t.TaskTypeID == currentRoadTaskId || t.GetTaskVersionState() != TaskVersionState.Obsolete))
                    m_RoadTaskList.DropDownItems.Add(new ComboItem(t));
            });
        }

        #region public access

        public override Type ToolOptionsType => typeof(RoadReferenceToolOptions);

        public new RoadReferenceToolOptions Options
        {
            get { return (RoadReferenceToolOptions)base.Options; }
            set { base.Options = value; }
        }

       
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            // Runs after the base handling, so the options are already updated when the selection
            // is refreshed.
            UpdateUI();
        }

        #endregion

        private void UpdateUI()
        {
            if (m_Updating) return;

            m_Updating = true;
            try
            {
                var opt = Options;
                // Equals on the boxed Tag matches only an int Tag of the same value; when no item
                // matches, or there are no options, the selection is cleared to null.
                m_RoadTaskList.SelectedItem = opt != null ? m_RoadTaskList.DropDownItems.FirstOrDefault(itm => Equals(itm.Tag, opt.RoadTaskId)) : null;
            }
            finally
            {
                m_Updating = false;
            }
        }
    }
}
