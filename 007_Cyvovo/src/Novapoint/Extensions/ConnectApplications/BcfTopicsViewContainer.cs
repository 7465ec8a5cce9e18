/*
 * Hosts a topics view in a UI pane and picks which implementation to use from the active model.
 * The constructor subscribes to active-model, access and session-token events on ApplicationBase.
 * Access and token events are passed on to the current view only while the pane is open. On
 * opening and on each active-model change, the previous view is closed, ChooseTopics replaces it,
 * and the new one runs Initialize(true), AfterInitialize and an awaited UpdateUI in that order.
 * Local models get no view, cannot open the pane and close it if it is open.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Topics;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    public class BcfTopicsViewContainer : UiViewBase, ITopicsViewContainer
    {
        private static readonly ILog s_Log = LogManager.GetLogger(typeof(BcfTopicsViewContainer));
        /// <summary>
        /// The active topics view, or null before the first ChooseTopics call and whenever the
        /// active model is a local model.
        /// </summary>
        private ITopicsView _currentTopics = null;
        /// <summary>
        /// Last model handled by DataManagerOnActiveModelChanged, used to skip repeated
        /// notifications for the same model; it becomes null when the active model is not a
        /// QuadriModel.
        /// </summary>
        QuadriModel CurrentQuadriModel { get; set; }

        public ITopicsView CurrentTopics
        {
            get
            {
                return this._currentTopics;
            }
        }

        public BcfTopicsViewContainer()
        {
            this.InitEventHandlers();
        }

        protected override async void OnOpen(FormOpenEventArgs e)
        {
            base.OnOpen(e);

            // The previous view is closed here because ChooseTopics only overwrites the reference
            // and would otherwise leave it open.
            if (this._currentTopics != null)
                this._currentTopics.Close();

            this.ChooseTopics();

            if (this._currentTopics != null)
            {
                // Same start-up sequence as in DataManagerOnActiveModelChanged, except that here
                // it runs without checking RibbonButtonChecked.
                this._currentTopics.Initialize(true);
                this._currentTopics.AfterInitialize();
                await this._currentTopics.UpdateUI();
            }
        }

        /// <summary>
        /// The token subscription attaches only to the session that exists at this moment, so
        /// AccessManager_AccessChanged attaches it again to later sessions.
        /// </summary>
        private void InitEventHandlers()
        {
            ApplicationBase.DataManager.ActiveModelChanged +=
                DataManagerOnActiveModelChanged;

            ApplicationBase.AccessManager.AccessChanged +=
                AccessManager_AccessChanged;

            if (ApplicationBase.AccessManager.CurrentSession is ISessionTokenChanged currentSession)
            {
                currentSession.TokenChanged += CurrentSession_TokenChanged;
            }
        }

        /// <summary>
        /// Removes the same three subscriptions that InitEventHandlers adds, including the one on
        /// whatever session is current at the time of the call.
        /// </summary>
        private void DisposeEventHandlers()
        {
            ApplicationBase.DataManager.ActiveModelChanged -=
                DataManagerOnActiveModelChanged;
            ApplicationBase.AccessManager.AccessChanged -=
                AccessManager_AccessChanged;

            if (ApplicationBase.AccessManager.CurrentSession is ISessionTokenChanged currentSession)
            {
                currentSession.TokenChanged -= CurrentSession_TokenChanged;
            }
        }

        private void CurrentSession_TokenChanged(object sender, AccessEventArgs e)
        {
            // Token changes are dropped while signed out, and also when the event carries an
            // access result with no session. A null e passes through to the view.
            if (!ApplicationBase.AccessManager.IsSignedIn) return;

            if (e != null && e.AccessResult != null && e.AccessResult.Session == null) return;

            if (this.IsOpen && this._currentTopics != null)
            {
                this._currentTopics.CurrentSession_TokenChanged(sender, e);
            }
        }

        private void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            if (this.IsOpen && this._currentTopics != null)
            {
                this._currentTopics.AccessManager_AccessChanged(sender, e);
            }

            // The session may have been replaced by the access change, so the token handler is
            // attached to the current one. Removing before adding keeps it to one subscription,
            // and removing a handler that was never attached does nothing.
            if (ApplicationBase.AccessManager != null)
            {
                if (ApplicationBase.AccessManager.CurrentSession is ISessionTokenChanged currentSession)
                {
                    currentSession.TokenChanged -= CurrentSession_TokenChanged;
                    currentSession.TokenChanged += CurrentSession_TokenChanged;
                }
            }
        }

        private async void DataManagerOnActiveModelChanged(object sender, EventArgs eventArgs)
        {
            // This is a reference comparison. A non-QuadriModel active model never equals the
            // stored value because the cast below stores null, so such notifications always run.
            if (CurrentQuadriModel == ApplicationBase.DataManager.ActiveModel) return;

            CurrentQuadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // Runs before the old view is closed and before the null check, so switching to a
            // local model closes the pane even though ChooseTopics will leave no view.
            this.CloseTopicsPaneIfLocalModel();

            if (this._currentTopics != null)
                this._currentTopics.Close();

            if (CurrentQuadriModel == null) return;

            this.ChooseTopics();

            // After a model switch, the new view is started only if its ribbon button is checked.
            // For a local model the view is null and nothing starts.
            if (this._currentTopics != null && this._currentTopics.RibbonButtonChecked)
            {
                this._currentTopics.Initialize(true);
                this._currentTopics.AfterInitialize();
                await this._currentTopics.UpdateUI();
            }
        }

        /// <summary>
        /// Maps the active model to a view. A local model gives null, and a TCModel with a
        /// non-blank TcpsProjectId gives BcfTopicsView. Every other case gets
        /// TopicsInSameButtonWithBCF, including a null model, a non-QuadriModel, a TCModel without
        /// a project id, Other and unknown categories.
        /// </summary>
        private void ChooseTopics()
        {
            switch (ApplicationBase.DataManager.ActiveModel)
            {
                case null:
                    // The active model is null here, so the view is built with a null model.
                    this._currentTopics = new TopicsInSameButtonWithBCF(this, ApplicationBase.DataManager.ActiveModel as QuadriModel);
                    return;

                case QuadriModel model:
                    switch (model.Category)
                    {
                        case QuadriModelCategory.LocalModel:
                            this._currentTopics = null;
                            break;

                        case QuadriModelCategory.TCModel:                            
                            // A missing ServerSource counts as blank, because the null-conditional
                            // chain yields null and IsNullOrWhiteSpace treats null, empty and
                            // whitespace alike.
                            if (string.IsNullOrWhiteSpace(model?.ServerSource?.Properties.TcpsProjectId))
                            {
                                this._currentTopics = new TopicsInSameButtonWithBCF(this, ApplicationBase.DataManager.ActiveModel as QuadriModel);                                
                            }
                            else
                            {
                                this._currentTopics = new BcfTopicsView(this);
                            }
                            break;

                        case QuadriModelCategory.Other:
                            this._currentTopics = new TopicsInSameButtonWithBCF(this, ApplicationBase.DataManager.ActiveModel as QuadriModel);
                            break;

                        default:
                            this._currentTopics = new TopicsInSameButtonWithBCF(this, ApplicationBase.DataManager.ActiveModel as QuadriModel);
                            break;
                    }
                    break;

                default:
                    this._currentTopics = new TopicsInSameButtonWithBCF(this, ApplicationBase.DataManager.ActiveModel as QuadriModel);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The current view is closed before base disposal.
            if (this._currentTopics != null)
                this._currentTopics.Close();

            base.Dispose(disposing);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Opening is allowed only for a QuadriModel that is not a local model, which is narrower
        /// than ChooseTopics: it also builds a view for a null model.
        /// </summary>
        public override bool CanOpen()
        {
            if (!(ApplicationBase.DataManager.ActiveModel is QuadriModel model))
            {
                return false;
            }

            if (model.Category == QuadriModelCategory.LocalModel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called from DataManagerOnActiveModelChanged and public to other callers; it does nothing
        /// unless the active model is a local QuadriModel and the pane is open.
        /// </summary>
        public void CloseTopicsPaneIfLocalModel()
        {
            if (!(ApplicationBase.DataManager.ActiveModel is QuadriModel model))
            {
                return;
            }

            if (model.Category == QuadriModelCategory.LocalModel)
            {
                if (this.IsOpen)
                    this.Close();
            }
        }

        /// <summary>
        /// The pane is always reported visible; CanOpen alone decides whether it can open.
        /// </summary>
        public override bool IsVisible()
        {
            return true;
        }

        public override bool ShownInHomeTab => true;

        /// <summary>
        /// Reports BCFxml for TopicsInSameButtonWithBCF, BcfApi for BcfTopicsView, and None when
        /// there is no view or it is of another type.
        /// </summary>
        public TopicsTypeEnum TopicsType 
        {
            get
            {
                if(this._currentTopics == null)
                {
                    return TopicsTypeEnum.None;
                }
                else if (this._currentTopics is TopicsInSameButtonWithBCF)
                {
                    return TopicsTypeEnum.BCFxml;
                }
                else if (this._currentTopics is BcfTopicsView)
                {
                    return TopicsTypeEnum.BcfApi;
                }
                else
                {
                    return TopicsTypeEnum.None;
                }
            }
        }
    }
}
