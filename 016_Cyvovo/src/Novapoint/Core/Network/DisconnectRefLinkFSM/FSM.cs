/*
 * State machine for disconnecting reference links at a node. Its states and transitions are not
 * built in code but loaded from DisconnectRefLinkFSM.gv under the application's Configuration\FSMs
 * folder, and they can be reloaded through the gvFile property. The states share RefLinks, the
 * links to disconnect, and DisconnectPoint, where to cut them. The start state fills the list, the
 * catching state narrows it and sets the point, the committing state uses both, and clearEditing
 * empties the list.
 */
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.DisconnectRefLinkFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        #region Data
        private int m_NetElementIdBeingEdited;
        private System.Collections.Generic.List<Cyvovo.Novapoint.Core.QuadriRefLink> m_RefLinks;
        /// <summary>
        /// Boxed Point3D; null until a node has been caught.
        /// </summary>
        private System.ValueType m_disconnectPoint;
        #endregion

        #region Construction & Destruction
        public FSM(Cyvovo.Core.Model.IModel model, Cyvovo.Core.Model.IObjectItem editItem, System.ValueType modifyDate)
            : base(model, editItem, modifyDate)
        {
            bool ok = false;
            try
            {
                init();
                ok = true;
            }
            finally
            {
                if (!ok)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Same as the other constructor, but ActiveMouseCoord is set before init runs and the
        /// graph is loaded.
        /// </summary>
        public FSM(Cyvovo.Core.Model.IModel model, Cyvovo.Core.Model.IObjectItem editItem, System.ValueType modifyDate, System.ValueType activeMouseCoord)
            : base(model, editItem, modifyDate)
        {
            bool ok = false;
            try
            {
                ActiveMouseCoord = activeMouseCoord;
                init();
                ok = true;
            }
            finally
            {
                if (!ok)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the list itself, so states change it in place; it exists only once init has run.
        /// </summary>
        public System.Collections.Generic.List<Cyvovo.Novapoint.Core.QuadriRefLink> RefLinks
        {
            get
            {
                return m_RefLinks;
            }
        }

        public System.ValueType DisconnectPoint
        {
            get
            {
                return m_disconnectPoint;
            }
            set
            {
                m_disconnectPoint = value;
            }
        }

        public override void OnPropertyChanged(string propName, object propValue)
        {
            // Any other property name is ignored.
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        public override void clearEditing()
        {
            m_RefLinks.Clear();
            Cyvovo.Novapoint.Core.Network.OsgEditionHelper.EnableSelection(true,true);
            clearCommands();
            EnableToolTip(false);
        }
        protected void init()
        {
            // init resets the list and the point, so it must run before any state reads them.
            ensureCanActive();

            m_RefLinks = new System.Collections.Generic.List<Cyvovo.Novapoint.Core.QuadriRefLink>();
            m_disconnectPoint = null;

            Cyvovo.Core.Application.ApplicationBase application = Cyvovo.Core.Application.ApplicationBase.Instance;
            Cyvovo.Core.Application.EnvironmentBase environment = application.Environment;
            string gvFile = Cyvovo.Core.Application.EnvironmentBase.AppPath + "\\Configuration\\FSMs\\DisconnectRefLinkFSM.gv";

            LoadFromGv(gvFile);
            EnableToolTip(true);
        }

        #endregion
    }
}
