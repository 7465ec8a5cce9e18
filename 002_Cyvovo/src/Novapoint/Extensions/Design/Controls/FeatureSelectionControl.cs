/*
 * Ties a button to a feature query dialog and keeps a live count of the features that the query
 * selects. The constructor creates one QuadriSelection for the query and hooks its Changed event.
 * Each time the query changes, the query is applied to the model to refill the SelectionSet, and
 * the count is written into the dialog title and the button text. Each button click builds a new
 * dialog, places it near the cursor and shows it modally. After the dialog closes, subscribers get
 * SelectionChanged with the selection and the total count.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public class FeatureSelectionControl
    {
        private Button                   m_featureSelectionButton;
        private QuadriModel              m_Model;
        private FeatureSelectionArgs     m_args;
        /// <summary>
        /// Filled by ApplyQueryToSelection. Its Count is shown in the dialog title and the button
        /// text, and is reported as TotalSelection.
        /// </summary>
        private SelectionSet             m_currentFeatures;
        private FeatureQueryForm m_queryFrom;

        public FeatureSelectionControl(Button selectionButton, QuadriModel model)
        {
            m_featureSelectionButton = selectionButton;
            m_Model                  = model;
            m_currentFeatures        = new SelectionSet();
            m_args                   = new FeatureSelectionArgs();
            m_args.Selection         = new QuadriSelection();
            // Hooked once for the lifetime of this object, so query edits made in any later dialog
            // refill m_currentFeatures.
            m_args.Selection.Changed += SelectionQueryChanged;
            m_featureSelectionButton.Click += SelectionClicked;
        }

        private void SelectionClicked(object sender, EventArgs e)
        {
            m_queryFrom                     =  new FeatureQueryForm();
            FeatureQuerySetupArgs setupArgs =  new FeatureQuerySetupArgs(null, null, false, false, null);
            System.Drawing.Point mainPoint = ApplicationBase.Instance.MainForm.PointToScreen(new System.Drawing.Point(0,100));
            // Centres the form horizontally on the cursor and sets its top 100 pixels below the
            // main window's client origin. For example, with the cursor at X 800 and a form 400
            // wide, X becomes 600.
            var screenPoint = new System.Drawing.Point(Control.MousePosition.X - m_queryFrom.Width / 2, mainPoint.Y );
            var workingArea = Screen.GetWorkingArea(Control.MousePosition);
            // Clamps X to the working area of the screen under the cursor. With Right 1920 and
            // width 400, an overflowing X becomes 1522.
            if (screenPoint.X < workingArea.Left)
                screenPoint.X = workingArea.Left;
            else if (screenPoint.X + m_queryFrom.Width > workingArea.Right)
                screenPoint.X = workingArea.Right - m_queryFrom.Width + 2;

            m_queryFrom.Location = screenPoint;
            m_queryFrom.Initialize(m_Model, m_args.Selection, setupArgs);
            // Called after Initialize, so the title reflects the current count before the dialog
            // is shown.
            UpdateTiltle();
            // ShowDialog blocks until the form closes, so the button update and the event below
            // see the final selection.
            m_queryFrom.ShowDialog(ApplicationBase.Instance.UI.MainForm);
            UpdateButtonText();
            if (SelectionChanged != null)
            {
                // TotalSelection is refreshed only when there is a subscriber.
                m_args.TotalSelection = m_currentFeatures.Count;
                SelectionChanged(this, m_args);
            }
        }

        public event EventHandler SelectionChanged;

        private void SelectionQueryChanged(object sender, EventArgs e)
        {
            SelectObjectsUtils.ApplyQueryToSelection(m_args.Selection, m_currentFeatures, m_Model);
            UpdateTiltle();
            UpdateButtonText();
        }

        private void UpdateTiltle()
        {
            m_queryFrom.Text = GetNewQueryText(m_queryFrom.Text, m_currentFeatures.Count);
        }

        private void UpdateButtonText()
        {
            // When called off the button's thread, the update is posted to that thread with
            // BeginInvoke and runs later.
            if (m_featureSelectionButton.InvokeRequired)
                m_featureSelectionButton.BeginInvoke(new Action(() =>
                {
                    m_featureSelectionButton.Text = GetNewQueryText(m_featureSelectionButton.Text,m_currentFeatures.Count);
                }));
            else
                m_featureSelectionButton.Text = GetNewQueryText(m_featureSelectionButton.Text, m_currentFeatures.Count);
        }

        private string GetNewQueryText(string text, int totalFeatures)
        {
            // Keeps the text up to and including the first "(", then appends the count and ")".
            // For example, "Features (12)" with 5 becomes "Features (5)". If there is no "(", the
            // prefix is empty and the result is just "5)".
            text = text.Substring(0, text.IndexOf("(")+1);
            text += totalFeatures.ToString();
            text += ")";
            return text;
        }

    }
}
