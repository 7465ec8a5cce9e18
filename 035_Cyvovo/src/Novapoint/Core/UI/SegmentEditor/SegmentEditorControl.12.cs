using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using DevExpress.Utils;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl
    {
        #region STATIC_VARIABLES
        internal static IUserLog UserLog = UserLogManager.GetLogger("SegmentEditorControl");
        public static readonly Color CannotEditColor = Color.LightGray;
        public static List<QuadriFeatureItem> CopyFromFeatures = null; //  QuadriFeatureItem
        #endregion STATIC_VARIABLES

        /// <summary>
        /// Full reload that keeps the same features open for correction; nothing is restored when
        /// the reload leaves no objects.
        /// </summary>
        private void ReloadKeepingOpenFeatures(SegmentEditorControl se)
        {
            // Copy the open ids before Reload, because the reload rebuilds the editor state and
            // would otherwise lose which features were open for correction.
            var modifiedFeaturesIds = new HashSet<int>(se.m_featureOpenForEdit);
            se.Reload(false);
            // check
            if (se.m_objects != null)
            {
                // Could be less efficient than a controlled reload
                // but inner modification would require to update m_objects and other lists
                // a full reload will set the cell lock and hierarchy

                se.m_featureOpenForEdit = modifiedFeaturesIds;
                // The project keeps its own list of features open for correction, so it is reset
                // from the saved ids to match the editor after the reload.
                se.m_objects.Project.FeatureIDsOpenForCorrection = modifiedFeaturesIds.ToList();
                // Runs once the open set is restored so cell setup sees the restored features; -1,
                // -1 is passed in place of a specific cell.
                FinalSetupCell(-1, -1);
            }
        }
    }
}
