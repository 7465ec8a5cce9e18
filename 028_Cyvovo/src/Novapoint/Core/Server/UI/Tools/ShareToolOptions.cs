using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Server.UI.SelectTasksToShareDialog;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools.UI;
using WindowType = Cyvovo.Beldalio.Tools.UI.WindowType;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public class ShareToolOptions : ToolOptions
    {
        private ToolMode m_Mode = ToolMode.MainMode;
        private QuadriModel m_CurrentModel;
        private UiWindowBase m_Window2D;
        private UiWindowBase m_Window3D;
        private bool m_ClosingWindow;
        private bool m_ReleaseReservations;
        private bool m_shareAll = true;

        private Dictionary<Int32, HashSet<int>> m_resultFeatureIDToTaskTypeIDs;
        private Dictionary<Int32, HashSet<int>> m_resultNetElementIDToTaskTypeIDs;
        private SelectTasksToShareDialog.SelectTasksToShareDialog m_selectTasksToShareDialog;
        private HashSet<int> m_selectedTaskTypeIDs;
        private ItemsToShare m_itemsToShare;
        private int m_tasksToShareCount;
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ShareToolOptions()
        {
            ApplicationBase.Instance.UI.WindowManager.WindowsChanged += WindowManagerWindowsChanged;
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged += WindowManagerActiveWindowChanged;
        }

        ~ShareToolOptions()
        {
            // Options whose constructor found no user interface hooked nothing (a throw here ends the process).
            if (ApplicationBase.Instance?.UI == null)
                return;
            ApplicationBase.Instance.UI.WindowManager.WindowsChanged -= WindowManagerWindowsChanged;
            ApplicationBase.Instance.UI.WindowManager.ActiveWindowChanged -= WindowManagerActiveWindowChanged;
        }

        public override void Reset()
        {
            BeginUpdate();
            CloseWindow2D();
            CloseWindow3D();
            ShareAll = true;
            SelectedTaskTypeIDs = null;
            ItemsToShare = null;
            TasksToShareCount = 0;
            EndUpdate();
        }

        #region Public Properties
        public ToolMode Mode
        {
            get { return m_Mode; }

            set
            {
                m_Mode = value;
                NotifyChange();
            }
        }

        public QuadriModel CurrentModel
        {
            get { return m_CurrentModel; }
            set
            {
                if (value != m_CurrentModel)
                {
                    m_CurrentModel = value;
                    NotifyChange();
                }
            }
        }

        public bool ReleaseReservations
        {
            get { return m_ReleaseReservations; }
            set
            {
                m_ReleaseReservations = value;
                NotifyChange();
            }
        }
        #endregion

        public Dictionary<Int32, HashSet<int>> ResultFeatureIDToTaskTypeIDs
        {
            get { return m_resultFeatureIDToTaskTypeIDs; }
            set { m_resultFeatureIDToTaskTypeIDs = value; }
        }

        public Dictionary<Int32, HashSet<int>> ResultNetElementIDToTaskTypeIDs
        {
            get { return m_resultNetElementIDToTaskTypeIDs; }
            set { m_resultNetElementIDToTaskTypeIDs = value; }
        }

        public bool SelectTasksToShareDialog_OkPressed { get; set; }

        private void WindowManagerActiveWindowChanged(object sender, FormChangedEventArgs e)
        {
        }

        private void WindowManagerWindowsChanged(object sender, ObservableCollectionEventArgs<UiWindowBase> e)
        {
            if (e.ChangeType == CollectionChangeType.Removed && !m_ClosingWindow)
            {
                if (e.ChangedItem == m_Window2D)
                {
                    m_Window2D = null;
                }
                if (e.ChangedItem == m_Window3D)
                {
                    m_Window3D = null;
                }
                NotifyChange();
            }
        }

        #region 2D-window
        //Triggered by Button-click
        public void OpenWindow2D()
        {
            QuadriModel model = CurrentModel;
            //model can be null if the search was done in the search window
            if (model == null)
            {
                MessageBox.Show(Resource1.ServerActions_No_active_Quadri_Model, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (m_Window2D != null)
            {
                return;
            }

            var drawingRuleName = GetDrawingRuleName(WindowType.Map);
            if (m_shareAll)
            {
                m_Window2D = ServerUI.OpenWindowWithTargetAndDrawingRules(model, drawingRuleName, WindowType.Map);
            }
            else
            {
                var objectsToShare = Utilities.GetObjectsToShare(model, m_itemsToShare);
                m_Window2D = ServerUI.OpenWindowWithTargetAndDrawingRules(objectsToShare, drawingRuleName, WindowType.Map);
            }
            if (m_Window2D != null)
            {
                m_Window2D.BackColor =
                    Color.FromArgb(
                        Settings.Default.UploadedToServer_PlanWindow_BackgroundColour_Argb);
                m_Window2D.Text = string.Format("{0} {1}", Resource1.WindowTextOnLocalChanges, model.Name);
            }
            NotifyChange();
        }

        //Triggered by Button-click
        public void CloseWindow2D()
        {
            CloseWindow(ref m_Window2D);
        }
        #endregion

        #region 3D-window
        //Triggered by Button-click
        public void OpenWindow3D()
        {
            QuadriModel model = CurrentModel;
            //model can be null if the search was done in the search window
            if (model == null)
            {
                MessageBox.Show(Resource1.ServerActions_No_active_Quadri_Model, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (m_Window3D != null)
            {
                return;
            }

            var drawingRuleName = GetDrawingRuleName(WindowType.ThreeDimensions);
            if (m_shareAll)
            {
                m_Window3D = ServerUI.OpenWindowWithTargetAndDrawingRules(model, drawingRuleName, WindowType.ThreeDimensions);
            }
            else
            {
                var objectsToShare = Utilities.GetObjectsToShare(model, m_itemsToShare);
                m_Window3D = ServerUI.OpenWindowWithTargetAndDrawingRules(objectsToShare, drawingRuleName, WindowType.ThreeDimensions);
            }
            if (m_Window3D != null)
            {
                m_Window3D.BackColor =
                    Color.FromArgb(
                        Settings.Default.
                            UploadedToServer_3D_BackgroundColour_Argb);
                m_Window3D.Text = string.Format("{0} {1}", Resource1.WindowTextOnLocalChanges, model.Name);
            }
            NotifyChange();
        }

        //Triggered by Button-click
        public void CloseWindow3D()
        {
            CloseWindow(ref m_Window3D);
        }
        #endregion

        public void UpdateWindow2DAnd3D()
        {
            if (m_Window2D == null && m_Window3D == null)
            {
                return;
            }
            List<object> objectsToShare;
            if (m_shareAll)
            {
                objectsToShare = new List<object>();
                objectsToShare.Add(m_CurrentModel);
            }
            else
            {
                objectsToShare = Utilities.GetObjectsToShare(m_CurrentModel, m_itemsToShare);
            }
            List<IQuery> queries = ContextActionHelper.CollectQueriesFromMultipleSources(objectsToShare);
            List<SourceDisplayDataPair> pairs = new List<SourceDisplayDataPair>();

            foreach (var query in queries)
            {
                SourceDisplayDataPair pair = new SourceDisplayDataPair(new QueryObjectSetPair(query));
                pairs.Add(pair);
            }

            if (m_Window2D != null)
            {
                GraphicalWindow window2D = m_Window2D as GraphicalWindow;
                if (window2D != null)
                {
                    window2D.RefreshView(pairs, GetDrawingRuleName(WindowType.Map));
                }
            }

            if (m_Window3D != null)
            {
                GraphicalWindow window3D = m_Window3D as GraphicalWindow;
                if (window3D != null)
                {
                    window3D.RefreshView(pairs, GetDrawingRuleName(WindowType.ThreeDimensions));
                }
            }
        }

        private void CloseWindow(ref UiWindowBase window)
        {
            if (window == null)
            {
                return;
            }
            if (window.IsDisposed)
            {
                return;
            }
            if (!m_ClosingWindow)
            {
                m_ClosingWindow = true;
                window.Close();
                window.Dispose();
                window = null;
                NotifyChange();
                m_ClosingWindow = false;
            }
        }

        public bool Window2DVisible
        {
            get { return m_Window2D != null; }
        }

        public bool Window3DVisible
        {
            get { return m_Window3D != null; }
        }

        public void OpenSelectTasksToShareDialog()
        {
            if (m_selectTasksToShareDialog != null && m_selectTasksToShareDialog.Visible)
            {
                return;
            }
            m_selectTasksToShareDialog = new SelectTasksToShareDialog.SelectTasksToShareDialog(this);
            m_selectTasksToShareDialog.ShowDialog();
        }

        public void CloseSelectTasksToShareDialog()
        {
            if (m_selectTasksToShareDialog != null)
            {
                m_selectTasksToShareDialog.Close();
            }
        }

        public bool ShareAll
        {
            get { return m_shareAll; }
            set
            {
                m_shareAll = value;
                NotifyChange();
            }
        }

        public HashSet<int> SelectedTaskTypeIDs
        {
            get { return m_selectedTaskTypeIDs; }
            set
            {
                m_selectedTaskTypeIDs = value;
                NotifyChange();
            }
        }

        public ItemsToShare ItemsToShare
        {
            get { return m_itemsToShare; }
            set
            {
                m_itemsToShare = value;
                NotifyChange();
            }
        }

        public int TasksToShareCount
        {
            get { return m_tasksToShareCount; }
            set
            {
                m_tasksToShareCount = value;
                NotifyChange();
            }
        }

        private string GetDrawingRuleName(WindowType windowType)
        {
            string name;
            if (WindowType.ThreeDimensions == windowType)
            {
                name = Cyvovo.Novapoint.Properties.Settings.Default.UploadedToServer_3D_PresentationStyle;
                if (string.IsNullOrEmpty(name))
                {
                    name = Resource1.Server_Share_DefaultDrawingRule3D;
                }
            }
            else
            {
                name = Cyvovo.Novapoint.Properties.Settings.Default.UploadedToServer_PlanWindow_PresentationStyle;
                if (string.IsNullOrEmpty(name))
                {
                    name = Resource1.Server_Share_DefaultDrawingRule2D;
                }
            }
            return name;
        }
    }
}
