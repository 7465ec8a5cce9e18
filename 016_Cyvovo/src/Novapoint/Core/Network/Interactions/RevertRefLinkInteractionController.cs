/*
 * Holds the inputs for reverting a reference link: the ref link item and the modification date,
 * which RevertRefLinkFSMInteractionHandler passes on to the revert state machine. CanActivate uses
 * the current selection to decide whether the revert may start.
 */
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
	public class RevertRefLinkInteractionController : ModelBasedInteractionControllerBase
	{
		IObjectItem m_RefLink;
		QuadriDateTime m_ModifyDate;

		public RevertRefLinkInteractionController(QuadriDateTime modifyDate)
		{
			ModifyDate = modifyDate;
			RefLink = null;
		}

		#region Public properties

		public IObjectItem RefLink
		{
			get
			{
				return m_RefLink;
			}
			set
			{
				m_RefLink = value;
			}
		}


		public QuadriDateTime ModifyDate
		{
			get
			{
				return m_ModifyDate;
			}
			set
			{
				m_ModifyDate = value;
			}
		}

		#endregion


		#region ICheckState Members

		public override void Validate()
		{
			base.Validate();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Accepts only a non-null ref link whose NetElementId is negative; for example -3 gives
		/// true, while 0 or 12 give false.
		/// </summary>
		public static bool CanActivate(QuadriRefLink refLink)
		{
			if (null == refLink)
				return false;

			if (refLink.NetElementId >= 0)
				return false;

			return true;
		}

		/// <summary>
		/// Checks three things in order: the base check, an active controller in the interaction
		/// manager, and a first selected item that is an IObjectItem. A selected item that is not a
		/// QuadriRefLink becomes null through the cast below and so fails the static check.
		/// </summary>
		public override bool CanActivate()
		{
			if (false == base.CanActivate())
				return false;

			if (null == ApplicationBase.Instance.InteractionManager.ActiveController)
				return false;


			IObjectItem oi = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;
			if (null == oi)
				return false;

			return CanActivate(oi as QuadriRefLink);
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Walks the ref link's ports by index and returns true at the first non-null port that has
		/// a ConnectedPort; a link with no ports gives false.
		/// </summary>
		protected static bool HasConnection(QuadriRefLink refLink)
		{
			for (int i = 0; i < refLink.Ports.Count; ++i)
			{
				QuadriPort port = refLink.Ports.GetItem(i);

				if (null != port && null != port.ConnectedPort)
					return true;
			}

			return false;
		}

		#endregion
	}
}
