#region

using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Exceptions;
using Image = System.Drawing.Image;

#endregion

namespace Cyvovo.Core.UI.Configuration
{
    /// <summary>
    /// Configuration file handler for reading/processing the Ribbon section in the UI configuration file.
    /// </summary>
    class RibbonSectionHandler : UIConfigurationSectionHandler
    {
        #region  Private fields

        /// <summary>
        /// Log
        /// </summary>
        private static readonly log4net.ILog m_Log =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Seed for auto-assigned merge priorities; NextMergeIndex increments it before returning,
        /// so the first generated priority is 9001. It is static, so the sequence continues across
        /// every handler instance and every ribbon section read in the process.
        /// </summary>
        static int m_RibbonChunkMergeIndex = 9000;

        #endregion

        #region Internal methods

        /// <summary>
        /// load/init the "Ribbons" section data
        /// </summary>
        /// <param name="ribbonsNode">The ribbon node.</param> 
        /// <param name="configurationContext">A reference to the configuration context.</param>
        public override void Read(XmlNode ribbonsNode, string configurationContext)
        {
            if (ribbonsNode == null) return;
            // loop nodes
            var xmlNodeList = ribbonsNode.ChildNodes;
            foreach (XmlNode uiNode in xmlNodeList)
            {
                // Only Ribbon elements are handled; all other children of the section are ignored.
                if (uiNode.LocalName == "Ribbon")
                {
                    ParseRibbon(uiNode);
                }
            }

            // let the Ribbon tool manager know that any Ribbon tools can now be set up
            ApplicationBase.Instance.UI.RibbonToolManager.FinishInitialization();
        }

