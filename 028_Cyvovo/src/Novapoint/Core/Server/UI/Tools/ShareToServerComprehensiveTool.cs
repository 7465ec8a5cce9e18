using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.UI.OSG;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public class ShareToServerComprehensiveTool : ComprehensiveTool
    {
        private ShowLocalChangesInListTool m_ListTool;

        private bool m_asyncRenderingBeforeEnter;

        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static ShareToServerComprehensiveTool()
        {
            new Utilities();
        }

        public ShareToServerComprehensiveTool()
            : base(false, new ShareToolOptions())
        {
        }

        public override string ModusText
        {
            get { return Resource1.ToolModus_Share; }
        }

        protected override void OnBeforeEnter(ToolActivationArgs args, ref bool cancel)
        {
            base.OnBeforeEnter(args, ref cancel);

            // cancel set false to indicate we are handling the null quadriModel Case
            cancel = false;

            QuadriModel quadriModel = null;
            if (args != null)
            {
                quadriModel = args.Target as QuadriModel;
            }

            // If the QuadriModel is null at this stage, we try resolving the same from the Active model
            if (quadriModel == null)
            {
                quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            }

            // if the quadriModel is still null throw an Exception, as there is no model present to which we could attach the share tool   
            if (quadriModel == null)
            {
                throw new InvalidOperationException("No Active Model!");
            }

            CurrentModel = quadriModel;

            ShareToolOptions options = Options as ShareToolOptions;
            if (options != null)
            {
                options.ReleaseReservations = false;
            }
            // close the asynchronous rendering, if it is set
            m_asyncRenderingBeforeEnter = OsgCommonSettings.Default.AsynchronousRenderingEnabled;
            OsgCommonSettings.Default.AsynchronousRenderingEnabled = false;
        }

        protected override void Confirm(ref bool doConfirm)
        {
            doConfirm = false;

            try
            {
                ShareToolOptions shareWithServerToolOptions = Options as ShareToolOptions;
                bool releaseReservations = shareWithServerToolOptions != null && shareWithServerToolOptions.ReleaseReservations;
                bool shareAll = true;
                ItemsToShare itemsToShare = null;
                if (shareWithServerToolOptions != null)
                {
                    shareAll = shareWithServerToolOptions.ShareAll;
                    itemsToShare = shareWithServerToolOptions.ItemsToShare;
                }

                doConfirm = Share.Run(CurrentModel, releaseReservations, shareAll, itemsToShare, null);
                ServerUI.RefreshLocallyChangedFlag(CurrentModel);
            }
            catch (ServerAccessException e)
            {
                m_Log.Error("Exception while running share!", e);

                //handling license exceptions
                if (!ServerOperations.HandleServerAccessException(e))
                {
                    throw;
                }
            }
        }

        protected override void Exit()
        {
            base.Exit();
            ShareToolOptions shareOptions = Options as ShareToolOptions;
            if (shareOptions != null)
            {
                shareOptions.CloseWindow2D();
                shareOptions.CloseWindow3D();
                shareOptions.CloseSelectTasksToShareDialog();
                shareOptions.ResultFeatureIDToTaskTypeIDs = null;
                shareOptions.ResultNetElementIDToTaskTypeIDs = null;
                shareOptions.ShareAll = true;
                shareOptions.SelectedTaskTypeIDs = null;
                shareOptions.ItemsToShare = null;
                shareOptions.SelectTasksToShareDialog_OkPressed = false;
            }

            // release async rendering
            OsgCommonSettings.Default.AsynchronousRenderingEnabled = m_asyncRenderingBeforeEnter;
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_ListTool = new ShowLocalChangesInListTool();
            subTools.Add(m_ListTool);
        }

        protected QuadriModel CurrentModel
        {
            get
            {
                ShareToolOptions options = Options as ShareToolOptions;
                if (options == null)
                {
                    return null;
                }

                return options.CurrentModel;
            }

            set
            {
                ShareToolOptions options = Options as ShareToolOptions;
                if (options == null)
                {
                    return;
                }

                if (value != options.CurrentModel)
                {
                    options.CurrentModel = value;
                    m_ListTool.CurrentModel = options.CurrentModel;
                }
            }
        }

        public override bool CanActivate(ToolActivationArgs args)
        {
            return ServerActions.CanShare(args != null ? args.Target : null);
        }

        protected override bool CanConfirm()
        {
            return true;
        }


        private bool CanSaveBeCompleted(QuadriModel quadriModel)
        {
            return true;
        }
    }
}
