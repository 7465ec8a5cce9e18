/*
 * Configures a feature query selection controller with process-based querying turned off and no
 * task or feature-instance selection. The task-selection flag is fixed at false. The task and
 * instance members throw InvalidOperationException, and the filtered count is reported as -1.
 */
using System;
using Cyvovo.Core.CoordinateOperations;
using System.Windows.Forms;
using Divelements.SandGrid;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    internal class ServerFeatureQuerySelectionController : FeatureQuerySelectionControllerBase
    {
        public ServerFeatureQuerySelectionController(QuadriSelection selectionQuery, ICrsData crs, bool readOnly)
            : base(selectionQuery, crs, processBasedQuery: false, readOnly: readOnly)
        {
        }

        /// <summary>
        /// A plain auto-property: setting it stores the flag and triggers nothing else in this
        /// class.
        /// </summary>
        public override bool SelectAll { get; set; }

        /// <summary>
        /// Always false, matching the task members below that throw rather than report a state.
        /// </summary>
        public override bool TaskSelectionInUse
        {
            get { return false; }
        }

        public override CheckState GetTaskCheckState(QuadriTaskDefinition taskDefinition)
        {
            throw new InvalidOperationException("No task support");
        }

        public override void SetTaskChecked(QuadriTaskDefinition taskDefinition, bool checkedValue)
        {
            throw new InvalidOperationException("No task support");
        }

        public override int GetFilteredFeatureCount(QuadriFeatureTypeItem featureTypeItem)
        {
            // Not implemented since no need for this in Server visualization of query result so far.
            return -1;
        }

        public override bool IsFeatureInFilter(QuadriFeatureItem featureItem)
        {
            throw new InvalidOperationException("No Feature Instance support");
        }
    }
}
