/*
 * Exposes one lazily created ConnectApplicationsExtension through Instance, with OnActivate and
 * OnDeactivate left empty.
 */
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    public class ConnectApplicationsExtension : ExtensionBase
    {
        #region Static Members

        private static ConnectApplicationsExtension s_Instance = null;

        public static ConnectApplicationsExtension Instance
        {
            get
            {
                // Built on the first read of Instance and reused afterwards.
                return s_Instance ?? (s_Instance = new ConnectApplicationsExtension());
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private ConnectApplicationsExtension() : base()
        {
        }

        #endregion

        #region methods

        public override void OnActivate()
        {
        }

        public override void OnDeactivate()
        {
        }
        #endregion
    }
}
