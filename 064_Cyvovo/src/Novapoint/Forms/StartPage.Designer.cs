using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CefSharp.WinForms;
using CefSharp;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Novapoint.QuadriDCM;
using VSPNG = Cyvovo.Novapoint.Core.NovapointConfiguration;
using VSF = Cyvovo.Novapoint.Forms;

namespace Cyvovo.Novapoint.Forms
{
#pragma warning disable CS0108
    public class StartPage : Cyvovo.Core.UI.Forms.UiWindowBase
#pragma warning restore CS0108
    {
        // this const is used globaly and would fail with rename
        // ignore BUIL0011
        const string BINDERACTIONS_OPEN_CLEAN = "Cyvovo.Novapoint.BinderActions.OpenBinderQuadriModelOrFile";
        // this const is used globaly and would fail with rename
        // ignore BUIL0011
        const string BINDERACTIONS_NEWMODELPROTOTYPE = "Cyvovo.Novapoint.BinderActions.NewModel";
        // this const is used globaly and would fail with rename
        // ignore BUIL0011
        const string SERVERACTIONS_OPENWORKSET = "Cyvovo.Novapoint.Core.Server.UI.ServerActions.OpenServerWorkset";
        // this const is used globaly and would fail with rename
        // ignore BUIL0011
        const string SERVERACTIONS_ADDQUADRIDCMPROJECT = "Cyvovo.Novapoint.Core.Server.UI.ServerActions.AddQuadriDCMProject";
        // this const is used globaly and would fail with rename
        // ignore BUIL0011
        const string NVDBSTUDIO_ACTIONS_NEW_NVDB_PROJECT = "Cyvovo.Novapoint.NvdbAccess.NvdbStudioActions.NewNvdbProject";
        // this const is used globaly and would fail with rename
        // ignore BUIL0011
        const string SERVERACTIONS_REMOVEWORKSETFORM = "Cyvovo.Novapoint.Core.Server.UI.ServerActions.RemoveWorksets";

        private readonly ActionBase m_ActionNewModel;
        private readonly ActionBase m_ActionOpen;
        private readonly ActionBase m_ActionOpenWorkset;
        private readonly ActionBase m_ActionAddProject;
        private readonly ActionBase m_ActionNvdbCheckout;

        public StartPage()
        {
            InitializeComponent();
            InitializeData();
            RecentlyUsed.RecentlyUsedBindersChanged += RecentlyUsedRecentlyUsedBindersChanged;
            tableLayoutPanel1.Scroll += TableLayoutPanel1_Scroll;
            SetBounds(1, 1, 400, 400);
            FormBorderStyle = FormBorderStyle.None;

            m_ActionNewModel = ApplicationBase.Instance.ActionManager.Find(BINDERACTIONS_NEWMODELPROTOTYPE);
            m_ActionOpen = ApplicationBase.Instance.ActionManager.Find(BINDERACTIONS_OPEN_CLEAN);
            m_ActionOpenWorkset = ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_OPENWORKSET);
            m_ActionAddProject = ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_ADDQUADRIDCMPROJECT);
            m_ActionNvdbCheckout = ApplicationBase.Instance.ActionManager.Find(NVDBSTUDIO_ACTIONS_NEW_NVDB_PROJECT);
            m_Log.Debug("Note! Start page gets text from actions. See StartPage constructor");

            if (m_ActionNewModel == null)
                throw new NullReferenceException($"{nameof(m_ActionNewModel)}");
            if (m_ActionOpen == null)
                throw new NullReferenceException($"{nameof(m_ActionOpen)}");
            if (m_ActionOpenWorkset == null)
                throw new NullReferenceException($"{nameof(m_ActionOpenWorkset)}");
            if (m_ActionAddProject == null)
                throw new NullReferenceException($"{nameof(m_ActionAddProject)}");


