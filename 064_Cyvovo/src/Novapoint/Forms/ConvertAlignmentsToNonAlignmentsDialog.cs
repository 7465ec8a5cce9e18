/*
 * Lets the user move tasks with alignment results, batch by batch, from a left grid of task
 * definitions to a right grid of converted ones, using a feature type chosen in a combo box. The
 * static ShowTasks opens the dialog inside BeginRecordChanges/EndRecordChanges on the model.
 * Before showing it, ShowTasks seeds the source ids and the convertible feature types. Each
 * Convert click calls NonAlignmentConverter.ConvertFeatures and collects the result tuples in
 * m_ConvertedResults. After the dialog closes, ShowTasks reads the count and the results; only on
 * OK does it apply them through NonAlignmentConverter.UpdateTaskResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Forms
{
    public partial class ConvertAlignmentsToNonAlignmentsDialog : Form
    {
        #region Fields

        /// <summary>
        /// Class-level logger keyed to the declaring type, which is found by reflection on the
        /// current method.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

        /// <summary>
        /// Set only by SetSourceAlignmentTaskTypeIds; together with the id list it is needed before
        /// the left grid can be filled.
        /// </summary>
        private QuadriModel m_SourceModel;
        /// <summary>
        /// Task type ids still waiting to be converted; stays null until
        /// SetSourceAlignmentTaskTypeIds runs, and each successful Convert removes the ids it
        /// handled.
        /// </summary>
        private List<int> m_SourceAlignmentTaskTypeIds;
        /// <summary>
        /// Grows with each successful Convert by the ids removed from the source list; it feeds the
        /// right grid.
        /// </summary>
        private List<int> m_ConvertedAlignmentTaskTypeIds;
        /// <summary>
        /// Set by SetConvertibleFeatureTypes; while it is null, UpdateConvertedTaskGrid returns
        /// early and the right grid stays empty.
        /// </summary>
        private QuadriModel m_DestinationModel;
        /// <summary>
        /// One tuple per converted task: the task definition, a second object set not read here,
        /// and the new non-alignment feature set in Item3; null until the first Convert click.
        /// </summary>
        private List<Tuple<QuadriTaskDefinition, IObjectSet, IObjectSet>> m_ConvertedResults;
        #endregion
        #region Grids

        /// <summary>
        /// A Grid that displays all <see cref="QuadriTaskDefinition"/> objects that are in the <see cref="QuadriModel"/>.
        /// </summary>
        private readonly TaskGrid m_SourceTaskGrid;

        /// <summary>
        /// Right-hand grid listing the task definitions already converted in this session.
        /// </summary>
        private readonly TaskGrid m_ConvertedTaskGrid;
        #endregion
        #region Selection

        /// <summary>
        /// An array of the 'old' selected items, used so it's possible to revert to before the CMS_Replace Selection function was called in the dialog
        /// </summary>
        private readonly SelectedItemBase[] m_InitialSelection;

        #endregion
		#region Constructors

        /// <summary>
        /// Constructor for this dialog.
        /// </summary>
        public ConvertAlignmentsToNonAlignmentsDialog()
        {
            // Must run first, because the grids are placed into tableLayoutPanelContent, which
            // InitializeComponent creates.
            InitializeComponent();
			// Placed at column 0, row 1, below labelAlignments.
			m_SourceTaskGrid = new TaskGrid
			{
				Parent = nameof( ConvertAlignmentsToNonAlignmentsDialog ),
				Name = "taskGrid",
				ShowSearchBar = true
			};
			m_ConvertedTaskGrid = new TaskGrid
			{
				Parent = nameof( ConvertAlignmentsToNonAlignmentsDialog ),
				Name = "convertedTaskGrid",
				ShowSearchBar = true
			};
			// Layout is suspended while both grids are added, so the panel lays out once at the
			// end.
			SuspendLayout();
            tableLayoutPanelContent.SuspendLayout();
            tableLayoutPanelContent.Controls.Add( m_SourceTaskGrid, 0, 1 );
            m_SourceTaskGrid.Dock = DockStyle.Fill;
            m_SourceTaskGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_SourceTaskGrid.BorderStyle = BorderStyle.FixedSingle;
            m_SourceTaskGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            m_SourceTaskGrid.TabIndex = 0;
            // Column 2, row 1 sits under labelNonAlignments; column 1 holds the feature type combo
            // and the Convert button.
            tableLayoutPanelContent.Controls.Add( m_ConvertedTaskGrid, 2, 1 );
            m_ConvertedTaskGrid.Dock = DockStyle.Fill;
            m_ConvertedTaskGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ConvertedTaskGrid.BorderStyle = BorderStyle.FixedSingle;
            m_ConvertedTaskGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            m_ConvertedTaskGrid.Margin = new Padding( 2, 3, 2, 3 );
            m_ConvertedTaskGrid.TabIndex = 3;
            tableLayoutPanelContent.ResumeLayout( false );
            ResumeLayout( false );
            // ToArray copies the current selection, so later selection changes leave this snapshot
            // intact for the reset menu item.
            m_InitialSelection = SelectManager.Instance.CurrentSelection.ToArray();
            m_ConvertedAlignmentTaskTypeIds = new List<int>();
        }

        /// <summary>
        /// Convert is enabled only when at least one task is selected in the left grid and the
        /// combo holds a QuadriFeatureTypeItem; the combo's SelectedIndexChanged handler calls it.
        /// </summary>
        private void EnableConvertButton()
        {
            bool isTaskDefinitionsSelected = m_SourceTaskGrid.SelectedTaskDefinitions.Count() > 0;
            var selectedFeatureType = m_ComboBoxFeatureTypes.SelectedItem as QuadriFeatureTypeItem;
            buttonConvert.Enabled = isTaskDefinitionsSelected && selectedFeatureType != null;
        }

        #endregion
        #region ShowDialog

        /// <summary>
        /// Shows the Convert Alignments to Non-Alignments.
        /// </summary>
        /// <param name="owner">The parent window for this dialog.</param>
        /// <param name="model"><see cref="QuadriModel"/> object.</param>
        /// <param name="alignmentTaskTypeIds">The IDs for the <see cref="QuadriTaskDefinition"/> objects that has alignments.</param>
        /// <param name="convertibleFeatureTypeIds">The feature types that the alignments could be converted to.</param>
        public static void ShowTasks( QuadriModel model, IEnumerable<int> alignmentTaskTypeIds, IEnumerable<int> convertibleFeatureTypeIds, IWin32Window owner )
        {
            if(model == null)
            {
                throw new ArgumentNullException( "model" );
            }

            if(alignmentTaskTypeIds == null)
            {
                throw new ArgumentNullException( "alignmentTaskTypeIds" );
            }
            
            // The using block keeps the dialog alive until its results have been read, after
            // ShowDialog returns.
            using(ConvertAlignmentsToNonAlignmentsDialog dialog = new ConvertAlignmentsToNonAlignmentsDialog())
            {
                // Recording starts before the dialog opens, so conversions made by Convert clicks
                // fall inside it; EndRecordChanges later receives the cancel flag.
                model.BeginRecordChanges();
                dialog.SetSourceAlignmentTaskTypeIds( model, alignmentTaskTypeIds );
                dialog.SetConvertibleFeatureTypes( model, convertibleFeatureTypeIds );
                // Cancel comes from buttonClose, whose DialogResult is Cancel, or from closing the
                // window, which WinForms also reports as Cancel.
                bool cancel = dialog.ShowDialog( owner ) == DialogResult.Cancel;
                int countConvertedFeatures = dialog.CountConvertedFeatures();
                var convertedResult = dialog.GetConvertedResult();

                model.EndRecordChanges( cancel );
                // Nothing is applied or logged when no features were converted.
                if(countConvertedFeatures > 0)
                {
                    if(!cancel)
                    {
                        int numberOfDeletedAlignments = 0;
                        int newFeaturesCount = 0;
                        // Each converted task is applied between BeginUpdate and EndUpdate, and
                        // the per-task counts are summed.
                        model.BeginUpdate();
                        foreach(var convertedResultItem in convertedResult)
                        {
                            int numberOfDeletedAlignmentsInTaskDefinition = 0;
                            int newFeaturesCountInTaskDefinition = 0;
                            var taskDefinition = convertedResultItem.Item1;
                            // Item3 is the feature set the converter produced for this task, e.g.
                            // two tasks yielding 3 and 5 features give countConvertedFeatures 8.
                            var nonAlignmentFeatureSet = convertedResultItem.Item3 as QuadriFeatureSet;
                            NonAlignmentConverter.UpdateTaskResults( taskDefinition, nonAlignmentFeatureSet, out numberOfDeletedAlignmentsInTaskDefinition, out newFeaturesCountInTaskDefinition );
                            numberOfDeletedAlignments += numberOfDeletedAlignmentsInTaskDefinition;
                            newFeaturesCount += newFeaturesCountInTaskDefinition;
                        }
                        model.EndUpdate();

                        var userLogger = ApplicationBase.GetUserLogger( MethodInfo.GetCurrentMethod().DeclaringType );

                        userLogger.InfoFormat( Properties.Resources.ConvertedNonAlignmentFeatures, countConvertedFeatures, newFeaturesCount );
                    }
                    else
                    {
                        var userLogger = ApplicationBase.GetUserLogger( MethodInfo.GetCurrentMethod().DeclaringType );
                        // Reached when features were converted but the dialog was cancelled.
                        userLogger.Info( Properties.Resources.RollbackConvertedNonAlignmentFeatures );
                    }
                }
            }
        }

		/// <summary>
		/// Shows the Convert Alignments to Non-Alignments.
		/// </summary>
		/// <param name="owner">The parent window for this dialog.</param>
		/// <param name="taskDefinitions"><see cref="QuadriTaskDefinition"/> object same with a display item.</param>
		public static void ShowTasks( QuadriTaskDefinition taskDefinitions, IWin32Window owner )
        {
            if(taskDefinitions == null)
            {
                throw new ArgumentNullException( "taskDefinitions" );
            }

            using(ConvertAlignmentsToNonAlignmentsDialog dialog = new ConvertAlignmentsToNonAlignmentsDialog())
            {
                // This overload fills the left grid with the direct predecessors of the given
                // task. It sets no feature types and records no changes, so its Convert button
                // stays disabled.
                dialog.m_SourceTaskGrid.Initialize( taskDefinitions.Model, taskDefinitions.Predecessors.Select( t => t.TaskTypeID ) );
                dialog.ShowDialog( owner );
            }
        }

        #endregion
        #region GetAllPredecessors

        /// <summary>
        /// Collects transitive predecessors depth first into the set. The Contains check skips
        /// tasks already seen, which also stops recursion on cycles. Example: C with predecessor B,
        /// and B with predecessor A, gives {B, A}.
        /// </summary>
        private static void GetAllPredecessors( QuadriTaskDefinition successor,
                                               ISet<QuadriTaskDefinition> predecessors )
        {
            if (successor == null)
            {
                return;
            }

            foreach (var tmpVariable in successor.Predecessors)
            {
                if (!predecessors.Contains(tmpVariable))
                {
                    predecessors.Add(tmpVariable);
                    GetAllPredecessors(tmpVariable, predecessors);
                }
            }
        }

        #endregion

        #region Private Methods

        #region ClearSelection

        private void clearSelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Clears the application-wide selection, not the grid selection.
            SelectManager.Instance.ClearCurrentSelection();
        }

        #endregion

        #region ResetSelection

        private void resetSelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Replace swaps the current selection for the snapshot taken in the constructor.
            SelectManager.Instance.MultipleItemsChosen( m_InitialSelection, ItemCombinationMethod.Replace );
        }

        #endregion

        #endregion

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            var selectedTaskDefinitions = m_SourceTaskGrid.SelectedTaskDefinitions;
            // Returns early when no task is selected in the left grid.
            if(selectedTaskDefinitions == null || selectedTaskDefinitions.Count() == 0)
            {
                return;
            }
            var selectedFeatureType = m_ComboBoxFeatureTypes.SelectedItem as QuadriFeatureTypeItem;

            // The model comes from the chosen feature type item, not from m_SourceModel.
            var model = selectedFeatureType.Model;
            var result = NonAlignmentConverter.ConvertFeatures( model, selectedFeatureType, selectedTaskDefinitions );

            if(m_ConvertedResults == null)
            {
                m_ConvertedResults = new List<Tuple<QuadriTaskDefinition, IObjectSet, IObjectSet>>();
            }
            // The lists and grids change only when the converter returns at least one tuple.
            if(result != null && result.Count > 0)
            {
                m_ConvertedResults.AddRange( result );

                foreach (var sourceTaskDefinition in selectedTaskDefinitions)
                {
                    // Moves each converted id between the lists, e.g. source [10, 11, 12] with 11
                    // converted becomes [10, 12] and converted [11].
                    m_SourceAlignmentTaskTypeIds.Remove( sourceTaskDefinition.TaskTypeID );
                    m_ConvertedAlignmentTaskTypeIds.Add( sourceTaskDefinition.TaskTypeID );
                }

                // Both grids are re-initialized from the updated id lists.
                UpdateSourceTaskGrid();
                UpdateConvertedTaskGrid();
            }
        }

        private void m_ComboBoxFeatureTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableConvertButton();
        }
        public List<Tuple<QuadriTaskDefinition, IObjectSet, IObjectSet>> GetConvertedResult()
        {
            return m_ConvertedResults;
        }
        /// <summary>
        /// Sums Item3.Count over all results; returns 0 when nothing has been converted.
        /// </summary>
        public int CountConvertedFeatures()
        {
            int count = 0;
            if(m_ConvertedResults != null)
            {
                foreach (var convertedResultItem in m_ConvertedResults)
                {
                    var convertedNonAlignmentFeatures = convertedResultItem.Item3;
                    count += convertedNonAlignmentFeatures.Count;
                }
            }
            return count;
        }
        public void SetSourceAlignmentTaskTypeIds(QuadriModel sourceModel, IEnumerable<int> alignmentTaskTypeIds)
        {
            // A null argument leaves the earlier state untouched.
            if(sourceModel == null || alignmentTaskTypeIds == null)
            {
                return;
            }
            m_SourceModel = sourceModel;
            // The ids are copied into a new list, so removing them on Convert does not touch the
            // caller's sequence.
            m_SourceAlignmentTaskTypeIds = new List<int>( alignmentTaskTypeIds );
            UpdateSourceTaskGrid();
        }

        private void UpdateSourceTaskGrid()
        {
            if(m_SourceModel == null || m_SourceAlignmentTaskTypeIds == null)
            {
                return;
            }
            //Theres no alignments, dont add them to the dialog
            if(m_SourceAlignmentTaskTypeIds.Count == 0)
            {
                return;
            }
            // Rebuilds the grid rows from the model for the remaining ids.
            m_SourceTaskGrid.Initialize( m_SourceModel, m_SourceAlignmentTaskTypeIds );
        }
        private void UpdateConvertedTaskGrid()
        {
            if(m_DestinationModel == null || m_ConvertedAlignmentTaskTypeIds == null)
            {
                return;
            }
            //Theres no alignments, dont add them to the dialog
            if(m_ConvertedAlignmentTaskTypeIds.Count == 0)
            {
                return;
            }
            // Rebuilds the right grid from the destination model for all ids converted so far.
            m_ConvertedTaskGrid.Initialize( m_DestinationModel, m_ConvertedAlignmentTaskTypeIds );
        }
        public void SetConvertibleFeatureTypes(QuadriModel destinationModel, IEnumerable<int> convertibleFeatureTypeIds)
        {
            // A null or empty input leaves the combo empty and m_DestinationModel unset, so the
            // Convert button cannot become enabled.
            if(destinationModel == null || convertibleFeatureTypeIds == null || convertibleFeatureTypeIds.Count() == 0)
            {
                return;
            }

            m_DestinationModel = destinationModel;
            //feature types in the model that the alignments can be converted to
            var convertibleFeatureTyped = destinationModel.Project.FeatureTypes.Where( featureTypePair => convertibleFeatureTypeIds.Contains( featureTypePair.Key ) );
            foreach (var featureTypePair in convertibleFeatureTyped)
            {
                m_ComboBoxFeatureTypes.Items.Add( featureTypePair.Value );
            }
        }
    }
}
