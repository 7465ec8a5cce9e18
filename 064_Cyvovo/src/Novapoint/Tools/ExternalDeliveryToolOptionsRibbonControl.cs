/*
 * Builds a ribbon chunk and keeps it in step with the options; the chunk lets the user choose
 * where external delivery goes (nothing, or one of the registered connection service clients) and
 * holds a folder-selection checkbox. The chunk is created hidden and filled in once, on the first
 * activation that finds any service client. Later activations only refresh the checkbox visibility
 * and the combo selection from the options. Combo selection changes write DoExportToConnection and
 * ConnectedServiceProvider into the options, and Options_Changed pushes option changes back into
 * the combo through UpdateUI. The m_IsUpdating flag keeps the handler from reacting during
 * construction or during its own writes.
 */
using System;
using System.Linq;
using System.Drawing;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Core.Application;
using Cyvovo.Core.Actions;
using Cyvovo.Core.IO.ConnectionService;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    class ExternalDeliveryToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Indexes into the combo box items. They assume "None" is added first, then Brimeto
        /// Connect, then ProjectWise, which holds only when those clients are registered in that
        /// order.
        /// </summary>
        int PUBLISH_NONE = 0;
        int PUBLISH_BRIMETOCONNECT = 1;
        int PUBLISH_PROJECTWISE = 2;

        private UiStripLayout m_ChunkStripLayout;
        /// <summary>
        /// Set while the control itself is changing the combo or the options, so that
        /// SelectedItemChanged ignores those changes.
        /// </summary>
        private bool m_IsUpdating;
        /// <summary>
        /// False until the combo and checkbox have been built; the first OnToolActivated call that
        /// gets past the client check builds them and sets this flag.
        /// </summary>
        private bool m_ActivatedFirstTime;
        private UiRibbonComboBox m_ConnectionsPublishComboBox;
        protected UiRibbonCheckbox m_ShowConnectorUiCheckBox = null;

        /// <summary>
        /// Get the ExternalDeliveryToolOptions from base-class
        /// </summary>
        public new ExternalDeliveryToolOptions Options
        {
            get
            {
                return (ExternalDeliveryToolOptions) base.Options;
            }
        }

        public ExternalDeliveryToolOptionsRibbonControl()
        {
            m_ActivatedFirstTime = false;
            // The chunk starts hidden with empty text, and it stays hidden until an activation
            // finds at least one connection service client.
            RibbonChunkItem = new UiRibbonChunk("");
            RibbonChunkItem.Visible = false;
        }

        public override void OnToolActivated()
        {
            // With no service clients registered nothing is built, so the combo and checkbox
            // fields stay null for this call and for later calls until clients exist.
            if (ApplicationBase.DataManager.ConnectionServiceClients.Count == 0)
                return;

            if (!m_ActivatedFirstTime)
            {
                // Suppresses the selection handler while items are added, so building the list
                // cannot overwrite the stored options.
                m_IsUpdating = true;

                RibbonChunkItem.Text = RibbonResources.ExternalDeliveryChunk;
                // Activate the subitems of the group
                RibbonChunkItem.Visible = true;

                // The layout of the chunk are done as stacked horizontal items    
                m_ChunkStripLayout = new UiStripLayout();
                m_ChunkStripLayout.LayoutDirection = UiLayoutDirection.Horizontal;
                m_ChunkStripLayout.ItemSpacing = 3;
                RibbonChunkItem.RibbonChunkItems.Add(m_ChunkStripLayout);

                // This local shadows the field of the same name until it is copied into the field
                // below; later calls and handlers use the field.
                Cyvovo.Core.UI.UiRibbonComboBox m_ConnectionsPublishComboBox = new UiRibbonComboBox("ConnectionsPublishList");
                m_ConnectionsPublishComboBox.Enabled = true;
                m_ConnectionsPublishComboBox.Editable = false;
                m_ConnectionsPublishComboBox.DisplaySize = new Size(180, 18);
                m_ConnectionsPublishComboBox.DropDownSize = new Size(180, 75);
                this.m_ConnectionsPublishComboBox = m_ConnectionsPublishComboBox;
                m_ConnectionsPublishComboBox.SelectedItemChanged += new EventHandler(m_ConnectionsPublishComboBox_SelectedItemChanged);
                m_ChunkStripLayout.RibbonChunkItems.Add(m_ConnectionsPublishComboBox);

                //ShowConnectorUiCheckBox
                m_ShowConnectorUiCheckBox = new UiRibbonCheckbox(RibbonResources.SelectFolder);
                m_ShowConnectorUiCheckBox.Text = RibbonResources.SelectFolder;
                m_ChunkStripLayout.RibbonChunkItems.Add(m_ShowConnectorUiCheckBox);
                m_ShowConnectorUiCheckBox.Changed += new EventHandler<ActionChangedEventArgs>(ShowConnectorUiCheckBox_Changed);

                #region Default PublishOption "None"

                // The None entry is added first and gets no ID, so it sits at PUBLISH_NONE and is
                // recognised by its position, not by an ID.
                UiRibbonGalleryButton publishOption = new UiRibbonGalleryButton(RibbonResources.None, Guid.NewGuid().ToString());
                publishOption.Stretch = true;
                m_ConnectionsPublishComboBox.RibbonChunkItems.Add(publishOption);

                #endregion

                #region Connection Service Provider Publish Buttons

                UiRibbonChunkItem publishButton;

                // Each recognised client type adds one button whose ID equals its
                // ServiceClientType, and the selection handler stores that ID as
                // ConnectedServiceProvider. Client types not listed here add no button.
                foreach (IConnectionServiceClient item in ApplicationBase.DataManager.ConnectionServiceClients)
                {
                    if (item.ServiceClientType == "BrimetoConnect")
                    {
                        publishOption = new UiRibbonGalleryButton(RibbonResources.BrimetoConnectDelivery,
                                                                  Guid.NewGuid().ToString());
                        publishOption.ID = "BrimetoConnect";
                        publishOption.Stretch = true;
                        publishButton = publishOption;
                        m_ConnectionsPublishComboBox.RibbonChunkItems.Add(publishButton);
                    }
                    else if (item.ServiceClientType == "ProjectWise")
                    {
                        publishOption = new UiRibbonGalleryButton(RibbonResources.ProjectWiseDelivery,
                                                                  Guid.NewGuid().ToString());
                        publishOption.ID = "ProjectWise";
                        publishOption.Stretch = true;
                        publishButton = publishOption;
                        m_ConnectionsPublishComboBox.RibbonChunkItems.Add(publishButton);
                    }
                    else if (item.ServiceClientType == "BYMPlanService")
                    {
                        publishOption = new UiRibbonGalleryButton(RibbonResources.BYMPlanService,
                                                                Guid.NewGuid().ToString());
                        publishOption.ID = "BYMPlanService";
                        publishOption.Stretch = true;
                        publishButton = publishOption;
                        m_ConnectionsPublishComboBox.RibbonChunkItems.Add(publishButton);
                    }
                }
                #endregion

                // Cleared before the initial selection below, so that selection goes through
                // SelectedItemChanged and writes the chosen provider back into the options.
                m_IsUpdating = false;
                m_ActivatedFirstTime = true;
            }

            // Runs on every activation, so the checkbox visibility follows the current
            // ShowConnectorUiCheckbox value even after the first build.
            m_ShowConnectorUiCheckBox.Visible = Options.ShowConnectorUiCheckbox;

            // Initial selected exporter
            if (Options.DoExportToConnection)
            {
                // A stored provider that matches none of these names leaves the current selection
                // unchanged.
                if (Options?.ConnectedServiceProvider == "BrimetoConnect")
                {
                    m_ConnectionsPublishComboBox.SelectedItem = m_ConnectionsPublishComboBox.RibbonChunkItems[PUBLISH_BRIMETOCONNECT];
                }
                else if (Options?.ConnectedServiceProvider == "ProjectWise")
                {
                    m_ConnectionsPublishComboBox.SelectedItem = m_ConnectionsPublishComboBox.RibbonChunkItems[PUBLISH_PROJECTWISE];
                }
                else if (Options?.ConnectedServiceProvider == "BYMPlanService")
                 {
                    // The BYMPlanService button is found by its text rather than by a fixed index,
                    // because its position depends on which clients were added before it. If no
                    // button matches, the selection is left unchanged.
                    var bymButton = m_ConnectionsPublishComboBox?.RibbonChunkItems.Where(i => i.Text == RibbonResources.BYMPlanService).FirstOrDefault();
                    if (bymButton != null)
                    {
                        m_ConnectionsPublishComboBox.SelectedItem = bymButton;
                    }
                }

            }
            else
            {
                // When export is off, None is selected whatever provider is stored.
                this.m_ConnectionsPublishComboBox.SelectedItem = this.m_ConnectionsPublishComboBox.RibbonChunkItems[this.PUBLISH_NONE];
            }

        }

        private void m_ConnectionsPublishComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            // Ignores changes made while the UI is being built or while this handler is writing
            // options, and does nothing before options are attached.
            if (this.m_IsUpdating || this.Options == null)
            {
                return;
            }
            this.m_IsUpdating = true;
            // None is recognised by reference to the first item. Any other item is taken as a
            // provider and its ID is stored; for example, picking the ProjectWise button sets
            // DoExportToConnection to true and ConnectedServiceProvider to ProjectWise.
            if (this.m_ConnectionsPublishComboBox.SelectedItem == this.m_ConnectionsPublishComboBox.RibbonChunkItems[this.PUBLISH_NONE])
            {
                this.Options.DoExportToConnection = false;
                this.Options.ConnectedServiceProvider = null;
            }
            else
            {
                this.Options.DoExportToConnection = true;
                this.Options.ConnectedServiceProvider = m_ConnectionsPublishComboBox.SelectedItem.ID;
            }
            this.m_IsUpdating = false;
        }

        #region ShowConnectorUiCheckBox
        private void ShowConnectorUiCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            // Writes straight through to the shared application setting behind
            // ShowConnectorUiAtReExport, with no m_IsUpdating guard.
            this.Options.ShowConnectorUiAtReExport = this.m_ShowConnectorUiCheckBox.Checked;
        }

        #endregion


        protected override void Options_Changed(object sender, EventArgs e)
        {
            ExternalDeliveryToolOptions o = Options;
            // Without attached options there is nothing to show, so the base handler is skipped as
            // well.
            if (o == null)
            {
                return;
            }

            // The combo is brought in line with the options before the base handler runs.
            UpdateUI(o);

            base.Options_Changed(sender, e);
        }

        private void UpdateUI(ExternalDeliveryToolOptions externalDeliveryOptions)
        {            
            
            // Before the first successful activation the combo does not exist, so option changes
            // show up only once OnToolActivated has built it.
            if (m_ConnectionsPublishComboBox == null)
            {
                return;
            }

            // The branches run in order. A known provider selects its button. Otherwise, once the
            // UI is built, an empty selection falls back to None and clears the options, and a
            // non-empty selection is written into the options, so here the options follow the
            // combo.
            if (Options?.ConnectedServiceProvider == "BrimetoConnect" && m_ActivatedFirstTime)
            {
                m_ConnectionsPublishComboBox.SelectedItem = m_ConnectionsPublishComboBox.RibbonChunkItems[PUBLISH_BRIMETOCONNECT];
            }
            else if (Options?.ConnectedServiceProvider == "ProjectWise" && m_ActivatedFirstTime)
            {
                m_ConnectionsPublishComboBox.SelectedItem = m_ConnectionsPublishComboBox.RibbonChunkItems[PUBLISH_PROJECTWISE];
            }
            else if (Options?.ConnectedServiceProvider == "BYMPlanService")
            {
                var bymButton = m_ConnectionsPublishComboBox?.RibbonChunkItems.Where(i => i.Text == RibbonResources.BYMPlanService).FirstOrDefault();
                if (bymButton != null)
                {
                    m_ConnectionsPublishComboBox.SelectedItem = bymButton;
                }
             }
            else if(m_ActivatedFirstTime && m_ConnectionsPublishComboBox.SelectedItem == null)
            {
                m_ConnectionsPublishComboBox.SelectedItem = m_ConnectionsPublishComboBox.RibbonChunkItems[PUBLISH_NONE];
                Options.DoExportToConnection = false;
                Options.ConnectedServiceProvider = null;
            }
            else if (m_ActivatedFirstTime)
            {
                // Same rule as the selection handler: None turns export off, and any other item
                // stores its ID as the provider.
                if (m_ConnectionsPublishComboBox.SelectedItem == m_ConnectionsPublishComboBox.RibbonChunkItems[PUBLISH_NONE])
                {
                    Options.DoExportToConnection = false;
                    Options.ConnectedServiceProvider = null;
                }
                else
                {
                    Options.DoExportToConnection = true;
                    Options.ConnectedServiceProvider = m_ConnectionsPublishComboBox.SelectedItem.ID;
                }
            }

            // Runs on every call once the combo exists, so setting Options.Enabled to false
            // disables the combo whichever branch ran above.
            m_ConnectionsPublishComboBox.Enabled = Options.Enabled;
        }
    }
}
