/*
 * A user control with a back button and a query grid that lets the user drill down through grid
 * setups and step back. InitializeSingleModelSelection builds a single-model query controller and
 * a root feature-type setup. It pushes that setup onto a stack and activates it. Each setup on the
 * stack can push a child through the PushSubSetup callback, which makes the child active.
 * Navigating back pops and disposes the top setup and activates the one below it, while the root
 * always stays on the stack. The grid is re-laid out below the button whenever the control is
 * resized.
 */
using Divelements.SandGrid;
using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    public partial class FeaturesByTypeControl : UserControl
    {
        /// <summary>
        /// This field is the setup the grid currently shows. It is changed only through
        /// ActiveGridSetup, so Deactivate and Activate stay paired.
        /// </summary>
        private QueryGridSetupBase m_ActiveGridSetup;
        private FeatureTypeGridSetup m_FeatureTypeGridSetup;
        private QueryControllerBase m_QueryController;
        /// <summary>
        /// The bottom entry is the root feature-type setup, and the top entry is the one displayed.
        /// The constructor argument 2 is only an initial capacity.
        /// </summary>
        internal readonly Stack<QueryGridSetupBase> m_FeaturesGridSetupStack = new Stack<QueryGridSetupBase>(2);
        public FeaturesByTypeControl()
        {
            InitializeComponent();
            // Resize and SizeChanged both run the same layout, which repeats the placement set in
            // InitializeComponent.
            Resize += FeaturesByTypeControl_Resize;
            SizeChanged += FeaturesByTypeControl_SizeChanged;
        }

        private void FeaturesByTypeControl_SizeChanged(object sender, EventArgs e)
        {
            ResizeFeatureByTypeGridSetup();
        }

        private void FeaturesByTypeControl_Resize(object sender, EventArgs e)
        {
            ResizeFeatureByTypeGridSetup();
        }

        private void ResizeFeatureByTypeGridSetup()
        {
            // The grid sits 8 pixels below the back button. With the button at y 3 and height 23,
            // its Bottom is 26, so the grid Top is 34.
            gridSelection.Top = buttonBack.Bottom + 8;
            gridSelection.Left = buttonBack.Left;
            gridSelection.Width = Width;
            gridSelection.Height = Height - Left;
        }

        public void InitializeSingleModelSelection(QuadriModel quadriModel, QuadriSelection selectionQuery)
        {
            // This overload uses FeatureQuerySetupArgs.Empty, so no null check fails for the
            // arguments.
            InitializeSingleModelSelection(quadriModel, selectionQuery, FeatureQuerySetupArgs.Empty);
        }

        public void InitializeSingleModelSelection(QuadriModel quadriModel, QuadriSelection selectionQuery, FeatureQuerySetupArgs setupArgs)
        {
            if (quadriModel == null)
            {
                throw new ArgumentNullException(nameof(quadriModel));
            }

            if (selectionQuery == null)
            {
                throw new ArgumentNullException(nameof(selectionQuery));
            }

            if (setupArgs == null)
            {
                throw new ArgumentNullException(nameof(setupArgs));
            }

            // The controller takes its process-based selection and read-only flags from setupArgs.
            // The grid below gets the same read-only flag.
            m_QueryController = new SingleModelSelectionController(
                quadriModel,
                selectionQuery,
                setupArgs.UseProcessBasedSelection,
                setupArgs.ReadOnlyMode);

            var modelWithQueries = new[] {new ModelQueryPair(quadriModel, selectionQuery, true)};

            // Clearing first disposes the previous root setup and empties the stack, so a repeated
            // call starts again from a one-entry stack.
            ClearGridSetups();
            var settings = FeatureQueryControlSettings.Default;
            m_FeatureTypeGridSetup = new FeatureTypeGridSetup(GridSelection, m_QueryController, modelWithQueries, true, null, null);
            gridSelection.ReadOnly = setupArgs.ReadOnlyMode;

            // Grouping, sorting, view mode and hiding of empty rows come from the stored default
            // settings.
            ApplyGridSettings(
                m_FeatureTypeGridSetup,
                settings.FeatureTypeGrouping,
                settings.FeatureTypeGroupAscending,
                settings.FeatureTypeSorting,
                settings.FeatureTypeViewMode,
                settings.FeatureTypeHideEmpty);

            // Wiring the callback lets the root setup push child setups onto this control's stack.
            m_FeatureTypeGridSetup.PushSubSetup = GridSetupPushSubSetup;
            m_FeaturesGridSetupStack.Push(m_FeatureTypeGridSetup);
            ActiveGridSetup = m_FeaturesGridSetupStack.Peek();
        }

        protected void ClearGridSetups()
        {
            if (m_FeatureTypeGridSetup != null)
            {
                m_FeatureTypeGridSetup.Dispose();
            }

            m_FeaturesGridSetupStack.Clear();
        }

        internal static void ApplyGridSettings(
            QueryGridSetupBase gridSetup,
            string groupColumn,
            bool groupAscending,
            string sorting,
            QueryGridViewModes viewMode,
            bool hideEmpty)
        {
            gridSetup.SetGrouping(groupColumn, groupAscending);
            gridSetup.SetSorting(sorting);
            gridSetup.ViewMode = viewMode;
            // The setting stores a "hide" value, while the setup stores a "show" value, so the
            // flag is negated.
            gridSetup.ShowEmptyRows = !hideEmpty;
        }

        internal void GridSetupPushSubSetup(QueryGridSetupBase parent, QueryGridSetupBase child)
        {
            // A push is accepted only from the setup on top of the stack; requests from deeper
            // setups are ignored. The child gets the same callback, so drill-down can go on to any
            // depth.
            if (parent == m_FeaturesGridSetupStack.Peek())
            {
                m_FeaturesGridSetupStack.Push(child);
                child.PushSubSetup = GridSetupPushSubSetup;
                buttonBack.Enabled = true;
                ActiveGridSetup = child;
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            NavigateBack();
            // The button is disabled after any click, even when more than one sub-level remains.
            // Pushing another child enables it again.
            buttonBack.Enabled = false;
        }

        private void gridSelection_MouseClick(object sender, MouseEventArgs e)
        {
            // The mouse's first extra button (XButton1) runs the same back step but leaves the
            // back button's enabled state unchanged.
            if (e.Button == MouseButtons.XButton1)
            {
                NavigateBack();
            }
        }

        private void gridSelection_NavigateBack(object sender, System.ComponentModel.HandledEventArgs e)
        {
            // Handled is true only when a level was actually popped. When the root is showing, the
            // grid's own handling can still proceed.
            e.Handled = NavigateBack();
        }

        private bool NavigateBack()
        {
            // A count above 1 means at least one sub-setup exists; the root is never popped. The
            // popped setup is disposed before the setup below it becomes active.
            if (m_FeaturesGridSetupStack.Count > 1)
            {
                m_FeaturesGridSetupStack.Pop().Dispose();
                ActiveGridSetup = m_FeaturesGridSetupStack.Peek();                
                return true;
            }

            return false;
        }

        internal QueryGridSetupBase ActiveGridSetup
        {
            get { return m_ActiveGridSetup; }
            set
            {
                // Setting the same value does nothing, which avoids a second Activate. Null is
                // allowed on either side and simply skips that call.
                if (value != m_ActiveGridSetup)
                {
                    m_ActiveGridSetup?.Deactivate();

                    m_ActiveGridSetup = value;
                    value?.Activate();
                }
            }
        }

        internal QueryGrid GridSelection => gridSelection;
    }
}
