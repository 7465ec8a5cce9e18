/*
 * Builds a ribbon drop-down button for the classify-objects tool that connects features to the
 * network by position. Clicking the button connects without overwriting existing locations. Its
 * menu offers connecting with overwriting, picking an active reference link from the current
 * model, and clearing that choice. RefreshUI shows how many net elements are active and enables
 * the overwrite item only when there is at least one.
 */
using System;

using Cyvovo.Core.UI;
using Cyvovo.Core.Actions;

using System.Drawing;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class ConnectToNetworkRibbonControl : RibbonToolOptionsControl
    {
		#region Private fields

		private UiRibbonButton m_btnConnect2Network;
		private UiRibbonMenuItem m_selectNetwork;
		private UiRibbonMenuItem m_clearSelectNetwork;
		private UiRibbonMenuItem m_connect2NetworkOverrideExisting;
		private UiRibbonPopup m_selectMethodPopup;

		#endregion

		public ConnectToNetworkRibbonControl() : base()
        {
			#region Connect to Network Manually

			// Each ribbon item gets a fresh GUID string as its identifier, so every instance of
			// the control registers distinct ids.
			m_btnConnect2Network = new UiRibbonButton(RibbonResources.ConnectToNetworkBySpatial_Text, Guid.NewGuid().ToString())
			{
				Enabled = true,
				Style = UiRibbonButton.ButtonStyle.DropDownButton,
				TextContentRelation = UiTextContentRelation.ImageAboveText,
				Image = RibbonResources.Create_NetElement_32
			};
			m_btnConnect2Network.Clicked += OnConnectoToNetwork;

			m_selectMethodPopup = new UiRibbonPopup(Guid.NewGuid().ToString());
			// Items nest as button, popup, menu, then menu items, and the menu items appear in the
			// order they are added.
			m_btnConnect2Network.RibbonChunkItems.Add(m_selectMethodPopup);

			UiRibbonMenu menu = new UiRibbonMenu(Guid.NewGuid().ToString());
			m_selectMethodPopup.RibbonChunkItems.Add(menu);

			m_connect2NetworkOverrideExisting = new UiRibbonMenuItem(RibbonResources.ConnectToNetworkBySpatialOverrideExisting_Text, Guid.NewGuid().ToString())
			{
				Image = RibbonResources.Create_NetElement_16
			};
			m_connect2NetworkOverrideExisting.Clicked += OnConnectToNetworkOverrideExisting;
			menu.RibbonChunkItems.Add(m_connect2NetworkOverrideExisting);
			m_selectNetwork = new UiRibbonMenuItem(RibbonResources.SelectLinkSeq, Guid.NewGuid().ToString())
			{
				Stretch = true,
				TextContentRelation = UiTextContentRelation.TextBesideImage,
				Image = ConfigurationResources.select_24
			};
			m_selectNetwork.Clicked += OnSelectNetwork;
			menu.RibbonChunkItems.Add(m_selectNetwork);

			m_clearSelectNetwork = new UiRibbonMenuItem(RibbonResources.ClearActiveLinkSeq, Guid.NewGuid().ToString())
			{
				Stretch = true,
				TextContentRelation = UiTextContentRelation.TextBesideImage,
			};
			m_clearSelectNetwork.Clicked += OnClearSelectedNetwork;
			menu.RibbonChunkItems.Add(m_clearSelectNetwork);


			#endregion

			// The button, with everything nested under it, is the item the ribbon hosts.
			RibbonChunkItem = m_btnConnect2Network;
		}
		private void OnConnectToNetworkOverrideExisting(object sender, EventArgs e)
		{
			Tool.ConnectToNetworkBySpatial(true);
		}


		private void OnConnectoToNetwork(object sender, EventArgs e)
		{
            Tool.ConnectToNetworkBySpatial(false);
        }


		public override System.Type ToolOptionsType
		{
			get
			{
				return typeof(ClassifyObjectsToolOptions);
			}
		}


		#region Event Handlers

		public override void OnToolActivated()
		{
			// Refreshing on every activation keeps the label and enabled state in step with the
			// options' current active net elements.
			base.OnToolActivated();
			RefreshUI();
		}

		void RefreshUI()
		{
			// With three active elements the label becomes the SelectLinkSeq text followed by "
			// (3)". A null or empty set shows " (0)" and disables the overwrite item.
			var net = Options.ActiveNetElements;

			if (net == null || net.Count == 0)
			{
				m_selectNetwork.Text = RibbonResources.SelectLinkSeq + " (0)";
				m_connect2NetworkOverrideExisting.Enabled = false;
			}
			else
			{
				m_selectNetwork.Text = string.Format("{0} ({1})", RibbonResources.SelectLinkSeq, net.Count);
				m_connect2NetworkOverrideExisting.Enabled = true;
			}
		}

		public ClassifyObjectsToolOptions Options
		{
			get
			{
				// This is a hard cast, so base options of any other type throw
				// InvalidCastException.
				return (ClassifyObjectsToolOptions)base.Options;
			}
		}

		public ClassifyObjectsTool Tool
		{
			get
			{
				return (ClassifyObjectsTool)base.Tool;
			}
		}

		#endregion


		#region Methods

		protected override void InitToolAction(ToolAction toolAction)
		{
			base.InitToolAction(toolAction);
		}

		void OnClearSelectedNetwork(object sender, EventArgs e)
		{
			// Hands null to SetActiveNetElement, then recomputes the label and the overwrite
			// item's state.
			Options.SetActiveNetElement(null);
			RefreshUI();
		}
		void OnSelectNetwork(object sender, EventArgs e)
		{
			// The And group limits picking to reference links that belong to the current model.
			Cyvovo.Core.Model.ObjectItemInheritsFromTypeCondition objTypeCondition = new Cyvovo.Core.Model.ObjectItemInheritsFromTypeCondition(typeof(QuadriRefLink));
			Cyvovo.Core.Model.ModelCondition modelCondition = new Cyvovo.Core.Model.ModelCondition(Options.CurrentModel.ModelId);

			Cyvovo.Core.Model.GroupCondition cond = new Cyvovo.Core.Model.GroupCondition();
			cond.SubConditions.Add(objTypeCondition);
			cond.SubConditions.Add(modelCondition);

			cond.Operator = Cyvovo.Core.Model.BoolOperator.And;

            // When the active window is graphical, it gets focus and selection mode before the
            // pick starts.
            var g = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as Cyvovo.Core.UI.GraphicalWindow;
			if (g != null)
			{
				g.Focus();
				g.SetSelectionModeActive();
			}

			// Only a successful pick changes the active net element; a cancelled or failed pick
			// leaves the options and the UI untouched.
			if (Cyvovo.Core.Selection.SelectManager.Instance.SelectItem(cond, out var selected, true))
			{
				Options.SetActiveNetElement(selected.ObjectItem as QuadriNetElementItem);
				RefreshUI();
			}
		}

		#endregion

	}
}
