/*
 * Base for network tool options that owns a NetworkSettingOptions instance, a current model and a
 * button-enable flag, and calls NotifyChange when any of them changes. Derived classes choose the
 * settings type by overriding CreateNetworkSettingOptions, which the constructor calls.
 */
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	/// <summary>
	/// Base options for tools that work on the network.
	/// </summary>
	public abstract class NetworkMethodOptionsBase : ToolOptions
	{
        protected NetworkSettingOptions m_settingOptions;
        private QuadriModel m_CurrentModel;
        private bool m_EnableButtons;
		
        /// <summary>
		/// Constructor
		/// </summary>
		public NetworkMethodOptionsBase()
		{
            // This is a virtual call from the constructor, so an override executes before the
            // derived class's constructor body has run.
            m_settingOptions = CreateNetworkSettingOptions();
		}

        /// <see cref="IToolOptions.Reset"/>
        public override void Reset()
        {
            BeginUpdate();
            // try/finally keeps EndUpdate paired with BeginUpdate even when resetting the settings
            // throws.
            try
            {
                if (m_settingOptions != null)
                {
                    m_settingOptions.Reset();
                }
                EnableButtons = false;
            }
            finally
            {
                EndUpdate();
            }
        }

        protected virtual NetworkSettingOptions CreateNetworkSettingOptions()
        {
            return new NetworkSettingOptions();
        }

        public NetworkSettingOptions SettingOptions
        {
            get { return m_settingOptions; }
            set
            {
                // Copies the values into the existing settings object instead of replacing it, so
                // references to that object held elsewhere stay valid.
                m_settingOptions.Assign(value);
                NotifyChange();
            }
        }

        /// <summary>
        /// Kept in its own field, separate from SettingOptions.CurrentModel.
        /// </summary>
        public QuadriModel CurrentModel
        {
            get
            {
                return m_CurrentModel;
            }
            set
            {
                if (value != m_CurrentModel)
                {
                    m_CurrentModel = value;
                    NotifyChange();
                }
            }
        }

        public bool EnableButtons
		{
			get
			{
				return m_EnableButtons;
			}
			set
			{
				if (m_EnableButtons != value)
				{
					m_EnableButtons = value;
					NotifyChange();
				}
			}
		}
	}
}