        private void ParseRibbon(XmlNode ribbonNode)
        {
            // Comments and other non-element nodes are skipped here, so Read can pass every child
            // node.
            if (ribbonNode == null) return;

            // If XmlNode is a comment
            if (ribbonNode.NodeType != XmlNodeType.Element) return;

            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            ParseCommonAttributes(ribbonNode.Attributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            UiRibbon ribbon = ApplicationBase.Instance.UI.RibbonManager.FindRibbon(id);
            // The ribbon is only created on first sight of its ID; later Ribbon elements with the
            // same ID merge their children into it and their own attributes are dropped.
            if (ribbon == null)
            {
                string actionId = XmlInterpreterTools.FindAttributeValue("ActionID", ribbonNode.Attributes); 
                string preferredIconSize = XmlInterpreterTools.FindAttributeValue("ImageSize", ribbonNode.Attributes);   

                // The ribbon's icon size is set before the image is chosen so that the best fit
                // matches it.
                ribbon = CreateRibbon(id, text, tooltip, icons, preferredIconSize, actionId);

                ApplicationBase.Instance.UI.RibbonManager.Ribbons.Add(ribbon);
            }
            foreach (XmlNode childNode in ribbonNode.ChildNodes)
            {
                switch (childNode.LocalName)
                {
                    case "ApplicationMenu":
                        AddRibbonMenu(childNode, ribbon);
                        break;
                    case "QuickAccessToolbar":
                        AddRibbonQuickAccessToolbar(childNode, ribbon);
                        break;
                    case "RibbonTab":
                        AddRibbonTab(childNode, ribbon);
                        break;
                    case "RibbonEditingContexts":
                        // An empty editing contexts element is skipped; a context definition has
                        // no merge by ID, so every definition is added again.
                        if (childNode.HasChildNodes)
                        {
                            ParseRibbonEditingContexts(childNode, ribbon);
                        }

                        break;
                }
            }
        }

        private void AddRibbonMenu(XmlNode node, UiRibbon ribbon)
        {
            string id = XmlInterpreterTools.FindAttributeValue("ID", node.Attributes);

            UiRibbonApplicationMenu appMenu = ribbon.FindRibbonApplicationMenu(id);

            // A new application menu is built from the attributes; a menu whose ID already exists
            // only gets the new children, and attributes on the later element are ignored.
            if (appMenu == null)
            {
                appMenu = ParseRibbonMenu(node);
                if (appMenu != null)
                {
                    appMenu.Owner = ribbon;
                    ribbon.ApplicationMenu.Add(appMenu);
                    // Begin child processing
                    if (node.HasChildNodes)
                    {
                        ParseRibbonMenuItems(node, appMenu); // Parse child items
                    }
                }
            }
            else
            {
                // Merge child content into existing menu.
                if (node.HasChildNodes)
                {
                    ParseRibbonMenuItems(node, appMenu); // Parse child items
                }
            }
        }

        private static void AddRibbonQuickAccessToolbar(XmlNode node, UiRibbon ribbon)
        {
            UiQuickAccessToolbar qab = ParseRibbonQuickAccessToolbar(node);
            if (qab == null)
            {
                return;
            }
            qab.Owner = ribbon;

            // Begin child processing
            if (node.HasChildNodes)
            {
                ParseRibbonQuickAccessToolbarItems(node, qab); // Parse child items
            }

            // Not merged by ID: each QuickAccessToolbar element adds another toolbar to the
            // ribbon.
            ribbon.QuickAccessToolbar.Add(qab);
        }

        private void AddRibbonTab(XmlNode node, UiRibbon ribbon)
        {
            string id = XmlInterpreterTools.FindAttributeValue("ID", node.Attributes);

            UiRibbonTab ribbonTab = ribbon.FindRibbonTab(id);

            // First definition of a tab builds it from attributes; a later element with the same
            // ID only contributes chunks and its attributes are ignored.
            if (ribbonTab == null)
            {
                UiRibbonTab uiRibbontab = ParseRibbonTab(node);
                // The tab must be created before this line; ParseRibbonTab only returns null for a
                // null node, which this path never passes.
                uiRibbontab.Ribbon = ribbon;
                int mergePriority = XmlInterpreterTools.FindAttributeValueReturnInt("MergePriority",
                                                                                     node.Attributes);
                // A MergePriority of 0, whether absent or written explicitly, is treated as unset
                // and replaced by the next auto index, so a tab cannot be given priority 0 from
                // configuration.
                uiRibbontab.MergePriority = mergePriority != 0 ? mergePriority : NextMergeIndex;
                ribbon.RibbonTabs.Add(uiRibbontab);

                // Begin child processing
                if (node.HasChildNodes)
                {
                    ParseRibbonTabChunks(node.ChildNodes, uiRibbontab); // Parse child items
                }
                else
                {
                    // Empty tabs are still added, so later configuration files can fill them by
                    // ID.
                    m_Log.Warn("Adding empty ribbon tab! " + id);
                }
            }
            else
            {
                // Merge child content into existing tab.
                if (node.HasChildNodes)
                {
                    ParseRibbonTabChunks(node.ChildNodes, ribbonTab); // Parse child items
                }
            }
        }

        private static UiRibbon CreateRibbon(string id, string text, string tooltip,IconHandler icons, string preferredIconSize, string actionId)
        {
            UiRibbon ribbon = new UiRibbon(text, id) { Tooltip = tooltip };

            SetPreferredIconSize(ribbon, preferredIconSize);

            if (icons != null)
            {
                // The best fit uses the ribbon's preferred size, which was set just above.
                var ribbonMenuImage = icons.GetBestFitIcon(ribbon.PreferredIconSize);
                if (ribbonMenuImage != null)
                {
                    ribbon.Image = ribbonMenuImage;
                }
            }
            if (!string.IsNullOrEmpty(actionId))
            {
                ActionBase action = FindAction(actionId);
                if (action != null)
                {
                    ribbon.Action = action;
                }
            }
            return ribbon;
        }

        private void ParseRibbonEditingContexts(XmlNode node, UiRibbon ribbon)
        {
            if (node == null)
                return;

            // Get XmlNodeList containing all ribbon editing context data
            var xmlNodeList = node.ChildNodes;

            foreach (XmlNode child in xmlNodeList)
            {
                switch (child.LocalName)
                {
                    case "RibbonEditingContext":
                        XmlAttributeCollection atributes = child.Attributes;
                        string id = XmlInterpreterTools.FindAttributeValue("ID", atributes);
                        string text = XmlInterpreterTools.FindAttributeValue("Text", atributes);
                        text = ResourceAssemblyMap.TranslateString(text);

                        string colorString = XmlInterpreterTools.FindAttributeValue("Color", atributes);
                        System.Drawing.Color color = System.Drawing.Color.White;
                        // Without a Color attribute the context is white; FromHtml throws for an
                        // unparseable colour.
                        if (!string.IsNullOrEmpty(colorString))
                            color = System.Drawing.ColorTranslator.FromHtml(colorString);

                        var context = new UiRibbonEditingContext(id, text, color);

                        ribbon.EditingContexts.Add(context);

                        break;
                }
            }
        }

        /// <summary>
        /// Finds an <see cref="ActionBase"/> with the supplied Id.
        /// </summary>
        /// <param name="actionId">The id of the <see cref="ActionBase"/> to locate.</param>
        /// <returns>The matching <see cref="ActionBase"/> if found; otherwise, <c>null</c>.</returns>
        private static ActionBase FindAction(string actionId)
        {
            return ApplicationBase.Instance.ActionManager.Find(actionId);
        }

        /// <summary>
        /// Parses the child elements of ribbon tab element.
        /// </summary>
        /// <param name="node">The node whose children to parse.</param>
        /// <param name="tab">The parent <see cref="UiRibbonTab"/>.</param>
        private void ParseRibbonTabChunks(XmlNodeList node, UiRibbonTab tab)
        {
            if (node == null) return;

            // OfType<XmlElement> drops comments and text nodes, so only real elements reach the
            // switch.
            foreach (var child in node.OfType<XmlElement>())
            {
                // Feature-toggled elements are skipped together with their whole subtree, so none
                // of their children are created.
                if (!IsItemEnabledByFeatureToggle(child))
                    continue;

                switch (child.LocalName)
                {
                    case "RibbonChunk":
                        {
                            string chunkid = XmlInterpreterTools.FindAttributeValue("ID", child.Attributes);
                            // Looks up an existing chunk by ID so that a later configuration file
                            // can add items to a chunk already defined on this tab instead of
                            // creating a second one. ID.Equals throws if an existing chunk has a
                            // null ID.
                            var currentChunk = tab.RibbonChunks.FirstOrDefault(ribbonChunk => ribbonChunk.ID.Equals(chunkid));

                            // Only a new chunk gets its attributes parsed; when merging into an
                            // existing chunk, attributes on the later element are ignored and only
                            // its children are added.
                            if (currentChunk == null)
                            {
                                currentChunk =
                                    CreateRibbonChunk(child, (chText, chId) => new UiRibbonChunk(chText, chId));
                                currentChunk.RibbonTab = tab;
                                tab.RibbonChunks.Add(currentChunk);
                            }

                            if (child.HasChildNodes)
                            {
                                ParseRibbonChunkItems(child.ChildNodes, currentChunk);
                            }
                            else
                            {
                                m_Log.WarnFormat("Chunk is missing content. Check chunk with id '{0}'", chunkid);
                            }
                            break;
                        }

                    case "RibbonToolOptionsControl":
                        {
                            var rtoc = CreateRibbonToolOptionsControl(child);

                            if (rtoc != null && rtoc.RibbonChunkItem != null)
                            {
                                var chunk = rtoc.RibbonChunkItem as UiRibbonChunk;
                                if (chunk != null)
                                {
                                    chunk.MergePriority = NextMergeIndex;
                                    chunk.RibbonTab = tab;
                                    tab.RibbonChunks.Add(chunk);
                                }
                            }
                            break;
                        }

                    case "RibbonDynamicChunk":
                        {
                            // Dynamic chunks are never merged by ID; each element adds a new chunk
                            // and its children are not parsed here.
                            UiRibbonChunk currentChunk = CreateRibbonChunk(child, (chText, chId) => new UiRibbonDynamicChunk(chText, chId));
                            currentChunk.RibbonTab = tab;
                            tab.RibbonChunks.Add(currentChunk);
                            break;
                        }

                    case "RibbonFinishChunk":
                        {
                            ParseFinishChunk(child, tab);
                            break;
                        }

                    case "RibbonFinishChunkAsync":
                        {
                            ParseFinishChunk(child, tab, isAsync: true);
                            break;
                        }

                    // Here a gallery element only adds items to a gallery that already exists on
                    // the tab; if no gallery with this ID is found, the element is ignored
                    // silently.
                    case "RibbonGallery":
                        {
                            string id = XmlInterpreterTools.FindAttributeValue("ID", child.Attributes);
                            UiRibbonGallery gallery = tab.FindGallery(id);

                            if (gallery != null && child.HasChildNodes)
                            {
                                ParseRibbonChunkItems(child.ChildNodes, gallery);
                            }

                            break;
                        }
                }
            }
        }

        private void ParseFinishChunk(XmlElement xmlElement, UiRibbonTab tab, bool isAsync = false)
        {
            // The cast holds because the factory delegate always builds a FinishChunk. The chunk's
            // own finish and cancel buttons exist before parsing and only have their attributes
            // applied below.
            FinishChunk currentChunk = (FinishChunk)CreateRibbonChunk(xmlElement, (chText, chId) => new FinishChunk(chText, chId, isAsync: isAsync));

            if (xmlElement.HasChildNodes)
            {
                int buttonCount = 0;
                // The second argument is passed through to SelectSingleChildElement; the result is
                // null when no such child exists, and then the button keeps its defaults.
                var finishButtonXml = xmlElement.SelectSingleChildElement("RibbonFinishButton", true);
                if (finishButtonXml != null)
                {
                    var finishButton = currentChunk.FinishButton;
                    ApplyButtonAttributes(finishButton, finishButtonXml.Attributes);
                    buttonCount++;
                }

                var cancelButtonXml = xmlElement.SelectSingleChildElement("RibbonCancelButton", true);
                if (cancelButtonXml != null)
                {
                    var cancelButton = currentChunk.CancelButton;
                    ApplyButtonAttributes(cancelButton, cancelButtonXml.Attributes);
                    buttonCount++;
                }

                // Every child node counts, including comments and whitespace nodes, against the
                // number of recognised finish and cancel buttons. Example: one finish button plus
                // one comment gives 2 > 1, so the remaining children are parsed as extra items;
                // the recursion itself only looks at elements and skips unknown names.
                if (xmlElement.ChildNodes.Count > buttonCount)
                {
                    // The whole child list is passed, finish and cancel button elements included;
                    // ParseRibbonChunkItems has no case for those names, so they are ignored there
                    // and only other items land in AdditionalItemsParent.
                    ParseRibbonChunkItems(xmlElement.ChildNodes, currentChunk.AdditionalItemsParent);
                }
            }

            // Finish chunks are always added as new chunks; unlike RibbonChunk there is no lookup
            // by ID, so repeating the same ID in several configuration files adds duplicates.
            currentChunk.RibbonTab = tab;
            tab.RibbonChunks.Add(currentChunk);
        }

        /// <summary>
        /// Parses the child elements of ribbon chunk element.
        /// </summary>
        /// <param name="nodes">The nodes to be parsed.</param>
        /// <param name="chunk">The parent <see cref="UiRibbonChunkItem"/>.</param>
        /// <remarks>Uses a cast to determine if chunk is of type <see cref="UiRibbonButton"/> 
        /// or <see cref="UiRibbonGallery"/>.</remarks>
        private void ParseRibbonChunkItems(XmlNodeList nodes, UiRibbonChunkItem chunk)
        {
            foreach (var child in nodes.OfType<XmlElement>())
            {
                if (!IsItemEnabledByFeatureToggle(child))
                    continue;

                UiRibbonChunkItem item = null;

                switch (child.LocalName)
                {
                    case "RibbonButton":
                        item = CreateRibbonButton(child);
                        break;
                    case "RibbonLabel":
                        item = CreateRibbonLabel(child);
                        break;
                    case "RibbonSeparator":
                        item = CreateRibbonSeparator(child);
                        break;
                    case "RibbonStripLayout":
                        item = CreateStripLayout(child);
                        break;
                    case "RibbonButtonGroup":
                        item = CreateButtonGroup(child);
                        break;
                    case "RibbonDynamicGallery":
                        item = CreateDynamicGallery(child);
                        break;
                    case "RibbonComboBox":
                        item = CreateRibbonComboBox(child);
                        break;
                    case "RibbonRadioButtonGroup":
                        item = CreateRibbonRadioButtonGroup(child);
                        break;
                    case "RibbonGallery":
                        // Inside a button, a gallery with a known ID is reused so that its
                        // children are merged into it; otherwise a new gallery is created and
                        // added.
                        if (chunk is UiRibbonButton)
                        {
                            string id = XmlInterpreterTools.FindAttributeValue("ID", child.Attributes);
                            item = ((UiRibbonButton)chunk).FindGallery(id);
                        }

                        // A found gallery is still added to the chunk again below and its children
                        // parsed into it, so the reused instance ends up in RibbonChunkItems a
                        // second time.
                        if (item != null)
                            break;

                        item = CreateGallery(child);
                        break;
                    case "RibbonPopupHeading":
                        // Same reuse rule for popup headings inside a gallery: a known ID is
                        // looked up first, a new heading is created otherwise.
                        if (chunk is UiRibbonGallery)
                        {
                            string id = XmlInterpreterTools.FindAttributeValue("ID", child.Attributes);
                            item = ((UiRibbonGallery)chunk).FindPopupHeading(id);
                        }

                        if (item != null)
                            break;
                        item = CreateHeading(child);
                        break;
                    case "RibbonGalleryButton":
                        item = CreateGalleryButton(child);
                        break;
                    case "RibbonPopup":
                        item = CreateRibbonPopup(child);
                        break;
                    case "RibbonMenu":
                        item = CreateRibbonMenu(child);
                        break;
                    case "RibbonMenuItem":
                        item = CreateRibbonMenuItem(child);
                        break;
                    // A tool options control is attached directly here instead of through the
                    // shared path below, because its item comes from the control and its children
                    // are not parsed from the XML.
                    case "RibbonToolOptionsControl":
                    {
                        var rtoc = CreateRibbonToolOptionsControl(child);

                        if (rtoc != null && rtoc.RibbonChunkItem != null)
                        {
                            rtoc.RibbonChunkItem.ParentItem = chunk;
                            // Embedded tool options items always get a fresh auto merge index; a
                            // MergePriority attribute on the element is not read.
                            rtoc.RibbonChunkItem.MergePriority = NextMergeIndex;
                            chunk.RibbonChunkItems.Add(rtoc.RibbonChunkItem);
                        }
                    }
                        break;
                }

                // Items whose element name is not recognised stay null and are skipped together
                // with their children.
                if (item != null)
                {
                    item.ParentItem = chunk;
                    chunk.RibbonChunkItems.Add(item);

                    if (child.HasChildNodes)
                    {
                        // Recurses with the new item as parent, so any element type may nest
                        // others; the depth is limited only by the XML.
                        ParseRibbonChunkItems(child.ChildNodes, item);
                    }
                }
            }
        }
        private UiRibbonMenu CreateRibbonMenu(XmlElement menuElement)
        {
            var menuId = menuElement.GetAttribute("ID");
            // Menus and popups without an ID get a random GUID, so they never match another
            // element for merging.
            if (string.IsNullOrWhiteSpace(menuId))
            {
                menuId = Guid.NewGuid().ToString();
            }

            UiRibbonMenu menu = new UiRibbonMenu(menuId);

            return menu;
        }

        private UiRibbonMenuItem CreateRibbonMenuItem(XmlElement menuItemElement)
        {
            // Gather basic properties from xml fragment
            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            ParseCommonAttributes(menuItemElement.Attributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create MenuItem
            UiRibbonMenuItem menuItem = new UiRibbonMenuItem(text, id);

            // change properties
            string actionId = menuItemElement.GetAttribute("ActionID");
            if (!string.IsNullOrWhiteSpace(actionId))
            {
                ActionBase action = FindAction(actionId);
                menuItem.Action = action;
            }

            OverrideActionValues(menuItem, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(menuItemElement.Attributes));

            return menuItem;
        }

        private UiRibbonComboBox CreateRibbonComboBox(XmlElement cbElement)
        {
            if (cbElement == null) throw new ArgumentNullException("cbElement");

            // Gather basic properties from xml fragment
            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            ParseCommonAttributes(cbElement.Attributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc,
                                  ref icons);

            bool editable;
            // A missing or non-boolean Editable value means the combo box is not editable.
            if (!bool.TryParse(cbElement.GetAttribute("Editable"), out editable))
                editable = false;

            UiRibbonComboBox cb = new UiRibbonComboBox(id) { Editable = editable };
            SetPadding(cb, cbElement.Attributes);
            SetMargin(cb, cbElement.Attributes);
            OverrideActionValues(cb, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(cbElement.Attributes));

            return cb;
        }

        private UiRibbonRadioButtonGroup CreateRibbonRadioButtonGroup(XmlElement rbElement)
        {
            if (rbElement == null) throw new ArgumentNullException("rbElement");

            // Gather basic properties from xml fragment
            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            ParseCommonAttributes(rbElement.Attributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc,
                                  ref icons);

            // This value is parsed but not passed to the radio button group.
            bool editable;
            if (!bool.TryParse(rbElement.GetAttribute("Editable"), out editable))
                editable = false;

            UiRibbonRadioButtonGroup rb = new UiRibbonRadioButtonGroup(id);
            SetPadding(rb, rbElement.Attributes);
            SetMargin(rb, rbElement.Attributes);

            OverrideActionValues(rb, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(rbElement.Attributes));

            return rb;
        }

        private UiRibbonPopup CreateRibbonPopup(XmlElement popupElement)
        {
            var popupId = popupElement.GetAttribute("ID");
            if (string.IsNullOrWhiteSpace(popupId))
            {
                popupId = Guid.NewGuid().ToString();
            }
            UiRibbonPopup popup = new UiRibbonPopup(popupId);

            return popup;
        }

        private UiRibbonGalleryButton CreateGalleryButton(XmlNode child)
        {
            // Gather basic properties from xml fragment
            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            var childAttributes = child.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create new RibbonGalleryButton
            UiRibbonGalleryButton item = new UiRibbonGalleryButton(text, id);

            // change properties

            string actionId = XmlInterpreterTools.FindAttributeValue("ActionID", childAttributes);
            // FindAttributeValue is relied on to return an empty string rather than null here,
            // since Length is read directly.
            if (actionId.Length != 0)
            {
                ActionBase action = FindAction(actionId);
                item.Action = action;
            }
            string relation = XmlInterpreterTools.FindAttributeValue("TextContentRelation", childAttributes);
            // Enum names match case-insensitively; an unknown name throws ArgumentException.
            if (relation.Length != 0)
            {
                item.TextContentRelation =
                    (UiTextContentRelation)Enum.Parse(typeof(UiTextContentRelation), relation, true);
            }

            SetShowText(item, childAttributes);
            
            OverrideActionValues(item, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(childAttributes));

            return item;
        }

        private UiRibbonPopupHeading CreateHeading(XmlNode child)
        {
            // Gather basic properties from xml fragment
            string id = string.Empty;
            string text = string.Empty;
            string tooltip = string.Empty;
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            var childAttributes = child.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle,ref tooltipDesc,
                                  ref icons);

            // Create new RibbonPopupHeading
            UiRibbonPopupHeading heading = new UiRibbonPopupHeading(text, id);
            return heading;

        }

        private UiRibbonGallery CreateGallery(XmlNode child)
        {
            // Gather basic properties from xml fragment
            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            XmlAttributeCollection childAttributes = child.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create new RibbonGallery
            UiRibbonGallery item = new UiRibbonGallery(text, id);

            SetLayoutDirection(item, childAttributes);

            string viewportSize = XmlInterpreterTools.FindAttributeValue("ViewportSize", childAttributes);
            if (!string.IsNullOrWhiteSpace(viewportSize))
            {
                item.ViewportSize = XmlInterpreterTools.ConvertToSize(viewportSize, item.ViewportSize);
            }
            return item;
        }

        private UiRibbonDynamicGallery CreateDynamicGallery(XmlNode child)
        {
            // Gather basic properties from xml fragment
            string id = string.Empty;
            string text = string.Empty;
            string tooltip = string.Empty;
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            XmlAttributeCollection childAttributes = child.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create new UiRibbonDynamicGallery
            UiRibbonDynamicGallery item = new UiRibbonDynamicGallery(text, id);

            string viewportSize = XmlInterpreterTools.FindAttributeValue("ViewportSize", childAttributes);
            if (!string.IsNullOrWhiteSpace(viewportSize))
            {
                item.ViewportSize = XmlInterpreterTools.ConvertToSize(viewportSize, item.ViewportSize);
            }
            string actionId = XmlInterpreterTools.FindAttributeValue("ActionID", childAttributes);
            if (!string.IsNullOrEmpty(actionId))
            {
                item.Action = FindAction(actionId);
            }
            OverrideActionValues(item, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(childAttributes));
            return item;
        }

        private UiRibbonButtonGroup CreateButtonGroup(XmlNode child)
        {
            XmlAttributeCollection childAttributes = child.Attributes;
            string id = XmlInterpreterTools.FindAttributeValue("ID", childAttributes);

            UiRibbonButtonGroup item = new UiRibbonButtonGroup(id, id);
            SetLayoutDirection(item, childAttributes);
            SetItemSpacing(item, childAttributes);
            SetPadding(item, childAttributes);
            SetMargin(item, childAttributes);

            return item;
        }

        private UiStripLayout CreateStripLayout(XmlNode child)
        {
            XmlAttributeCollection childAttributes = child.Attributes;
            string id = XmlInterpreterTools.FindAttributeValue("ID", childAttributes);

            UiStripLayout item = new UiStripLayout(id, id);
            SetLayoutDirection(item, childAttributes);
            SetItemSpacing(item, childAttributes);

            item.ItemJustification = GetItemJustification(childAttributes, item.ItemJustification);

            SetPadding(item, childAttributes);
            SetMargin(item, childAttributes);

            return item;
        }

        private static RibbonToolOptionsControl CreateRibbonToolOptionsControl(XmlNode child)
        {
            XmlAttributeCollection childAttributes = child.Attributes;
            string classID = XmlInterpreterTools.FindAttributeValue("ClassID", childAttributes);

            // A missing ClassID only logs and returns null, and callers then skip the element; a
            // ClassID that cannot be loaded throws instead.
            if (String.IsNullOrEmpty(classID))
            {
                m_Log.ErrorFormat("No ClassID specified for RibbonToolOptionsControl '{0}' (Config: {1})", child.InnerXml, XmlInterpreterTools.GetConfigContext(child));
                return null;
            }

            try
            {
                // The second argument makes GetType throw instead of returning null when the type
                // cannot be resolved, so an unknown ClassID ends in the catch block below.
                Type typeInfo = Type.GetType(classID, true);

                // Creates the control through its public parameterless constructor; the class
                // named by ClassID must have one and derive from RibbonToolOptionsControl,
                // otherwise the cast or the creation throws.
                RibbonToolOptionsControl ctrl = (RibbonToolOptionsControl)typeInfo.InvokeMember(null, BindingFlags.CreateInstance, null, null, null);

                string toolActionId = XmlInterpreterTools.FindAttributeValue("ToolActionID", child.Attributes);
                if (ctrl?.RibbonChunkItem != null)
                {
                    SetImportance(ctrl.RibbonChunkItem, childAttributes);
                }

                // An empty or unknown ToolActionID, or an action that is not a ToolAction, gives
                // null here and leads to the exception below; every tool options control must be
                // bound to a tool.
                ToolAction toolAction = FindAction(toolActionId) as ToolAction;
                if (toolAction != null)
                {
                    ApplicationBase.Instance.UI.RibbonToolManager.RegisterRibbonToolOptionsControl(ctrl, toolAction);
                }
                else
                {
                    throw new InvalidOperationException(string.Format("RibbonToolOptionsControl '{0}' associated Tool with ToolActionID '{1}' not found (Config: {2})", ctrl.GetType(), toolActionId, XmlInterpreterTools.GetConfigContext(child)));
                }

                return ctrl;
            }
            catch (Exception)
            {
                string errorText = string.Format("Failed to create RibbonToolOptionsControl: {0} (Config: {1})", classID, XmlInterpreterTools.GetConfigContext(child));
                m_Log.Error(errorText);
                
                // After logging the class and config context, the original exception is rethrown,
                // so one bad control aborts reading of the whole ribbon section.
                throw;
            }
        }

        private UiRibbonSeparator CreateRibbonSeparator(XmlNode child)
        {
            // Gather basic properties from xml fragment
            string id = string.Empty;
            string text = string.Empty;
            string tooltip = string.Empty;
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            XmlAttributeCollection childAttributes = child.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create new RibbonSeparator
            UiRibbonSeparator item = new UiRibbonSeparator(text, id);

            string height = XmlInterpreterTools.FindAttributeValue("Height", childAttributes);
            // A missing attribute leaves the default height; any non-integer value throws.
            if (height != string.Empty)
                item.Height = int.Parse(height);

            return item;

        }

        private UiRibbonLabel CreateRibbonLabel(XmlNode child)
        {
            // Gather basic properties from xml fragment
            string id = string.Empty;
            string text = string.Empty;
            string tooltip = string.Empty;
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            XmlAttributeCollection childAttributes = child.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create new RibbonLabel
            UiRibbonLabel item = new UiRibbonLabel(text, id);

            SetLayoutDirection(item, childAttributes);
            SetContentRelation(item, childAttributes);
            SetTextSpace(item, childAttributes);
            SetPadding(item, childAttributes);
            SetBeginGroup(item, childAttributes);
            SetMargin(item, childAttributes);
            
            OverrideActionValues(item, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(childAttributes));

            return item;
        }


        /// <summary>
        /// Sets the preferred icon sizes for an item.
        /// </summary>
        /// <param name="item">The item to set the preferred icon size for.</param>
        /// <param name="attributes">The attributes to read preferred icon size from.</param>
        private static void SetPreferredIconSize(UiItem item, XmlAttributeCollection attributes)
        {
            string preferredIconSize = XmlInterpreterTools.FindAttributeValue("ImageSize", attributes);
            SetPreferredIconSize(item, preferredIconSize);
        }
        private static void SetPreferredIconSize(UiItem item, string preferredIconSize)
        {
            if (!string.IsNullOrEmpty(preferredIconSize))
            {
                // A two-character value is treated as a pixel size and prefixed, so "16" becomes
                // "Px16"; values of other lengths must already name an IconSize member. Unknown
                // names are ignored without a warning.
                if (preferredIconSize.Length == 2)
                {
                    preferredIconSize = "Px" + preferredIconSize; // Convert to standard naming convention, e.g. 16 => Px16
                }
                // IsDefined is case sensitive and also accepts numeric strings only of defined
                // values, so a mis-cased name leaves the default size in place.
                if (Enum.IsDefined(typeof(IconSize), preferredIconSize))
                {
                    item.PreferredIconSize = (IconSize)Enum.Parse(typeof(IconSize), preferredIconSize);
                }
            }
        }

        /// <summary>
        /// Gets the item justification for parsed attributes.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <param name="defaultValue">The default item justification value.</param>
        /// <returns>The parsed item justification value from the attributes, or the default value if not implemented.</returns>
        private static UiItemJustification GetItemJustification(XmlAttributeCollection attributes, UiItemJustification defaultValue)
        {
            string justification = XmlInterpreterTools.FindAttributeValue("ItemJustification", attributes);
            if (!string.IsNullOrWhiteSpace(justification))
            {
                return (UiItemJustification)Enum.Parse(typeof(UiItemJustification), justification, true);
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the ItemLayout for parsed attributes.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <param name="defaultValue">The default UiItemsLayout value.</param>
        /// <returns>The parsed UiItemsLayout value from the attributes, or the default value if not implemented.</returns>
        private static UiItemsLayout GetItemsLayout(XmlAttributeCollection attributes, UiItemsLayout defaultValue)
        {
            string itemsLayout = XmlInterpreterTools.FindAttributeValue("ItemsLayout", attributes);
            if (!string.IsNullOrWhiteSpace(itemsLayout))
            {
                return (UiItemsLayout)Enum.Parse(typeof(UiItemsLayout), itemsLayout, true);
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the ActAsButtonGroup value for parsed attributes.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <param name="defaultValue">The default ActAsButtonGroup value.</param>
        /// <returns>The parsed ActAsButtonGroup value from the attributes, or the default value if not specified.</returns>
        private static bool GetActAsButtonGroup(XmlAttributeCollection attributes, bool defaultValue)
        {
            bool actAsButtonGroup;

            // An unparseable value falls back to the given default instead of throwing.
            if (bool.TryParse(XmlInterpreterTools.FindAttributeValue("ActAsButtonGroup", attributes), out actAsButtonGroup))
                return actAsButtonGroup;

            return defaultValue;
        }

        /// <summary>
        /// Sets the layout direction.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonChunkItem"/>.</param>
        /// <param name="attributes">The attributes.</param>
        private static void SetLayoutDirection(UiRibbonChunkItem item, XmlAttributeCollection attributes)
        {
            string layoutDirection = XmlInterpreterTools.FindAttributeValue("LayoutDirection", attributes);
            if (!string.IsNullOrWhiteSpace(layoutDirection))
            {
                item.LayoutDirection = (UiLayoutDirection)Enum.Parse(typeof(UiLayoutDirection), layoutDirection, true);
            }
        }
        /// <summary>
        /// Sets the relation for text and content in a <see cref="UiRibbonChunkItem"/>.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonChunkItem"/> to set the relation on.</param>
        /// <param name="attributes">The attributes to read relation from.</param>
        private static void SetContentRelation(UiRibbonChunkItem item, XmlAttributeCollection attributes)
        {
            string relation = XmlInterpreterTools.FindAttributeValue("TextContentRelation", attributes);
            if (relation.Length != 0)
            {
                item.TextContentRelation = (UiTextContentRelation)Enum.Parse(typeof(UiTextContentRelation), relation, true);
            }
        }

        /// <summary>
        /// Sets the merge priority of a ribbon chunk item.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonChunkItem"/> too set the merge priority on.</param>
        /// <param name="attributes">The attributes to read merge priority from.</param>
        private static void SetMergePriority(UiRibbonChunkItem item, XmlAttributeCollection attributes)
        {
            // An absent attribute gives 0, which callers elsewhere treat as "no priority".
            int mergeValue = XmlInterpreterTools.FindAttributeValueReturnInt("MergePriority", attributes);
            item.MergePriority = mergeValue;
        }
        /// <summary>
        /// Sets the text space value for a <see cref="UiRibbonChunkItem"/>.
        /// </summary>
        /// <param name="ribbonLabel">The <see cref="UiRibbonChunkItem"/> to set the text value on.</param>
        /// <param name="attributes">The attributes to read text space value from.</param>
        private static void SetTextSpace(UiRibbonChunkItem ribbonLabel, XmlAttributeCollection attributes)
        {
            string textSpaceValue = XmlInterpreterTools.FindAttributeValue("TextSpace", attributes);
            if (textSpaceValue.Length != 0)
            {
                // A non-integer TextSpace throws and stops the read.
                ribbonLabel.TextSpace = int.Parse(textSpaceValue);
            }
        }

        /// <summary>
        /// Sets the importance level for a <see cref="UiToolstripItem"/> based on parsed attributes.
        /// </summary>
        /// <param name="item">The <see cref="UiToolstripItem"/> to set the importance level on.</param>
        /// <param name="attributes">The configuration file xml element containing the data.</param>
        private static void SetImportance(UiToolstripItem item, XmlAttributeCollection attributes)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (attributes == null) throw new ArgumentNullException("attributes");

            string importance = XmlInterpreterTools.FindAttributeValue("Importance", attributes);

            // If no importance is specified, use the default value
            if (string.IsNullOrWhiteSpace(importance)) return;

            item.ItemImportance = XmlInterpreterTools.ConvertToImportance(importance, item.ItemImportance);
        }

        private static void SetShowText(UiRibbonChunkItem item, XmlAttributeCollection attributes)
        {
            bool showText = false;

            // Only a valid "true" or "false" changes the value; anything else keeps the item's
            // default.
            if (bool.TryParse(XmlInterpreterTools.FindAttributeValue("ShowText", attributes), out showText))
                item.ShowText = showText;
        }

        /// <summary>
        /// Sets whether the item should begin a group or not.
        /// </summary>
        private static void SetBeginGroup(UiRibbonChunkItem item, XmlAttributeCollection attributes)
        {
            bool beginGroup = false;

            if (bool.TryParse(XmlInterpreterTools.FindAttributeValue("BeginGroup", attributes), out beginGroup))
                item.BeginGroup = beginGroup;
        }

        /// <summary>
        /// Set <see cref="UiRibbonApplicationMenuItem"/> to be embedded in the backstage.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonApplicationMenuItem"/> whose backstage properties is to be changed.</param>
        /// <param name="attributes">The attributes to read backstage properties from.</param>
        private static void SetBackstageType(UiRibbonApplicationMenuItem item, XmlAttributeCollection attributes)
        {
            bool isBackstageEmbedded;

            if (bool.TryParse(XmlInterpreterTools.FindAttributeValue("IsBackstageEmbedded", attributes), out isBackstageEmbedded))
                item.IsBackstageEmbedded = isBackstageEmbedded;
        }

        /// <summary>
        /// Set <see cref="UiRibbonApplicationMenuItem"/> backstage should close or not when 
        /// the item is selected.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonApplicationMenuItem"/> whose backstage close property is to be changed.</param>
        /// <param name="attributes">The attributes to read backstage close property from.</param>
        private static void SetCloseBackstage(UiRibbonApplicationMenuItem item, XmlAttributeCollection attributes)
        {
            bool CloseBackstageOnSelected;

            if (bool.TryParse(XmlInterpreterTools.FindAttributeValue("CloseBackstageOnSelected", attributes), out CloseBackstageOnSelected))
                item.CloseBackstageOnSelected = CloseBackstageOnSelected;
        }

        /// <summary>
        /// Set <see cref="UiRibbonApplicationMenuItem"/> should closing the backstage or not when the <see cref="ActionBase"/> method is executed.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonApplicationMenuItem"/> whose backstage close before executing action method property is to be changed.</param>
        /// <param name="attributes">The attributes to read backstage close property before executing action method from.</param>
        private static void SetBackstageClosing(UiRibbonApplicationMenuItem item, XmlAttributeCollection attributes)
        {
            bool closeBackstageBeforeActionMethod;

            if (bool.TryParse(XmlInterpreterTools.FindAttributeValue("CloseBackstageBeforeActionMethod", attributes), out closeBackstageBeforeActionMethod))
                item.CloseBackstageBeforeActionMethod = closeBackstageBeforeActionMethod;
        }

        /// <summary>
        /// Parses the xml element containing data about the ribbon button.
        /// </summary>
        /// <param name="buttonElement">The element containing ribbon button data.</param>
        /// <returns>The <see cref="UiRibbonButton"/> based on parsing the parameter.</returns>
        private UiRibbonButton CreateRibbonButton(XmlElement buttonElement)
        {
            if (buttonElement == null) throw new ArgumentNullException("buttonElement");

            // Text starts empty and is filled later by OverrideActionValues or left to the action.
            UiRibbonButton button = new UiRibbonButton(string.Empty, buttonElement.GetAttribute("ID"));
            XmlAttributeCollection attributes = buttonElement.Attributes;

            // The action is bound before the attributes are applied, so the configured text,
            // tooltip and icons override the action's values and the empty constructor text gets
            // filled in.
            SetAction(button, attributes);
            ApplyButtonAttributes(button, attributes);

            return button;
        }

        private void ApplyButtonAttributes(UiRibbonButton button, XmlAttributeCollection attributes)
        {
            // Gather basic properties from xml fragment
            string id = "";
            string text = "";
            string tooltip = "";
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            string quickAccessKey = string.Empty;
            IconHandler icons = null;
            ParseCommonAttributes(attributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            ParseQuickAccessKey(attributes, ref quickAccessKey);

            SetPreferredIconSize(button, attributes);
            SetLayoutDirection(button, attributes);
            SetContentRelation(button, attributes);
            SetPadding(button, attributes);
            SetMargin(button, attributes);
            SetBeginGroup(button, attributes);
            SetTextSpace(button, attributes);
            SetButtonStyle(button, attributes);
            SetShowText(button, attributes);

            OverrideActionValues(button, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(attributes));
            // Set after OverrideActionValues and always assigned, so a missing key clears any
            // earlier value; the finish and cancel buttons reuse this method.
            button.QuickAccessKey = quickAccessKey;
        }

        private static void SetButtonStyle(UiRibbonButton button, XmlAttributeCollection attributes)
        {
            string style = XmlInterpreterTools.FindAttributeValue("Style", attributes);
            if (!string.IsNullOrWhiteSpace(style))
            {
                // An unknown style is logged and the default style kept; other enum attributes in
                // this class throw on bad values instead.
                try
                {
                    // The parse ignores case, so "large" and "Large" both match.
                    button.Style = (UiRibbonButton.ButtonStyle)Enum.Parse(typeof(UiRibbonButton.ButtonStyle), style,
                                                                          true);
                }
                catch (Exception ex)
                {
                    m_Log.Error(string.Format("Error parsing ribbon button style from XML for button '{0}'", button.ID),
                                ex);
                }
            }
        }

        /// <summary>
        /// Sets the <see cref="ActionBase"/> for a <see cref="UiToolstripItem"/> from xml attribute <paramref name="attributes"/>.
        /// </summary>
        /// <param name="item">The item to set <see cref="ActionBase"/> on.</param>
        /// <param name="attributes">XML attributes to retrieve <see cref="ActionBase"/> for.</param>
        private static void SetAction(UiToolstripItem item, XmlAttributeCollection attributes)
        {
            string actionId = XmlInterpreterTools.FindAttributeValue("ActionID", attributes);

            if (!string.IsNullOrEmpty(actionId))
            {
                ActionBase action = FindAction(actionId);
                if (action != null)
                {
                    item.Action = action;
                }
                else
                {
                    // An unknown action does not stop parsing: the item stays in the model,
                    // disabled, with a fixed tooltip and a logged warning. The later text and
                    // tooltip overrides can replace this tooltip when the configuration supplies
                    // one.
                    item.Enabled = false;
                    item.Tooltip = "Item disabled unable to locate connected action!";
                    m_Log.Warn(string.Format("Unable to find action with id '{0}'. Will disable this item!",
                                             actionId));
                }
            }
        }

        /// <summary>
        /// Processes the XML element containing information about Quick access toolbar items.
        /// </summary>
        /// <param name="node">The Xml element containing quick access tool bar items.</param>
        /// <param name="qat">The <see cref="UiQuickAccessToolbar"/> should contain our items in the end.</param>
        private static void ParseRibbonQuickAccessToolbarItems(XmlNode node, UiQuickAccessToolbar qat)
        {
            if (node == null) return;

            var xmlNodeList = node.ChildNodes;
            foreach (XmlNode child in xmlNodeList)
            {
                switch (child.LocalName)
                {
                    case "QuickAccessToolbarStandardItem":
                        XmlAttributeCollection attributes = child.Attributes;
                        // The toolbar itself is disabled, with its tooltip replaced, if any
                        // standard item names an unknown action; known actions are also added to
                        // the list below.
                        SetAction(qat, attributes);
                        string id = XmlInterpreterTools.FindAttributeValue("ActionID", attributes);
                        if (id.Length != 0)
                        {
                            ActionBase action = FindAction(id);
                            if (action != null)
                            {
                                // Unknown action IDs are not added; the only trace is the warning
                                // SetAction logs.
                                qat.Actions.Add(action);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Processes the XML element containing information about the menu.
        /// </summary>
        /// <param name="node">The Xml element containing ribbon menu.</param>
        /// <param name="appMenu">The <see cref="UiRibbonApplicationMenu"/> should contain our items in the end.</param>
        private void ParseRibbonMenuItems(XmlNode node, UiRibbonApplicationMenu appMenu)
        {
            if (node == null) return;

            var xmlNodeList = node.ChildNodes;
            foreach (XmlNode child in xmlNodeList)
            {
                if (child.LocalName == "ApplicationMenuItem")
                {
                    UiRibbonApplicationMenuItem item = CreateRibbonApplicationMenuItem(child);
                    // Children are parsed even when item is null; ParseRibbonMenuItemChildren then
                    // creates them without attaching them anywhere.
                    if (item != null)
                    {
                        item.Parent = appMenu;
                        appMenu.MenuItems.Add(item);
                    }

                    // Begin child processing
                    if (child.HasChildNodes)
                    {
                        ParseRibbonMenuItemChildren(child.ChildNodes, item); // Parse child items
                    }
                }
            }
        }

        private void ParseRibbonMenuItemChildren(XmlNodeList xmlNodeList, UiRibbonApplicationMenuItem menuItem)
        {
            foreach (XmlNode child in xmlNodeList)
            {
                if (child.LocalName == "ApplicationMenuItem")
                {
                    UiRibbonApplicationMenuItem item = (CreateRibbonApplicationMenuItem(child));
                    // When the parent is null, the new item is not attached, but its children are
                    // still parsed against it, so they hang off an item that is not in the tree.
                    if (menuItem != null)
                    {
                        item.Parent = menuItem;
                        item.ParentItem = menuItem;
                        menuItem.RibbonChunkItems.Add(item);
                    }

                    // Begin child processing
                    if (child.HasChildNodes)
                    {
                        ParseRibbonMenuItemChildren(child.ChildNodes, item); // Parse child items
                    }
                }
            }
        }

        /// <summary>
        /// Processes Xml node containing data about a ribbon tab, parsing nodes relevant to a tab.
        /// </summary>
        /// <param name="node">The node containing data about the tab to parse.</param>
        /// <returns>The created <see cref="UiRibbonTab"/> based on the data in the parameter.</returns>
        private UiRibbonTab ParseRibbonTab(XmlNode node)
        {
            if (node == null) return null;

            // Create tab
            UiRibbonTab tab = CreateRibbonTab(node);

            return tab;
        }

        /// <summary>
        /// Processes Xml node containing data about Application menu, parsing nodes relevant to a menu.
        /// </summary>
        /// <param name="node">The node containing data about the menu to parse.</param>
        /// <returns>The created <see cref="UiRibbonApplicationMenu"/> based on the data in the parameter.</returns>
        private UiRibbonApplicationMenu ParseRibbonMenu(XmlNode node)
        {
            if (node == null) return null;

            // Create menu
            UiRibbonApplicationMenu appMenu = CreateRibbonApplicationMenu(node);

            return appMenu;
        }

        /// <summary>
        /// Processes Xml node containing data about Quick access toolbar.
        /// </summary>
        /// <param name="node">The node containing data about the quick access toolbar to parse.</param>
        /// <returns>The created <see cref="UiQuickAccessToolbar"/> based on the data in the parameter.</returns>
        private static UiQuickAccessToolbar ParseRibbonQuickAccessToolbar(XmlNode node)
        {
            if (node != null)
            {
                return CreateQuickAccessToolbar(node);
            }
            return null;
        }

        private delegate UiRibbonChunk CreateRibbonChunkDelegate(string text, string id);

        /// <summary>
        /// Creates a <see cref="UiRibbonChunk"/>
        /// </summary>
        /// <param name="node">The node specifying the chunk.</param>
        /// <returns>The <see cref="UiRibbonChunk"/> created from the <paramref name="node"/>.</returns>
        private UiRibbonChunk CreateRibbonChunk(XmlNode node, CreateRibbonChunkDelegate createRibbonChunk)
        {
            if (node == null) throw new ArgumentNullException("node");
            if (createRibbonChunk == null) throw new ArgumentNullException("createRibbonChunk");

            // Gather basic properties from xml fragment
            string id = null;
            string text = null;
            string tooltip = string.Empty;
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            var nodeAttributes = node.Attributes;
            ParseCommonAttributes(nodeAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create chunk
            UiRibbonChunk ribbonChunk = createRibbonChunk(text, id);

            // alter properties
            int mergeValue = XmlInterpreterTools.FindAttributeValueReturnInt("MergePriority", node.Attributes);
            // Same rule as for tabs: 0 means "not given" and the chunk gets the next auto index,
            // which keeps chunks without a priority in the order they appear in the file.
            ribbonChunk.MergePriority = mergeValue != 0 ? mergeValue : NextMergeIndex;

            SetPreferredIconSize(ribbonChunk, nodeAttributes);
            SetLayoutDirection(ribbonChunk, nodeAttributes);
            SetItemSpacing(ribbonChunk, nodeAttributes);
            SetImportance(ribbonChunk, nodeAttributes);
            ribbonChunk.ItemJustification = GetItemJustification(nodeAttributes, ribbonChunk.ItemJustification);
            ribbonChunk.ItemsLayout = GetItemsLayout(nodeAttributes, ribbonChunk.ItemsLayout);
            // Passing false means a chunk that omits the attribute is always reset to false, not
            // left at any default of the chunk type.
            ribbonChunk.ActAsButtonGroup = GetActAsButtonGroup(nodeAttributes, false);

            SetPadding(ribbonChunk, nodeAttributes);
            SetMargin(ribbonChunk, nodeAttributes);
            SetAction(ribbonChunk, nodeAttributes);

            OverrideActionValues(ribbonChunk, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(nodeAttributes));

            // The further options button is only enabled when the action exists; an unknown ID is
            // dropped without a warning.
            string furtherOptionsActionId = XmlInterpreterTools.FindAttributeValue("FurtherOptionsActionID", nodeAttributes);
            if (!string.IsNullOrEmpty(furtherOptionsActionId))
            {
                ActionBase furtherOptionsAction = FindAction(furtherOptionsActionId);

                if (furtherOptionsAction != null)
                {
                    ribbonChunk.FurtherOptionsAction = furtherOptionsAction;
                    ribbonChunk.FurtherOptions = true;
                }
            }

            return ribbonChunk;
        }

        /// <summary>
        /// Sets the item spacing for a <see cref="UiRibbonChunkItem"/> from xml attributes.
        /// </summary>
        /// <param name="chunkItem">The chunk on which to set item spacing.</param>
        /// <param name="attributes">The XML attributes to retrieve item spacing for.</param>
        private static void SetItemSpacing(UiRibbonChunkItem chunkItem, XmlAttributeCollection attributes)
        {
            var padding = XmlInterpreterTools.FindAttributeValue("ItemSpacing", attributes); ;
            if (!string.IsNullOrWhiteSpace(padding))
            {
                // Non-numeric text makes int.Parse throw, so the configuration file must contain a
                // plain integer here.
                chunkItem.ItemSpacing = int.Parse(padding);
            }
        }

        /// <summary>
        /// Gets the padding for an element in XML.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <param name="paddingAttributeName">Name of the padding attribute.</param>
        /// <param name="defaultPadding">The default padding, and the value to be modified and returned if parsed attribute values are found.</param>
        /// <returns>The padding parsed from the attributes if found; otherwise the default padding if specified.</returns>
        private static System.Windows.Forms.Padding GetPaddingFromXml(XmlAttributeCollection attributes, string paddingAttributeName, System.Windows.Forms.Padding defaultPadding)
        {
            string padding = XmlInterpreterTools.FindAttributeValue(paddingAttributeName, attributes);
            if (!string.IsNullOrWhiteSpace(padding))
            {
                // The single-value attribute sets all four sides first; the per-side attributes
                // read after it win. Example: Padding="4" PaddingTop="0" gives left 4, top 0,
                // right 4, bottom 4.
                defaultPadding.All = int.Parse(padding);
            }

            padding = XmlInterpreterTools.FindAttributeValue(paddingAttributeName + "Top", attributes);
            if (!string.IsNullOrWhiteSpace(padding))
            {
                // int.Parse throws on non-numeric text, which aborts the section read.
                defaultPadding.Top = int.Parse(padding);
            }

            padding = XmlInterpreterTools.FindAttributeValue(paddingAttributeName + "Left", attributes);
            if (!string.IsNullOrWhiteSpace(padding))
            {
                defaultPadding.Left = int.Parse(padding);
            }

            padding = XmlInterpreterTools.FindAttributeValue(paddingAttributeName + "Right", attributes);
            if (!string.IsNullOrWhiteSpace(padding))
            {
                defaultPadding.Right = int.Parse(padding);
            }

            padding = XmlInterpreterTools.FindAttributeValue(paddingAttributeName + "Bottom", attributes);
            if (!string.IsNullOrWhiteSpace(padding))
            {
                defaultPadding.Bottom = int.Parse(padding);
            }

            // Padding is a struct, so the caller's default is modified only in this copy and
            // returned; callers must assign the result back.
            return defaultPadding;
        }

        /// <summary>
        /// Sets the padding for a <see cref="UiRibbonChunkItem" />.
        /// </summary>
        /// <param name="chunkItem">The chunk to set padding on.</param>
        /// <param name="attributes">The XML attributes to retrieve the padding values from.</param>
        /// <exception cref="System.ArgumentNullException">chunkItem</exception>
        private static void SetPadding(UiRibbonChunkItem chunkItem, XmlAttributeCollection attributes)
        {
            if (chunkItem == null)
                throw new ArgumentNullException("chunkItem");

            chunkItem.Padding = GetPaddingFromXml(attributes, "Padding", chunkItem.Padding);
        }

        /// <summary>
        /// Sets the modifier defining room between item and its neighbors for a <see cref="UiRibbonChunkItem"/>.
        /// </summary>
        /// <param name="chunkItem">The chunk to set margin on.</param>
        /// <param name="attributes">The XML attributes to set margin properties on.</param>
        /// <exception cref="System.ArgumentNullException">chunkItem</exception>
        private static void SetMargin(UiRibbonChunkItem chunkItem, XmlAttributeCollection attributes)
        {
            if (chunkItem == null)
                throw new ArgumentNullException("chunkItem");

            chunkItem.Margin = GetPaddingFromXml(attributes, "Margin", chunkItem.Margin);
        }

        /// <summary>
        /// Creates a application menu item based on input parameter.
        /// </summary>
        /// <param name="node">Xml element containing data about the application menu item</param>
        /// <returns><see cref="UiRibbonApplicationMenuItem"/> based on the data.</returns>
        private UiRibbonApplicationMenuItem CreateRibbonApplicationMenuItem(XmlNode node)
        {
            // Gather basic properties from xml fragment
            string id = string.Empty;
            string text = string.Empty;
            string tooltip = string.Empty;
            string tooltipTitle = string.Empty;
            string tooltipDesc = string.Empty;
            IconHandler icons = null;
            XmlAttributeCollection childAttributes = node.Attributes;
            ParseCommonAttributes(childAttributes, ref id, ref text, ref tooltip, ref tooltipTitle, ref tooltipDesc, ref icons);

            // Create item
            UiRibbonApplicationMenuItem item = new UiRibbonApplicationMenuItem(text, id);

            // alter properties
            string description = ResourceAssemblyMap.TranslateString(XmlInterpreterTools.FindAttributeValue("Description", childAttributes));
            item.Description = description;
            // 128 characters is only a warning threshold; longer descriptions are still kept in
            // full.
            if (description.Length > 128)
            {
                m_Log.Warn(string.Format("The Application Menu Item, {0}, description may be too long: {1}", item.Text, item.Description));
            }

            string heading = ResourceAssemblyMap.TranslateString(XmlInterpreterTools.FindAttributeValue("PopupHeading", childAttributes));
            item.PopupHeading = heading;

            SetBackstageType(item , childAttributes);
            SetCloseBackstage(item, childAttributes);
            SetBackstageClosing(item, childAttributes);
            SetAction(item, childAttributes);

            OverrideActionValues(item, text, tooltip, icons, tooltipTitle, tooltipDesc, GetTooltipImage(childAttributes));

            return item;

        }

        /// <summary>
        /// Overrides the values for a number of values on a <see cref="UiToolstripItem"/>.
        /// </summary>
        /// <param name="item">The <see cref="UiToolstripItem"/> to change the properties of.</param>
        /// <param name="text">The text to set on the item.</param>
        /// <param name="tooltip">The tooltip text to set.</param>
        /// <param name="icons">The icons to normally set. Icons set here will not take into account any preferred icon size of the <see cref="UiRibbonChunkItem" />.</param>
        /// <remarks>Sets the properties of the item if they are not empty/null, and then sets the 
        /// <see cref="UiToolstripItem.OverriddenActionProperties"/> property.</remarks>
        private static void OverrideActionValues(UiToolstripItem item, string text, string tooltip, IconHandler icons)
        {
            ActionChangeType changes = ActionChangeType.None;

            if (!string.IsNullOrEmpty(text))
            {
                item.Text = text;
                changes |= ActionChangeType.Text;
            }

            if (!string.IsNullOrEmpty(tooltip))
            {
                item.Tooltip = tooltip;
                changes |= ActionChangeType.ToolTipText;
            }
            if (icons != null)
            {
                // An SVG icon takes precedence over bitmaps; the bitmap best fit is only consulted
                // when no SVG icon is present.
                if (icons.HasSvgIcon())
                {
                    item.SvgImage = icons.SvgIcon;
                    changes |= ActionChangeType.Image;
                }
                else
                {
                    var img = icons.GetBestFitIcon(item.PreferredIconSize);
                    if (img != null)
                    {
                        item.Image = img;
                        changes |= ActionChangeType.Image;
                    }
                }
                if (icons.HasSvgDisabledIcon())
                {
                    item.SvgDisabledImage = icons.SvgDisabledIcon;
                    changes |= ActionChangeType.Image;
                }
                else
                {
                    // When no SVG disabled icon exists, this looks up the same best-fit bitmap
                    // again and assigns it to Image, overwriting the value set above with the same
                    // lookup. The Image flag is set here too, so a bitmap-only icon set marks
                    // Image as overridden once, through either branch.
                    var img = icons.GetBestFitIcon(item.PreferredIconSize);
                    if (img != null)
                    {
                        item.Image = img;
                        changes |= ActionChangeType.Image;
                    }
                }
            }
            // Overwrites rather than ORs, so any flags set on the item before this call are
            // discarded; only the properties supplied by the configuration are recorded as
            // overriding the action's own values.
            item.OverriddenActionProperties = changes;
        }

        /// <summary>
        /// Overrides the values for a number of values on a <see cref="UiRibbonChunkItem"/>.
        /// </summary>
        /// <param name="item">The <see cref="UiRibbonChunkItem"/> to change the properties of.</param>
        /// <param name="text">The text value to set.</param>
        /// <param name="tooltip">The tooltip value to set.</param>
        /// <param name="icons">The <see cref="IconHandler"/> to get icon from.</param>
        /// <param name="tooltipTitle">The value to set as the <see cref="ISuperToolTip.TooltipTitle"/> property value, and as <see cref="UiToolstripItem.Text"/> property value if not specified.</param>
        /// <param name="tooltipDesc">The value to set as the <see cref="ISuperToolTip.TooltipDescription"/> property value, and as <see cref="UiToolstripItem.Tooltip"/> property value if not specified.</param>
        private static void OverrideActionValues(UiRibbonChunkItem item, string text, string tooltip, IconHandler icons, string tooltipTitle, string tooltipDesc, Image toolTipImage)
        {
            // Must run before the super tooltip is built, because the super tooltip reads
            // item.Text and item.Tooltip as fallbacks.
            OverrideActionValues((UiToolstripItem)item, text, tooltip, icons);

            // A super tooltip is built when at least one of title, description or image is given.
            // Missing title falls back to the item text and missing description to the plain
            // tooltip, which is why the base overload must run first to set Text and Tooltip.
            if (!(string.IsNullOrEmpty(tooltipTitle) && string.IsNullOrEmpty(tooltipDesc) && toolTipImage == null))
            {
                // The item ID doubles as the help key, but only when the help system knows that
                // ID; otherwise no help link is attached.
                string helpId = HelpUtility.ContainsHelpId(item.ID) ? item.ID : null;
                item.SuperToolTip = new SuperToolTip(string.IsNullOrEmpty(tooltipTitle) ? item.Text : tooltipTitle,
                                                     string.IsNullOrEmpty(tooltipDesc) ? item.Tooltip : tooltipDesc, toolTipImage, helpId);

                // ORed in after the base overload, which replaced the flags wholesale; doing this
                // before the base call would lose the SuperToolTip flag.
                item.OverriddenActionProperties |= ActionChangeType.SuperToolTip;
            }
        }

        /// <summary>
        /// Parses the basic info for a ribbon tab from xml input parameter.
        /// </summary>
        /// <param name="node">Xml element containing data about the tab.</param>
        /// <returns>A <see cref="UiRibbonTab"/> based on parsing the <paramref name="node"/> Xml element.</returns>
        private UiRibbonTab CreateRibbonTab(XmlNode node)
        {
            XmlAttributeCollection attributes = node.Attributes;

            string id = XmlInterpreterTools.FindAttributeValue("ID", attributes);

            string text = XmlInterpreterTools.FindAttributeValue("Text", attributes);
            Image img = GetImage(attributes);

            text = ResourceAssemblyMap.TranslateString(text);

            // Validate some mandatory properties
            if (string.IsNullOrEmpty(text))
            {
                // Tabs must show some text, so a missing or untranslatable text is logged and
                // replaced by a placeholder instead of failing.
                m_Log.Warn("RibbonTab text is empty! " + id);
                text = "No tab text";
            }

            string contextId = XmlInterpreterTools.FindAttributeValue("EditingContextID", attributes);

            UiRibbonTab tab = new UiRibbonTab(text, id);
            tab.Image = img;
            tab.EditingContextID = contextId;

            string actionId = XmlInterpreterTools.FindAttributeValue("ActionID", attributes);
            if (actionId.Length != 0)
            {
                tab.Action = FindAction(actionId);
            }

            // Passing the text again records Text as overridden, so a bound action cannot replace
            // the tab caption.
            OverrideActionValues(tab, text, null, null);
            return tab;
        }

        protected Image GetImage(XmlAttributeCollection attributes)
        {
            string imageFile = XmlInterpreterTools.FindAttributeValue("Image", attributes);
            Image img = null;
            if (!string.IsNullOrWhiteSpace(imageFile))
            {
                // A named resource image is preferred; only when none exists is the largest icon
                // of that name tried.
                img = LoadResourceImage(imageFile) ?? LoadLargestIcon(imageFile);

                if (img == null)
                {
                    m_Log.WarnFormat("Image resource '{0}' not found", imageFile);
                }
            }
            return img;
        }

        /// <summary>
        /// Created the <see cref="UiQuickAccessToolbar"/> based on the <paramref name="node"/> argument.
        /// </summary>
        /// <param name="node">The Xml element containing a data about the quick access toolbar.</param>
        /// <returns>A <see cref="UiQuickAccessToolbar"/> based on parsing the <paramref name="node"/> argument.</returns>
        private static UiQuickAccessToolbar CreateQuickAccessToolbar(XmlNode node)
        {
            XmlAttributeCollection attributes = node.Attributes;

            string id = XmlInterpreterTools.FindAttributeValue("ID", attributes);

            UiQuickAccessToolbar qat = new UiQuickAccessToolbar("", id);
            return qat;
        }

        /// <summary>
        /// Created the <see cref="UiRibbonApplicationMenu"/> based on the <paramref name="node"/> argument.
        /// </summary>
        /// <param name="node">The Xml element containing a data about the ribbon menu.</param>
        /// <returns>A <see cref="UiRibbonApplicationMenu"/> based on parsing the <paramref name="node"/> argument.</returns>
        private UiRibbonApplicationMenu CreateRibbonApplicationMenu(XmlNode node)
        {
            XmlAttributeCollection attributes = node.Attributes;

            string id = XmlInterpreterTools.FindAttributeValue("ID", attributes);
            UiRibbonApplicationMenu appMenu = new UiRibbonApplicationMenu("", id);

            string actionId = XmlInterpreterTools.FindAttributeValue("ActionID", attributes);
            if (actionId.Length != 0)
            {
                ActionBase action = FindAction(actionId);
                appMenu.Action = action;
            }

            string recentDocumentsHeading = XmlInterpreterTools.FindAttributeValue("RecentDocumentsHeading", attributes);
            appMenu.RecentDocumentsHeading = ResourceAssemblyMap.TranslateString(recentDocumentsHeading);

            string recentDocumentsActionId = XmlInterpreterTools.FindAttributeValue("RecentDocumentsActionID", attributes);
            if (!string.IsNullOrWhiteSpace(recentDocumentsActionId))
            {
                // An action that does not implement IRecentDocuments results in null, so recent
                // documents stay empty without a warning.
                IRecentDocuments recentAction = FindAction(recentDocumentsActionId) as IRecentDocuments;
                appMenu.RecentDocuments = recentAction;
            }

            string optionsButtonText = XmlInterpreterTools.FindAttributeValue("OptionsButtonText", attributes);
            appMenu.OptionsButtonText = ResourceAssemblyMap.TranslateString(optionsButtonText);

            string exitButtonText = XmlInterpreterTools.FindAttributeValue("ExitButtonText", attributes);
            appMenu.ExitButtonText = ResourceAssemblyMap.TranslateString(exitButtonText);

            string optionsButtonImageFile = XmlInterpreterTools.FindAttributeValue("OptionsButtonImage", attributes);
            // Options and exit buttons use the smallest icon size; when nothing loads, the
            // previous image is kept.
            var image = LoadSmallestIcon(optionsButtonImageFile);
            if (image != null)
            {
                appMenu.OptionsButtonImage = image;
            }

            string exitButtonImageFile = XmlInterpreterTools.FindAttributeValue("ExitButtonImage", attributes);
            var exitImage = LoadSmallestIcon(exitButtonImageFile);
            if (exitImage != null)
            {
                appMenu.ExitButtonImage = exitImage;
            }

            return appMenu;
        }

        /// <summary>
        /// Gets the next merge priority index for a ribbon chunk item.
        /// </summary>
        /// <value>
        /// The next merge index value.
        /// </value>
        static private int NextMergeIndex
        {
            get
            {
                // Pre-increments a shared static counter, so the first value handed out is 9001
                // and each later call returns one more (9002, 9003, ...). Auto-assigned priorities
                // therefore sort after any small explicit MergePriority values, in the order
                // elements are read, and the counter is never reset between Read calls.
                return ++m_RibbonChunkMergeIndex;
            }
        }

        #endregion
    }
}
