/*
 * Drives the revert-reference-link editing machine. It loads its states and transitions from
 * RevertRefLinkFSM.gv and holds the item picked by the start or selection state. It also asks the
 * user before attached features or detailed reference links are dropped. The states read and write
 * SelectItem and queue commands through the base class, and clearEditing wipes both when the
 * machine exits.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using IEnvironment = Cyvovo.Core.Application.EnvironmentBase;

namespace Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        public FSM(IModel model, IObjectItem editItem, ValueType modifyDate)
            : base(model, editItem, modifyDate)
        {
            // If loading the definition throws, the half-built machine is disposed before the
            // exception is rethrown.
            try
            {
	            m_SelectItem = null;
	            
	            init();
            }
            catch
            {
                this.Dispose(true);
                throw;
            }
        }
		
		override public void clearEditing()
        {
            // Drops any queued commands that were not run, then forgets the chosen item.
            clearCommands();

            m_SelectItem = null;
        }
        
        //
        // CONFIRM TO DROP THE ATTACHED FEATURES
        
        public bool confirmRemoveLocationalAttributes(QuadriRefLink refLink)
        {
            // Returns true without a dialog when both sets are null or both are empty. Otherwise
            // the answer to a Yes/No box decides.
            bool accept = true;

            QuadriFeatureSet attachedFeatures = refLink.GetAllFeatures();
            QuadriNetElementSet attachedDetailedRefLinks = refLink.GetDetailedNetElements();
            if ((null == attachedFeatures) && (null == attachedDetailedRefLinks))
            {
                return accept;
            }

            if ((attachedFeatures.Count == 0) && (attachedDetailedRefLinks.Count == 0))
            {
                return accept;
            }

            // The message is the resource warning plus one line per name. For example, features A
            // and B give the warning, a blank line, then A and B on their own lines.
            string warniingMsg = Resources.WarningRemoveAttachedFeatures + "\n";
            warniingMsg += getAttachedRoadObjectNames(attachedFeatures);
            warniingMsg += getAttachedDetailedRefLinkNames(attachedDetailedRefLinks);

            // Only Yes accepts. No returns false, and CommitCommandState then queues no commands.
            DialogResult res = MessageBox.Show(warniingMsg, "", MessageBoxButtons.YesNo);
            if (res == DialogResult.Yes)
            {
                accept = true;
            }
            else
            {
                accept = false;
            }

            return accept;
        }
		
		/// <summary>
		/// Set by StartState or ObjectSelectionState and read by CommitCommandState; null means
		/// nothing is chosen.
		/// </summary>
		public IObjectItem SelectItem
        {
            get { return m_SelectItem; }
            set { m_SelectItem = value; }
        }
		
		////////////////////////////////////
        /// <summary>
        /// Load config file
        /// </summary>
        protected void init()
        {
            IEnvironment environment = Cyvovo.Core.Application.ApplicationBase.Instance.Environment;
            // The definition path is fixed relative to the application folder, under
            // Configuration\FSMs.
            string FsmFileName = Cyvovo.Core.Application.EnvironmentBase.AppPath + "\\Configuration\\FSMs\\" + "RevertRefLinkFSM.gv";
            LoadFromGv(FsmFileName);
        }
		
		/// <summary>
        /// Take attached roadobject names 
        /// </summary>
        /// <param name="attachedFeatures"></param>
        /// <returns></returns>
        protected string getAttachedRoadObjectNames(QuadriFeatureSet attachedFeatures)
        {
            // Each name is prefixed with a newline; an empty set gives an empty string.
            String warningMsg = "";
            for (int i = 0; i < attachedFeatures.Count; i++)
            {
                String name = attachedFeatures.GetItem(i).ToString();
                warningMsg += "\n" + name;
            }
            return warningMsg;
        }

        /// <summary>
        /// Take attached detailed reflink 
        /// </summary>
        /// <param name="attachedDetailedRefLinks"></param>
        /// <returns></returns>
        protected string getAttachedDetailedRefLinkNames(QuadriNetElementSet attachedDetailedRefLinks)
        {
            String warningMsg = "";
            for (int i = 0; i < attachedDetailedRefLinks.Count; i++)
            {
                // Net elements that are not QuadriRefLink are left out of the message.
                QuadriRefLink refLink = attachedDetailedRefLinks.GetItem(i) as QuadriRefLink;
                if (null != refLink)
                {
                    warningMsg += "\n" + refLink.ToString();
                }
            }
            return warningMsg;
        }
		            
		#region Private Property Fields
        private IObjectItem m_SelectItem;

        #endregion
	}
}
