/*
 * Shows the link tool's options in a ribbon chunk: a gallery that lists the current links and a
 * button that opens a dialog for editing them. When the options change, UpdateLinkValues first
 * loads links from the selected features once, through the LinkConnectorTool, and then rebuilds
 * the gallery from LinkConnectorToolOptions.Links. If every selected feature carries the same
 * links, the first feature's links are merged into Links and remembered as OriginalLinks.
 * Otherwise, links that came from features earlier are taken out again. The m_Updating flag marks
 * the time while the gallery is being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    public class LinkConnectorRibbonToolOptionsControl : RibbonToolOptionsControl
    {
        private readonly UiRibbonGallery m_LinksGallery;
        private readonly UiRibbonButton m_BrowseButton;
        private bool m_Updating;

        public LinkConnectorRibbonToolOptionsControl() : base()
        {
            var linkChunk = new UiRibbonChunk(RibbonResources.Links) { Visible = true , LayoutDirection = UiLayoutDirection.Horizontal, ItemJustification = UiItemJustification.Near, ItemSpacing = 4};
            RibbonChunkItem = linkChunk;
            
            m_LinksGallery = new UiRibbonGallery("Links", "ORTHOPHOTOSOURCE")
            {
                ViewportSize = new Size( 240, 58 ),
                SuperToolTip = new SuperToolTip(ConfigurationResources.LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Links, ConfigurationResources.LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Links_to_be_added_to_selected_features)
            };

            m_BrowseButton = new UiRibbonButton(ConfigurationResources.LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Set_Link)
            {
                SvgImage = Core.ConfigurationResources.InsertSetLink_svg,
                TextContentRelation = UiTextContentRelation.BelowImage,
                Style = UiRibbonButton.ButtonStyle.ToolbarView,
                Padding = new System.Windows.Forms.Padding(8, 4, 8, 4),
                SuperToolTip = new SuperToolTip( ConfigurationResources.LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Set_Link, ConfigurationResources.LinkConnectorRibbonToolOptionsControl_LinkConnectorRibbonToolOptionsControl_Add__Edit_and_Remove_Links )
            };

            m_BrowseButton.Clicked += m_BrowseButton_Clicked;
            RibbonChunkItem.RibbonChunkItems.Add( m_LinksGallery );
            RibbonChunkItem.RibbonChunkItems.Add( m_BrowseButton );
        }
        /// <summary>
        /// Rebuilds the gallery from Links alone, with no "varies" entry; used after the dialog
        /// changes the list.
        /// </summary>
        private void UpdateGallery()
        {
            m_LinksGallery.RibbonChunkItems.Clear();

            var toolOptions = Options as LinkConnectorToolOptions;
            if( toolOptions == null ) { return; }
            foreach( var item in toolOptions.Links )
            {
                AddToGallery(item);
            }
        }

        protected override void Options_Changed( object sender, EventArgs e )
        {
            base.Options_Changed( sender, e );
            UpdateLinkValues();
        }

        private void UpdateLinkValues()
        {
            if ( Options == null ) { return; }

            var linkOptions = Options as LinkConnectorToolOptions;
            if( linkOptions == null ) { return; }
            // Links are read from the features only once per selection; IsInitializedFromFeatures
            // stays true until the options are reset.
            if( linkOptions.Features != null && !linkOptions.IsInitializedFromFeatures ) { UpdateLinksFromFeatures(); }
            // Set for the whole rebuild and cleared in finally, so WriteValuesToOptions returns
            // early while the gallery is being filled, even if filling throws.
            m_Updating = true;
            try
            {
                m_LinksGallery.RibbonChunkItems.Clear();
                if ( linkOptions.Features != null && linkOptions.Links != null )
                {
                    var displayedList = linkOptions.Links;
                    // With several features whose links differ, ResetLinks has left
                    // IsLinksFromFeatures false, so a leading text entry marks that the list
                    // varies between features.
                    if (linkOptions.Features.Count > 1 && linkOptions.IsInitializedFromFeatures && !linkOptions.IsLinksFromFeatures)
                    {
                        AddToGallery(RibbonResources.linkListVariesForFeaturesText);
                    }

                    foreach (var link in displayedList)
                    {
                        AddToGallery(link);
                    }
                }
            }
            finally
            {
                m_Updating = false;
            }
        }
        

        private void UpdateLinksFromFeatures()
        {
            var linkConnectorTool = Tool as LinkConnectorTool;
            if ( linkConnectorTool == null ) { return; }

            var toolOptions = Options as LinkConnectorToolOptions;
            if( toolOptions == null ) { return;}

            // HasEqualLinks returns false for an empty selection, so no features also ends in
            // ResetLinks.
            if( linkConnectorTool.HasEqualLinks() )
            {

                if (toolOptions.Features.Count > 0)
                {
                    ReadAndUpdateLinksFromFeature();
                }
            }
            else
            {
                ResetLinks();
            }
        }

        private void ReadAndUpdateLinksFromFeature()
        {
            var linkConnectorTool = Tool as LinkConnectorTool;
            if ( linkConnectorTool == null ) { return; }

            var toolOptions = Options as LinkConnectorToolOptions;
            if( toolOptions == null ) { return;}

            // Set before Links is reassigned, so any change handling that runs during the
            // assignment sees the features as already read and does not read them again.
            toolOptions.IsInitializedFromFeatures = true;
            var links = linkConnectorTool.GetLinksFromFeature(toolOptions.Features.GetItem(0));
            if (links.Count > 0)
            {
                toolOptions.OriginalLinks = new List<string>(links);
                if (toolOptions.Links.Count > 0)
                {
                    // Keeps the existing links in their order and appends only the feature's new
                    // ones; for example, Links [a, b] and feature links [b, c] give [a, b, c],
                    // with OriginalLinks [b, c].
                    var allLinks = new List<string>(toolOptions.Links);
                    foreach (var link in links)
                    {
                        if( !allLinks.Contains( link ) )
                        {
                            allLinks.Add( link );
                        }
                    }

                    toolOptions.Links = new List<string>(allLinks);
                }
                else
                {
                    toolOptions.Links = new List<string>(links);
                }
            }

            toolOptions.IsLinksFromFeatures = true;
        }

        private void ResetLinks()
        {
            // Removes from Links only those entries that were merged in from features, keeping
            // links the user added, then marks the features as read so they are not read again.
            if ( !( Options is LinkConnectorToolOptions toolOptions ) ) { return; }
            if ( toolOptions.IsLinksFromFeatures )
            {
                foreach( var link in toolOptions.OriginalLinks.Where( link => toolOptions.Links.Contains( link ) ) )
                {
                    toolOptions.Links.Remove(link);
                }

                toolOptions.OriginalLinks.Clear();
            }
            
            toolOptions.IsLinksFromFeatures = false;
            toolOptions.IsInitializedFromFeatures = true;
        }

        private void WriteValuesToOptions()
        {
            if ( Options == null ) { return; }
    
            if ( !( Options is LinkConnectorToolOptions toolOptions ) ) { return; }
            
            //Early exit if update is in progress
            if ( m_Updating )
            {
                return;
            }

            toolOptions.BeginUpdate();
            toolOptions.EndUpdate();
        }

        public override void OnToolActivated()
        {
            m_LinksGallery.Enabled = true;
            m_BrowseButton.Enabled = true;
        }

        public override void OnToolDeactivated()
        {
            m_LinksGallery.RibbonChunkItems.Clear();
        }

        private void AddToGallery(string selectedLink)
        {
            string link = selectedLink;
            // Shortens links longer than 40 characters to their first 18 and last 18 characters
            // joined by four dots, giving exactly 40; a 50-character link keeps characters 0 to 17
            // and 32 to 49. The tooltip still shows the full link.
            if (selectedLink.Length > 40)
            {
                link = selectedLink.Substring(0, 18) + "...." + selectedLink.Substring(selectedLink.Length - 18);
            }
            // A new Guid gives each label its own id, so equal link texts can sit in the gallery
            // side by side.
            var label = new UiRibbonLabel(link , Guid.NewGuid().ToString()) { ShowText = true, Stretch = true, Tooltip = selectedLink };
            m_LinksGallery.RibbonChunkItems.Add(label);
        }

        private void m_BrowseButton_Clicked( object sender, EventArgs e )
        {
            if (!(Options is LinkConnectorToolOptions toolOptions))
            {
                return;
            }

            // The dialog works on a copy, so cancelling leaves Links untouched; on OK the dialog's
            // list replaces Links and the gallery is rebuilt.
            var links = new List<string>(toolOptions.Links);
            var linksForm = new LinksForm(links);

            if (linksForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            toolOptions.Links = linksForm.Links;
            UpdateGallery();
        }
    }
}
