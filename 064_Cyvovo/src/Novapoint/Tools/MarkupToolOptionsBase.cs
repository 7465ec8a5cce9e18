namespace Cyvovo.Novapoint.Tools
{
    using System;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Tools;

    /// <summary>
    ///  Base Tool Options with snap options support
    /// </summary>
    public class MarkupToolOptionsBase : ToolOptions
    {
        /// <summary>
        ///  Snap option types
        /// </summary>
        public enum SnapOptions
        {
            /// <summary>
            ///  None
            /// </summary>
            None,
            /// <summary>
            ///  Nearest
            /// </summary>
            Nearest = 1,
            /// <summary>
            ///  EndPoint
            /// </summary>
            Endpoint = 2,
            /// <summary>
            ///  MidPoint
            /// </summary>
            Midpoint = 4,
            /// <summary>
            ///  Center
            /// </summary>
            Center = 128,
            /// <summary>
            ///  Perpendicular
            /// </summary>
            Perpendicular = 1024
        }

        /// <summary>
        /// Holds a single SnapOptions value; the enum has no Flags attribute, so this code never
        /// combines snap modes.
        /// </summary>
        private SnapOptions m_snapOptions;

        public MarkupToolOptionsBase()
            // just call the base class constructor
            : base(enableOptionsWindow: true)
        {
        }

        /// <summary>
        /// Snap Options
        /// </summary>
        public SnapOptions SnapOption
        {
            get => m_snapOptions;

            set
            {
                m_snapOptions = value;
                // Every assignment raises Changed, even when the value is unchanged, so the active
                // state machine is always re-sent the setting.
                OnChanged(EventArgs.Empty);
            }
        }

        /// <inheritdoc/>
        protected override void OnChanged(EventArgs e)
        {
            base.OnChanged(e);
            // When no state machine is current, the snap setting is only stored here and is not
            // pushed anywhere.
            if (ApplicationBase.Instance.FsmManager.Current != null)
            {
                // The property name "SnapOption" is a string key; renaming the C# property does
                // not rename what the state machine receives.
                ApplicationBase.Instance.FsmManager.Current.SetProperty("SnapOption", SnapOption);
            }
        }

        /// <summary>
        /// Intentionally leaves the snap setting as it is on reset.
        /// </summary>
        public override void Reset()
        {
        }
    }
}
