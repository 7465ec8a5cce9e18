/*
 * Connects a statusbar driver to the statusbar manager and to the statusbar that the manager's
 * added event passes as sender. OnAddManagerObservers subscribes to the manager's added and
 * removed events. An added statusbar is stored in Statusbar, given the parent driver and observed
 * on 23 change events, and each event is routed through a private handler that casts the sender
 * and calls a matching virtual hook. A removed statusbar loses its driver, its docking and all 23
 * subscriptions. The hooks are empty here, so derived drivers react to statusbar changes by
 * overriding them, and they also supply HasStatusbar and Height.
 */
using System;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.UI.Forms;
using System.Windows.Forms;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI.Driver
{
    /// <summary>
    /// A derived driver that overrides OnStatusbarAdded or OnStatusbarRemoved must call the base
    /// method, or the 23 subscriptions are not attached or detached.
    /// </summary>
    public abstract class UiStatusbarDriver : UiComponentDriver
    {
        #region Constructor

        /// <summary>
        /// Starts with no statusbar; Statusbar stays null until the manager raises StatusbarAdded.
        /// </summary>
        public UiStatusbarDriver()
        {
            Statusbar = null;
        }

        #endregion Constructor

        #region Dispatching Events

        /// <summary>
        /// Reached from StatusbarAdded after Statusbar has been set, so an override can already use
        /// the property.
        /// </summary>
        protected virtual void OnStatusbarAdded(UiStatusbar statusbar)
        {
            AddStatusbarObservers(statusbar);
        }

        /// <summary>
        /// Reached from StatusbarRemoved; Statusbar still holds the bar at this point, since
        /// nothing in this class resets it.
        /// </summary>
        protected virtual void OnStatusbarRemoved(UiStatusbar statusbar)
        {
            RemoveStatusbarObservers(statusbar);
        }

        /// <summary>
        /// This hook and the ones after it are empty by default. Each is called by one private
        /// handler below, with the sender cast to UiStatusbar, which is null when the sender is of
        /// another type.
        /// </summary>
        protected virtual void OnActivateSnapChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnActiveSnapTypesChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnDrawingRulesChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnSelectedDrawingRuleChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnAutoCadStatusChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnAutoCadAutoStartChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnNovapointCloseChanged(UiStatusbar statusbar)
        {
        }

        /// <summary>
        /// Called through the handler StatusbarStatusScaleTextChanged, whose name has an extra
        /// prefix compared with the event it serves.
        /// </summary>
        protected virtual void OnStatusScaleTextChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusTextChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnModusTextChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusImageChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusTasksChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusFeaturesChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusNetworksChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusCoordinatesChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusUnitSystemChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusConnectedChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnStatusServerChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnProgressMessageChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnProgressSystemVisibleChanged(UiStatusbar statusbar)
        {
        }

        protected virtual void OnAccessManagerChanged(UiStatusbar statusbar)
        {
        }

        /// <summary>
        /// The only hook that also receives the event arguments, which AccessStatusChanged passes
        /// through unchanged.
        /// </summary>
        protected virtual void OnAccessStatusChanged(UiStatusbar statusbar, AccessEventArgs args)
        {
        }

        protected virtual void OnAccessUIConfigChanged(UiStatusbar statusbar)
        {
        }

        #endregion Dispatching Events

        /// <summary>
        /// Method groups are subscribed directly here. The -= in OnRemoveManagerObservers still
        /// removes them, because delegates for the same method and target compare equal.
        /// </summary>
        protected override void OnAddManagerObservers(UiManager uiManager)
        {
            if (uiManager == null)
                return;
            uiManager.StatusbarManager.StatusbarAdded += StatusbarAdded;
            uiManager.StatusbarManager.StatusbarRemoved += StatusbarRemoved;
        }

        protected override void OnRemoveManagerObservers(UiManager uiManager)
        {
            if (uiManager == null)
                return;
            uiManager.StatusbarManager.StatusbarAdded -= StatusbarAdded;
            uiManager.StatusbarManager.StatusbarRemoved -= StatusbarRemoved;
        }

        /// <summary>
        /// The cast result is stored even when it is null, replacing any earlier statusbar, and the
        /// observers are then attached to it.
        /// </summary>
        private void StatusbarAdded(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            // Statusbar is set before OnStatusbarAdded runs, so the hook and OnScaleFactorChanged
            // already see the new bar.
            Statusbar = statusbar;
            OnStatusbarAdded(statusbar);
        }

        /// <summary>
        /// Statusbar is left as it is; only the removed bar's observers, driver link and docking
        /// are undone.
        /// </summary>
        private void StatusbarRemoved(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusbarRemoved(statusbar);
        }

        #region Observing

        /// <summary>
        /// Each handler in this group passes on only the cast sender and drops the EventArgs.
        /// </summary>
        private void ActivateSnapChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnActivateSnapChanged(statusbar);
        }

        private void ActiveSnapTypesChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnActiveSnapTypesChanged(statusbar);
        }

        private void DrawingRulesChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnDrawingRulesChanged(statusbar);
        }

        private void SelectedDrawingRuleChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnSelectedDrawingRuleChanged(statusbar);
        }

        /// <summary>
        /// Created once from DrawingRulesChanged, whose EventArgs parameter accepts
        /// DrawingRuleChangedEventArgs through delegate contravariance; RemoveStatusbarObservers
        /// unsubscribes it only when it exists.
        /// </summary>
        private EventHandler<DrawingRuleChangedEventArgs> m_DrawingRulesChangedHandler;

        private void StatusTextChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusTextChanged(statusbar);
        }

        private void ModusTextChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnModusTextChanged(statusbar);
        }

        private void StatusImageChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusImageChanged(statusbar);
        }

        private void StatusTasksChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusTasksChanged(statusbar);
        }

        private void StatusFeaturesChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusFeaturesChanged(statusbar);
        }

        private void StatusCoordinatesChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusCoordinatesChanged(statusbar);
        }

        private void StatusUnitSystemChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusUnitSystemChanged(statusbar);
        }

        private void StatusConnectedChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusConnectedChanged(statusbar);
        }

        private void StatusServerChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusServerChanged(statusbar);
        }

        private void ProgressMessageChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnProgressMessageChanged(statusbar);
        }

        private void ProgressSystemVisibleChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnProgressSystemVisibleChanged(statusbar);
        }

        /// <summary>
        /// Sets Parent as the statusbar's driver, then subscribes all 23 change events; a null
        /// statusbar is ignored. RemoveStatusbarObservers undoes the same 23, so an event added
        /// here needs a matching removal there.
        /// </summary>
        protected void AddStatusbarObservers(UiStatusbar statusbar)
        {
            if (statusbar == null)
                return;

            statusbar.Driver = Parent;
            // Created on the first call and reused for every later statusbar, so the instance
            // removed later is the one that was added.
            if (m_DrawingRulesChangedHandler == null)
            {
                m_DrawingRulesChangedHandler = DrawingRulesChanged;
            }
            statusbar.ActivateSnapChanged += ActivateSnapChanged;
            statusbar.ActiveSnapTypesChanged += ActiveSnapTypesChanged;
            // Only the drawing-rules event uses the cached typed delegate; every other
            // subscription here is a method group.
            statusbar.DrawingRulesChanged += m_DrawingRulesChangedHandler;
            statusbar.CurrentDrawingRuleChanged += SelectedDrawingRuleChanged;
            statusbar.AutoCadStatusChanged += AutoCadStatusChanged;
            statusbar.AutoCadAutoStartChanged += AutoCadAutoStartChanged;
            statusbar.NovapointAutoCloseChanged += NovapointAutoCloseChanged;
            statusbar.StatusTextChanged += StatusTextChanged;
            statusbar.StatusScaleTextChanged += StatusbarStatusScaleTextChanged;
            statusbar.ModusTextChanged += ModusTextChanged;
            statusbar.StatusImageChanged += StatusImageChanged;
            statusbar.StatusTasksChanged += StatusTasksChanged;
            statusbar.StatusFeaturesChanged += StatusFeaturesChanged;
            statusbar.StatusNetworksChanged += StatusNetworksChanged;
            statusbar.StatusCoordinatesChanged += StatusCoordinatesChanged;
            statusbar.StatusUnitSystemChanged += StatusUnitSystemChanged;
            statusbar.StatusConnectedChanged += StatusConnectedChanged;
            statusbar.StatusServerChanged += StatusServerChanged;
            statusbar.ProgressMessageChanged += ProgressMessageChanged;
            statusbar.ProgressSystemVisibleChanged += ProgressSystemVisibleChanged;
            statusbar.AccessManagerChanged += AccessManagerChanged;
            statusbar.AccessStatusChanged += AccessStatusChanged;
            statusbar.AccessUIConfigChanged += AccessUIConfigChanged;
        }

        /// <summary>
        /// Same cast-and-forward pattern as the handlers above, declared after
        /// AddStatusbarObservers.
        /// </summary>
        private void StatusNetworksChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusNetworksChanged(statusbar);
        }

        private void StatusbarStatusScaleTextChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnStatusScaleTextChanged(statusbar);
        }

        /// <summary>
        /// Being nested, this delegate type is named from outside as
        /// UiStatusbarDriver.ScaleFactorChangedHandler; it carries ScaleFactorEventArgs.
        /// </summary>
        public delegate void ScaleFactorChangedHandler(object sender, ScaleFactorEventArgs args);

        private void NovapointAutoCloseChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnNovapointCloseChanged(statusbar);
        }

        private void AutoCadAutoStartChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnAutoCadAutoStartChanged(statusbar);
        }

        private void AutoCadStatusChanged(object sender, EventArgs e)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnAutoCadStatusChanged(statusbar);
        }

        /// <summary>
        /// Keeps the AccessEventArgs and hands them to OnAccessStatusChanged together with the
        /// statusbar.
        /// </summary>
        private void AccessStatusChanged(object sender, AccessEventArgs accessEventArgs)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnAccessStatusChanged(statusbar, accessEventArgs);
        }

        private void AccessManagerChanged(object sender, EventArgs eventArgs)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnAccessManagerChanged(statusbar);
        }

        private void AccessUIConfigChanged(object sender, EventArgs eventArgs)
        {
            UiStatusbar statusbar = sender as UiStatusbar;
            OnAccessUIConfigChanged(statusbar);
        }

        #endregion Observing

        /// <summary>
        /// Clears the driver and sets Dock to UiDockStyle.None, then unsubscribes the same 23
        /// events AddStatusbarObservers attached; a null statusbar is ignored.
        /// </summary>
        protected void RemoveStatusbarObservers(UiStatusbar statusbar)
        {
            if (statusbar == null)
                return;

            statusbar.Driver = null;
            statusbar.Dock = UiDockStyle.None;
            // The typed handler is removed only if AddStatusbarObservers ever created it.
            if (m_DrawingRulesChangedHandler != null)
            {
                statusbar.DrawingRulesChanged -= m_DrawingRulesChangedHandler;
            }
            statusbar.ActivateSnapChanged -= ActivateSnapChanged;
            statusbar.ActiveSnapTypesChanged -= ActiveSnapTypesChanged;
            statusbar.CurrentDrawingRuleChanged -= SelectedDrawingRuleChanged;
            statusbar.AutoCadStatusChanged -= AutoCadStatusChanged;
            statusbar.AutoCadAutoStartChanged -= AutoCadAutoStartChanged;
            statusbar.NovapointAutoCloseChanged -= NovapointAutoCloseChanged;
            statusbar.StatusTextChanged -= StatusTextChanged;
            statusbar.StatusScaleTextChanged -= StatusbarStatusScaleTextChanged;
            statusbar.ModusTextChanged -= ModusTextChanged;
            statusbar.StatusImageChanged -= StatusImageChanged;
            statusbar.StatusTasksChanged -= StatusTasksChanged;
            statusbar.StatusFeaturesChanged -= StatusFeaturesChanged;
            statusbar.StatusNetworksChanged -= StatusNetworksChanged;
            statusbar.StatusCoordinatesChanged -= StatusCoordinatesChanged;
            statusbar.StatusUnitSystemChanged -= StatusUnitSystemChanged;
            statusbar.StatusConnectedChanged -= StatusConnectedChanged;
            statusbar.StatusServerChanged -= StatusServerChanged;
            statusbar.ProgressMessageChanged -= ProgressMessageChanged;
            statusbar.ProgressSystemVisibleChanged -= ProgressSystemVisibleChanged;
            statusbar.AccessManagerChanged -= AccessManagerChanged;
            statusbar.AccessStatusChanged -= AccessStatusChanged;
            statusbar.AccessUIConfigChanged -= AccessUIConfigChanged;
        }

        #region Properties

        /// <summary>
        /// Within this class only the constructor and StatusbarAdded assign it; the protected
        /// setter lets derived drivers assign it too.
        /// </summary>
        protected UiStatusbar Statusbar
        {
            get;
            set;
        }

        public abstract bool HasStatusbar
        {
            get;
        }

        public abstract int Height
        {
            get;
        }

        #endregion Properties

        #region NotMyMethods

        /// <summary>
        /// Forwards the scale to the stored statusbar. Statusbar must be non-null, so this can be
        /// used only after a StatusbarAdded event whose sender was a UiStatusbar.
        /// </summary>
        protected void OnScaleFactorChanged(double scale)
        {
            Statusbar.OnScaleFactorChanged(scale);
        }

        #endregion NotMyMethods
    }
}