            m_ActionNewModel.Changed += ActionNewModelChanged;
            m_ActionOpen.Changed += ActionOpenChanged;
            m_ActionOpenWorkset.Changed += ActionOpenWorksetChanged;
            m_ActionAddProject.Changed += ActionAddProjectChanged;


            label1.Text = label1.Text.ToUpper();

            labelNew.Text = m_ActionNewModel.Text.ToUpper().TrimEnd('.');
            if (m_ActionNewModel.SuperToolTip != null)
            {
                labelNewDesc.Text = m_ActionNewModel.ToolTip;
            }
            pictureBox1.EnabledChanged += pictureBox1_EnabledChanged;

            labelOpen.Text = m_ActionOpen.Text.ToUpper().TrimEnd('.');
            if (m_ActionOpen.SuperToolTip != null)
            {
                labelOpenDesc.Text = m_ActionOpen.ToolTip;
            }
            pictureBox2.EnabledChanged += pictureBox2_EnabledChanged;

            labelOpenWorkset.Text = m_ActionOpenWorkset.Text.ToUpper().TrimEnd('.');
            if (m_ActionOpenWorkset.SuperToolTip != null)
            {
                labelOpenWorksetDesc.Text = m_ActionOpenWorkset.ToolTip;
            }
            pictureBoxOpenWorkset.EnabledChanged += pictureBoxOpenWorkset_EnabledChanged;

            labelCheckout.Text = m_ActionAddProject.Text.ToUpper().TrimEnd('.');
            if (m_ActionAddProject.SuperToolTip != null)
            {
                labelCheckoutDesc.Text = m_ActionAddProject.ToolTip;
            }
            pictureBox3.EnabledChanged += pictureBox3_EnabledChanged;

            if (IsNvdbStudioPresent() && m_ActionNvdbCheckout != null && ApplicationBase.ApplicationCategory is ApplicationCategory.Novapoint)
            {
                labelNvdbCheckout.Text = m_ActionNvdbCheckout.Text.ToUpper().TrimEnd('.');
                if (m_ActionNvdbCheckout.SuperToolTip != null)
                {
                    labelNvdbCheckoutDesc.Text = m_ActionNvdbCheckout.ToolTip;
                }
                pictureBoxNvdbCheckout.EnabledChanged += pictureBoxNvdbCheckout_EnabledChanged;
            }
            else
            {
                pictureBoxNvdbCheckout.Visible = false;
                tableLayoutPanelNvdbCheckout.Visible = false;
                if (m_ActionNvdbCheckout != null)
                {
                    m_ActionNvdbCheckout.Changed += ActionNvdbCheckoutChanged;
                }
            }

            SetCleanupText();
        }
        private void SetCleanupText()
        {
            var olderThan = QuadriDCM.ServerWorksetHelper.GetWorksetOlderThan(Core.NovapointConfiguration.LookForWorksetsOlderThan);
            linkLabelCleanupOldWorkset.Text = string.Format(Cyvovo.Novapoint.Properties.Resources.Clean_old_workset_0_old, olderThan.Count == 0 ? Cyvovo.Novapoint.Properties.Resources.Clean_old_NoActiveWorkset : olderThan.Count.ToString());
        }
        private void TableLayoutPanel1_Scroll(object sender, ScrollEventArgs e)
        {
            tableLayoutPanel1.Invalidate();
        }
        
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !IsDisposed)
            {
                NewModelSetEnabledStatus();
                OpenSetEnabledStatus();
                AddProjectSetEnabledStatus();
                NVDBSetEnabledStatus();
            }
        }

        private void pictureBoxNvdbCheckout_EnabledChanged(object sender, EventArgs e)
        {
            pictureBoxNvdbCheckout.Image = pictureBoxNvdbCheckout.Enabled ? Cyvovo.Novapoint.Properties.Resources.start_page_NVDB_checkout_128 : Cyvovo.Novapoint.Properties.Resources.start_page_NVDB_checkout_disabled_128;
        }

        private void pictureBoxOpenWorkset_EnabledChanged(object sender, EventArgs e)
        {
            pictureBoxOpenWorkset.Image = pictureBoxOpenWorkset.Enabled ? Cyvovo.Novapoint.Properties.Resources.OpenWorksetIcon_startpage_128 : Cyvovo.Novapoint.Properties.Resources.OpenWorksetIcon_startpage_grey_128;
        }

        private void pictureBox3_EnabledChanged(object sender, EventArgs e)
        {
            pictureBox3.Image = pictureBox3.Enabled ? Cyvovo.Novapoint.Properties.Resources.JoinProjectIcon_startpage_128 : Cyvovo.Novapoint.Properties.Resources.JoinProjectIcon_startpage_grey_128;
        }

        private void pictureBox2_EnabledChanged(object sender, EventArgs e)
        {
            pictureBox2.Image = pictureBox2.Enabled ? Cyvovo.Novapoint.Properties.Resources.NewIcon_starpage_128 : Cyvovo.Novapoint.Properties.Resources.NewIcon_starpage_grey_128;
        }

        private void pictureBox1_EnabledChanged(object sender, EventArgs e)
        {
            pictureBox1.Image = pictureBox1.Enabled ? Cyvovo.Novapoint.Properties.Resources.OpenIcon_startpage_128 : Cyvovo.Novapoint.Properties.Resources.OpenIcon_startpage_grey_128;
        }

        private void ActionNvdbCheckoutChanged(object sender, ActionChangedEventArgs e)
        {
            if (e.ChangeType == ActionChangeType.Enabled)
            {
                NVDBSetEnabledStatus();
            }
        }

        private void NVDBSetEnabledStatus()
        {
            if (m_ActionNvdbCheckout != null)
            {
                labelNvdbCheckout.Enabled = m_ActionNvdbCheckout.Enabled;
                pictureBoxNvdbCheckout.Enabled = m_ActionNvdbCheckout.Enabled;
            }
        }

        private void ActionOpenChanged(object sender, ActionChangedEventArgs e)
        {
            if (e.ChangeType == ActionChangeType.Enabled)
            {
                OpenSetEnabledStatus();
            }
        }

        private void OpenSetEnabledStatus()
        {
            labelOpen.Enabled = m_ActionOpen.Enabled;
            pictureBox1.Enabled = m_ActionOpen.Enabled;
            foreach (
                var rub in
                tableLayoutPanel2.Controls.Cast<object>()
                    .Select(control => control as StartPageRub)
                    .Where(rub => rub != null))
            {
                rub.SetEnabledControls(m_ActionOpen.Enabled);
            }
            label1.Enabled = m_ActionOpen.Enabled;
            linkLabelCleanupOldWorkset.Enabled = m_ActionOpen.Enabled;
        }
        private void ActionOpenWorksetChanged(object sender, ActionChangedEventArgs e)
        {
            if (e.ChangeType == ActionChangeType.Enabled)
            {
                OpenWorksetSetEnabledStatus();
            }
        }

        private void OpenWorksetSetEnabledStatus()
        {
            labelOpenWorkset.Enabled = m_ActionOpenWorkset.Enabled;
            pictureBoxOpenWorkset.Enabled = m_ActionOpenWorkset.Enabled;
        }

        private void ActionAddProjectChanged(object sender, ActionChangedEventArgs e)
        {
            if (e.ChangeType == ActionChangeType.Enabled)
            {
                AddProjectSetEnabledStatus();
            }
        }

        private void AddProjectSetEnabledStatus()
        {
            labelCheckout.Enabled = m_ActionAddProject.Enabled;
            pictureBox3.Enabled = m_ActionAddProject.Enabled;
        }

        private void ActionNewModelChanged(object sender, ActionChangedEventArgs e)
        {
            if (e.ChangeType == ActionChangeType.Enabled)
            {
                NewModelSetEnabledStatus();
            }
        }

        private void NewModelSetEnabledStatus()
        {
            labelNew.Enabled = m_ActionNewModel.Enabled;
            pictureBox2.Enabled = m_ActionNewModel.Enabled;
            labelNew.Visible = m_ActionNewModel.Visible;
            groupBox2.Visible = m_ActionNewModel.Visible;
            labelNewDesc.Visible = m_ActionNewModel.Visible;
            pictureBox2.Visible = m_ActionNewModel.Visible;
            tableLayoutPanel10.Visible = m_ActionNewModel.Visible;

        }

        private static bool TestNvdbStudioRegistryKey(string registryKey)
        {
            try
            {
                var nvdbHome = Microsoft.Win32.Registry.GetValue(registryKey, "NVDB_HOME", "") as string;
                return nvdbHome != null && System.IO.File.Exists(nvdbHome + @"\NvdbStudio.exe");
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool IsNvdbStudioPresent()
        {
            return TestNvdbStudioRegistryKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\EMENTOR\NVDB")
                   || TestNvdbStudioRegistryKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\EMENTOR\NVDB");
        }

        private void RecentlyUsedRecentlyUsedBindersChanged(object sender, EventArgs e)
        {
            m_Log.Debug("RecentlyUsedRecentlyUsedBindersChanged");
            InitializeData();
        }

        private void InitializeData()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(InitializeData));
            }
            else
            {
                m_Log.Debug("InitializeData");
                foreach (var startPageRub in tableLayoutPanel2.Controls.OfType<StartPageRub>())
                {
                    startPageRub.PathClicked -= RubPathClicked;
                }
                tableLayoutPanel2.Controls.Clear();
                var recentlyUsedBindersQueueCopy = new Queue<DocumentInformation>(RecentlyUsed.RecentlyUsedBinders);
                while (recentlyUsedBindersQueueCopy.Count > 0)
                {
                    var e = recentlyUsedBindersQueueCopy.Dequeue();

                    var rub = new StartPageRub(e) { Dock = DockStyle.Fill };
                    rub.PathClicked += RubPathClicked;
                    rub.BackColor = Color.Transparent;
                    tableLayoutPanel2.Controls.Add(rub);
                }
            }
        }

        private void RubPathClicked(object sender, RubEventArgs e)
        {
            OpenBinderThenClose(e.Path);
        }

        public override string Text
        {
            get
            {
                var retval = Cyvovo.Novapoint.Core.ConfigurationResources.StartPageWindowText;

                return retval;
            }
        }

        private void OpenClick(object sender, EventArgs e)
        {
            if (m_ActionOpen != null && m_ActionOpen.IsAllowedToRun())
                m_ActionOpen.Execute();

        }

        private void NewClick(object sender, EventArgs e)
        {
            if (m_ActionNewModel != null && m_ActionNewModel.IsAllowedToRun())
                m_ActionNewModel.Execute();
        }


        void OpenBinderThenClose(string path)
        {
            if (String.IsNullOrWhiteSpace(path))
            {
                return;
            }
            else
            {
                if (m_ActionOpen != null && m_ActionOpen.IsAllowedToRun())
                {
                    var success = BinderActions.OpenBinder(path);

                    if (checkBoxCloseOnLoad.Checked && success)
                        Close();
                }
            }
        }

        private void labelOpenWorkset_Click(object sender, EventArgs e)
        {
            var action = ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_OPENWORKSET);
            if (action != null && action.IsAllowedToRun())
                action.Execute();
        }

        private void labelCheckout_Click(object sender, EventArgs e)
        {
            var action = ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_ADDQUADRIDCMPROJECT);
            if (action != null && action.IsAllowedToRun())
                action.Execute();
        }

        private void labelNvdbCheckout_Click(object sender, EventArgs e)
        {
            var action = ApplicationBase.Instance.ActionManager.Find(NVDBSTUDIO_ACTIONS_NEW_NVDB_PROJECT);
            if (action != null && action.IsAllowedToRun())
                action.Execute();
        }

        private void PictureBox4_Click(object sender, EventArgs e)
        {
            var action = ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_REMOVEWORKSETFORM);
            if (action != null)
                action.Execute();
        }

        private void linkLabelCleanupOldWorkset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var action = ApplicationBase.Instance.ActionManager.Find(SERVERACTIONS_REMOVEWORKSETFORM);
            if (action != null)
                action.Execute();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                if (m_ActionNewModel != null)
                    m_ActionNewModel.Changed -= ActionNewModelChanged;
                if (m_ActionOpen != null)
                    m_ActionOpen.Changed -= ActionOpenChanged;
                if (m_ActionOpenWorkset != null)
                    m_ActionOpenWorkset.Changed -= ActionOpenWorksetChanged;
                if (m_ActionAddProject != null)
                    m_ActionAddProject.Changed -= ActionAddProjectChanged;
                if (m_ActionNvdbCheckout != null)
                    m_ActionNvdbCheckout.Changed -= ActionNvdbCheckoutChanged;
                RecentlyUsed.RecentlyUsedBindersChanged -= RecentlyUsedRecentlyUsedBindersChanged;
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxOpenWorkset = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanelNvdbCheckout = new System.Windows.Forms.TableLayoutPanel();
            this.labelNvdbCheckout = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.labelNvdbCheckoutDesc = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pictureBoxNvdbCheckout = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.labelNew = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.labelNewDesc = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.labelOpen = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.labelOpenDesc = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelOpenWorkset = new System.Windows.Forms.TableLayoutPanel();
            this.labelOpenWorkset = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.labelOpenWorksetDesc = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.groupBoxOpenWorkset = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.labelCheckout = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.labelCheckoutDesc = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new Cyvovo.Novapoint.Forms.CustomLabel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxCloseOnLoad = new System.Windows.Forms.CheckBox();
            this.checkBoxShowStartup = new System.Windows.Forms.CheckBox();
            this.linkLabelCleanupOldWorkset = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOpenWorkset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanelNvdbCheckout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNvdbCheckout)).BeginInit();
            this.tableLayoutPanel10.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanelOpenWorkset.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.tableLayoutPanel8);
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel6, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.pictureBox2, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.pictureBoxOpenWorkset, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.pictureBox3, 0, 3);
            this.tableLayoutPanel6.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanelNvdbCheckout, 1, 4);
            this.tableLayoutPanel6.Controls.Add(this.pictureBoxNvdbCheckout, 0, 4);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel10, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel11, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanelOpenWorkset, 1, 2);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel12, 1, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel6, 4);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Image = Cyvovo.Novapoint.Properties.Resources.NewIcon_starpage_128;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.NewClick);
            // 
            // pictureBoxOpenWorkset
            // 
            this.pictureBoxOpenWorkset.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxOpenWorkset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxOpenWorkset.Image = Cyvovo.Novapoint.Properties.Resources.OpenWorksetIcon_startpage_128;
            resources.ApplyResources(this.pictureBoxOpenWorkset, "pictureBoxOpenWorkset");
            this.pictureBoxOpenWorkset.Name = "pictureBoxOpenWorkset";
            this.pictureBoxOpenWorkset.TabStop = false;
            this.pictureBoxOpenWorkset.Click += new System.EventHandler(this.labelOpenWorkset_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Image = Cyvovo.Novapoint.Properties.Resources.JoinProjectIcon_startpage_128;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.labelCheckout_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = Cyvovo.Novapoint.Properties.Resources.OpenIcon_startpage_128;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.OpenClick);
            // 
            // tableLayoutPanelNvdbCheckout
            // 
            resources.ApplyResources(this.tableLayoutPanelNvdbCheckout, "tableLayoutPanelNvdbCheckout");
            this.tableLayoutPanelNvdbCheckout.Controls.Add(this.labelNvdbCheckout, 0, 0);
            this.tableLayoutPanelNvdbCheckout.Controls.Add(this.labelNvdbCheckoutDesc, 0, 2);
            this.tableLayoutPanelNvdbCheckout.Controls.Add(this.groupBox5, 0, 1);
            this.tableLayoutPanelNvdbCheckout.Name = "tableLayoutPanelNvdbCheckout";
            // 
            // labelNvdbCheckout
            // 
            resources.ApplyResources(this.labelNvdbCheckout, "labelNvdbCheckout");
            this.labelNvdbCheckout.BackColor = System.Drawing.Color.Transparent;
            this.labelNvdbCheckout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelNvdbCheckout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.labelNvdbCheckout.Name = "labelNvdbCheckout";
            this.labelNvdbCheckout.PathEllipsis = true;
            this.labelNvdbCheckout.WordBreak = false;
            this.labelNvdbCheckout.Click += new System.EventHandler(this.labelNvdbCheckout_Click);
            // 
            // labelNvdbCheckoutDesc
            // 
            this.labelNvdbCheckoutDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelNvdbCheckoutDesc.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.labelNvdbCheckoutDesc, "labelNvdbCheckoutDesc");
            this.labelNvdbCheckoutDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.labelNvdbCheckoutDesc.Name = "labelNvdbCheckoutDesc";
            this.labelNvdbCheckoutDesc.PathEllipsis = false;
            this.labelNvdbCheckoutDesc.WordBreak = true;
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // pictureBoxNvdbCheckout
            // 
            this.pictureBoxNvdbCheckout.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxNvdbCheckout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxNvdbCheckout.Image = Cyvovo.Novapoint.Properties.Resources.start_page_NVDB_checkout_128;
            resources.ApplyResources(this.pictureBoxNvdbCheckout, "pictureBoxNvdbCheckout");
            this.pictureBoxNvdbCheckout.Name = "pictureBoxNvdbCheckout";
            this.pictureBoxNvdbCheckout.TabStop = false;
            this.pictureBoxNvdbCheckout.Click += new System.EventHandler(this.labelNvdbCheckout_Click);
            // 
            // tableLayoutPanel10
            // 
            resources.ApplyResources(this.tableLayoutPanel10, "tableLayoutPanel10");
            this.tableLayoutPanel10.Controls.Add(this.labelNew, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.labelNewDesc, 0, 2);
            this.tableLayoutPanel10.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            // 
            // labelNew
            // 
            resources.ApplyResources(this.labelNew, "labelNew");
            this.labelNew.BackColor = System.Drawing.Color.Transparent;
            this.labelNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelNew.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.labelNew.Name = "labelNew";
            this.labelNew.PathEllipsis = true;
            this.labelNew.WordBreak = false;
            this.labelNew.Click += new System.EventHandler(this.NewClick);
            // 
            // labelNewDesc
            // 
            this.labelNewDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelNewDesc.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.labelNewDesc, "labelNewDesc");
            this.labelNewDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.labelNewDesc.Name = "labelNewDesc";
            this.labelNewDesc.PathEllipsis = false;
            this.labelNewDesc.WordBreak = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel11
            // 
            resources.ApplyResources(this.tableLayoutPanel11, "tableLayoutPanel11");
            this.tableLayoutPanel11.Controls.Add(this.labelOpen, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.labelOpenDesc, 0, 2);
            this.tableLayoutPanel11.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            // 
            // labelOpen
            // 
            resources.ApplyResources(this.labelOpen, "labelOpen");
            this.labelOpen.BackColor = System.Drawing.Color.Transparent;
            this.labelOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOpen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.labelOpen.Name = "labelOpen";
            this.labelOpen.PathEllipsis = true;
            this.labelOpen.WordBreak = false;
            this.labelOpen.Click += new System.EventHandler(this.OpenClick);
            // 
            // labelOpenDesc
            // 
            resources.ApplyResources(this.labelOpenDesc, "labelOpenDesc");
            this.labelOpenDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelOpenDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelOpenDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.labelOpenDesc.Name = "labelOpenDesc";
            this.labelOpenDesc.PathEllipsis = false;
            this.labelOpenDesc.WordBreak = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanelOpenWorkset
            // 
            resources.ApplyResources(this.tableLayoutPanelOpenWorkset, "tableLayoutPanelOpenWorkset");
            this.tableLayoutPanelOpenWorkset.Controls.Add(this.labelOpenWorkset, 0, 0);
            this.tableLayoutPanelOpenWorkset.Controls.Add(this.labelOpenWorksetDesc, 0, 2);
            this.tableLayoutPanelOpenWorkset.Controls.Add(this.groupBoxOpenWorkset, 0, 1);
            this.tableLayoutPanelOpenWorkset.Name = "tableLayoutPanelOpenWorkset";
            // 
            // labelOpenWorkset
            // 
            resources.ApplyResources(this.labelOpenWorkset, "labelOpenWorkset");
            this.labelOpenWorkset.BackColor = System.Drawing.Color.Transparent;
            this.labelOpenWorkset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOpenWorkset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.labelOpenWorkset.Name = "labelOpenWorkset";
            this.labelOpenWorkset.PathEllipsis = true;
            this.labelOpenWorkset.WordBreak = false;
            this.labelOpenWorkset.Click += new System.EventHandler(this.labelOpenWorkset_Click);
            // 
            // labelOpenWorksetDesc
            // 
            resources.ApplyResources(this.labelOpenWorksetDesc, "labelOpenWorksetDesc");
            this.labelOpenWorksetDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelOpenWorksetDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelOpenWorksetDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.labelOpenWorksetDesc.Name = "labelOpenWorksetDesc";
            this.labelOpenWorksetDesc.PathEllipsis = false;
            this.labelOpenWorksetDesc.WordBreak = true;
            // 
            // groupBoxOpenWorkset
            // 
            resources.ApplyResources(this.groupBoxOpenWorkset, "groupBoxOpenWorkset");
            this.groupBoxOpenWorkset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.groupBoxOpenWorkset.Name = "groupBoxOpenWorkset";
            this.groupBoxOpenWorkset.TabStop = false;
            // 
            // tableLayoutPanel12
            // 
            resources.ApplyResources(this.tableLayoutPanel12, "tableLayoutPanel12");
            this.tableLayoutPanel12.Controls.Add(this.labelCheckout, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.labelCheckoutDesc, 0, 2);
            this.tableLayoutPanel12.Controls.Add(this.groupBox4, 0, 1);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            // 
            // labelCheckout
            // 
            resources.ApplyResources(this.labelCheckout, "labelCheckout");
            this.labelCheckout.BackColor = System.Drawing.Color.Transparent;
            this.labelCheckout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelCheckout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.labelCheckout.Name = "labelCheckout";
            this.labelCheckout.PathEllipsis = true;
            this.labelCheckout.WordBreak = false;
            this.labelCheckout.Click += new System.EventHandler(this.labelCheckout_Click);
            // 
            // labelCheckoutDesc
            // 
            resources.ApplyResources(this.labelCheckoutDesc, "labelCheckoutDesc");
            this.labelCheckoutDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelCheckoutDesc.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelCheckoutDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.labelCheckoutDesc.Name = "labelCheckoutDesc";
            this.labelCheckoutDesc.PathEllipsis = false;
            this.labelCheckoutDesc.WordBreak = true;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.label1.Name = "label1";
            this.label1.PathEllipsis = true;
            this.label1.WordBreak = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(226)))), ((int)(((byte)(228)))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 4);
            this.tableLayoutPanel3.Controls.Add(this.pictureBox5, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Image = Cyvovo.Novapoint.Properties.Resources.NovapointDCM_Neg_h25;
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel9, 0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.checkBoxCloseOnLoad, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.checkBoxShowStartup, 0, 2);
            this.tableLayoutPanel9.Controls.Add(this.linkLabelCleanupOldWorkset, 0, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // checkBoxCloseOnLoad
            // 
            resources.ApplyResources(this.checkBoxCloseOnLoad, "checkBoxCloseOnLoad");
            this.checkBoxCloseOnLoad.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.StartpageCloseAfterLoad;
            this.checkBoxCloseOnLoad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCloseOnLoad.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "StartpageCloseAfterLoad", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxCloseOnLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.checkBoxCloseOnLoad.Name = "checkBoxCloseOnLoad";
            this.checkBoxCloseOnLoad.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowStartup
            // 
            resources.ApplyResources(this.checkBoxShowStartup, "checkBoxShowStartup");
            this.checkBoxShowStartup.Checked = global::Cyvovo.Novapoint.Properties.Settings.Default.StartpageShowOnStartup;
            this.checkBoxShowStartup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowStartup.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Cyvovo.Novapoint.Properties.Settings.Default, "StartpageShowOnStartup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxShowStartup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.checkBoxShowStartup.Name = "checkBoxShowStartup";
            this.checkBoxShowStartup.UseVisualStyleBackColor = true;
            // 
            // linkLabelCleanupOldWorkset
            // 
            resources.ApplyResources(this.linkLabelCleanupOldWorkset, "linkLabelCleanupOldWorkset");
            this.linkLabelCleanupOldWorkset.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(194)))), ((int)(((byte)(249)))));
            this.linkLabelCleanupOldWorkset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.linkLabelCleanupOldWorkset.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.linkLabelCleanupOldWorkset.Name = "linkLabelCleanupOldWorkset";
            this.linkLabelCleanupOldWorkset.TabStop = true;
            this.linkLabelCleanupOldWorkset.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCleanupOldWorkset_LinkClicked);
            // 
            // StartPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(78)))), ((int)(((byte)(78)))));
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "StartPage";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOpenWorkset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanelNvdbCheckout.ResumeLayout(false);
            this.tableLayoutPanelNvdbCheckout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNvdbCheckout)).EndInit();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanelOpenWorkset.ResumeLayout(false);
            this.tableLayoutPanelOpenWorkset.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Designer generated code

        private IContainer components;
        private CustomLabel labelOpen;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CustomLabel labelNew;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBoxOpenWorkset;
        private System.Windows.Forms.PictureBox pictureBox3;
        private CustomLabel labelOpenWorkset;
        private CustomLabel labelCheckout;
        private System.Windows.Forms.Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.CheckBox checkBoxCloseOnLoad;
        private System.Windows.Forms.CheckBox checkBoxShowStartup;
        private TableLayoutPanel tableLayoutPanel10;
        private CustomLabel labelNewDesc;
        private TableLayoutPanel tableLayoutPanel11;
        private CustomLabel labelOpenDesc;
        private TableLayoutPanel tableLayoutPanelOpenWorkset;
        private CustomLabel labelOpenWorksetDesc;
        private TableLayoutPanel tableLayoutPanel12;
        private CustomLabel labelCheckoutDesc;
        private CustomLabel label1;
        private CustomLabel labelNvdbCheckout;
        private CustomLabel labelNvdbCheckoutDesc;
        private TableLayoutPanel tableLayoutPanelNvdbCheckout;
        private PictureBox pictureBoxNvdbCheckout;
        private PictureBox pictureBox5;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label2;
        private GroupBox groupBox2;
        private GroupBox groupBox5;
        private GroupBox groupBox3;
        private GroupBox groupBoxOpenWorkset;
        private GroupBox groupBox4;
        private TableLayoutPanel tableLayoutPanel3;
        private LinkLabel linkLabelCleanupOldWorkset;
        #endregion
    }
}
