/*
 * Builds a ribbon panel with a searchable, grouped combo that lists the model's non-abstract
 * feature types that have surface spatial attributes, and writes the chosen type's id into the
 * polygon overlay tool options. On activation, InitCombo rebuilds the list from the current model
 * and sorts it by name. UpdateUI then selects the entry whose Tag matches
 * Options.StoredOnFeatureId. Selecting an entry writes its id back to Options.StoredOnFeatureId. A
 * shared m_Updating flag keeps the selection handler and UpdateUI from re-entering each other
 * while one of them is changing the combo. Deactivation empties the list and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Cyvovo.Core.UI;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Actions;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.NetworkTools.Utils
{
    #region ClosedPolygonElement

    /// <summary>
    /// Holds one listed feature type: its id, its display name and its optional group, which is
    /// null when the feature type belongs to no group. All values are fixed at construction.
    /// </summary>
    public class ClosedPolygonElement
    {
        private readonly int m_FeatureTypeId;
        private readonly string m_FeatureTypeName;
        private readonly UiRibbonSearchableCombo.ComboItemGroup m_Group;

        public ClosedPolygonElement(int featureTypeId, string featureTypeName, UiRibbonSearchableCombo.ComboItemGroup group)
        {
            this.m_FeatureTypeId = featureTypeId;
            this.m_FeatureTypeName = featureTypeName;
            this.m_Group = group;
        }

        public int FeatureTypeId
        {
            get { return m_FeatureTypeId; }
        }

        public string FeatureTypeName
        {
            get { return m_FeatureTypeName; }
        }

        public UiRibbonSearchableCombo.ComboItemGroup Group
        {
            get
            {
                return m_Group;
            }
        }

        #region Log
        private static log4net.ILog m_Log = null;
        private static log4net.ILog Log
        {
            get
            {
                // Created on first access and stored in a static field, so all instances share one
                // logger for this type.
                return m_Log ?? (m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        private static IUserLog m_UserLog;
        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion
    }

    #endregion

    #region ComboItem
    /// <summary>
    /// Adapts a ClosedPolygonElement to the searchable combo. Text is the feature type name and Tag
    /// is the boxed int id, which UpdateUI and the selection handler cast back to int.
    /// </summary>
    public class ComboItem : UiRibbonSearchableCombo.IComboItem
    {
        private readonly ClosedPolygonElement m_ClosedPolygonelement;
        private readonly UiRibbonSearchableCombo.ComboItemGroup m_Group;

        public ComboItem(ClosedPolygonElement closedPolygonelement, UiRibbonSearchableCombo.ComboItemGroup group)
        {
            if (closedPolygonelement == null)
            {
                // An item without an element has no text or tag, so it is rejected at construction
                // instead of failing later inside Text or Tag.
                throw new ArgumentNullException("closedPolygonelement");
            }
            this.m_ClosedPolygonelement = closedPolygonelement;
            this.m_Group = group;
        }

        public Image Icon
        {
            get { return null; }
        }

        public string Text
        {
            get { return m_ClosedPolygonelement.FeatureTypeName; }
        }

        public string ToolTip
        {
            get { return null; }
        }

        public UiRibbonSearchableCombo.ComboItemGroup Group
        {
            get
            {
                // DefaultGroup returns the same field, so the result is m_Group and stays null for
                // ungrouped types.
                return m_Group ?? DefaultGroup;
            }
        }

        public object Tag
        {
            get { return m_ClosedPolygonelement.FeatureTypeId; }
        }

        /// <summary>
        /// An empty or whitespace filter matches every item. Otherwise the filter is a
        /// case-insensitive substring test on the name and, if that fails, on the group text. For
        /// example, "road" matches a type named "Main Road" or one in a group called "Roads".
        /// </summary>
        public bool MatchFilter(string filterText)
        {
            if (string.IsNullOrWhiteSpace(filterText))
            {
                return true;
            }
            bool matched = (Text ?? string.Empty).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
            if(!matched)
            {
                var group = Group;
                if(group != null)
                {
                    // The group text is only consulted when the name did not match and the item
                    // has a group.
                    matched = group.GroupText.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
                }
            }
            return matched;
        }

        private UiRibbonSearchableCombo.ComboItemGroup DefaultGroup
        {
            get { return m_Group; }
        }
    }
    #endregion

    #region PolygonOverlayResultFeatureRibbonControl
    /// <summary>
    /// Ribbon options control for the polygon overlay tool that chooses which surface feature type
    /// the result is stored as.
    /// </summary>
    public class PolygonOverlayResultFeatureRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Set while either the selection handler or UpdateUI is changing the combo or the options,
        /// so that the other returns at once instead of looping.
        /// </summary>
        private bool m_Updating;
        /// <summary>
        /// Rebuilt from scratch on each InitCombo and kept sorted by feature type name. It is the
        /// source of the combo's items.
        /// </summary>
        private List<ClosedPolygonElement> m_ClosedPolygonElements;
        private readonly UiRibbonSearchableCombo m_ResultFeatureComboBox;
        private QuadriModel m_qm = null;

        public PolygonOverlayResultFeatureRibbonControl()
        {

            RibbonChunkItem = new UiRibbonChunk(string.Empty);

            #region Selection Tools
            {
                RibbonChunkItem = new UiStripLayout
                {
                    LayoutDirection = UiLayoutDirection.Horizontal,
                    ItemSpacing = 1,
                    Padding = System.Windows.Forms.Padding.Empty,
                    Margin = System.Windows.Forms.Padding.Empty,
                    ItemJustification = UiItemJustification.Auto
                };

                var selectionTools = new UiStripLayout
                {
                    LayoutDirection = UiLayoutDirection.Horizontal,
                    ItemSpacing = 3,
                    ItemJustification = UiItemJustification.Auto
                };

                var resultFeatureLabel = new UiRibbonLabel(RibbonResources.ResultFeatureLabel)
                {
                    SuperToolTip = new SuperToolTip(RibbonResources.ResultFeatureTooltip, RibbonResources.ResultFeatureDescription)
                };

                // A fresh GUID gives each combo instance a unique id. UseGrouping shows the
                // feature type groups as headings.
                m_ResultFeatureComboBox = new UiRibbonSearchableCombo(Guid.NewGuid().ToString()) { DisplaySize = new Size(250, 20), UseGrouping = true, Padding = System.Windows.Forms.Padding.Empty };
                m_ResultFeatureComboBox.SelectedItemChanged += new EventHandler(m_ResultFeatureComboBox_SelectedItemChanged);

                selectionTools.RibbonChunkItems.Add(resultFeatureLabel);
                selectionTools.RibbonChunkItems.Add(m_ResultFeatureComboBox);

                RibbonChunkItem.RibbonChunkItems.Add(selectionTools);
            }
            #endregion
        }

        /// <summary>
        /// The list is populated before UpdateUI runs so that the stored id has items to match
        /// against.
        /// </summary>
        public override void OnToolActivated()
        {
            PopulateUI();
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
            // Leaves the combo empty while the tool is inactive, and the next activation rebuilds
            // it.
            m_ResultFeatureComboBox.DropDownItems.Clear();
            m_ResultFeatureComboBox.SelectedItem = null;
        }

        void PopulateUI()
        {
            m_qm = Options.CurrentModel;
            InitCombo();
        }

        private void InitCombo()
        {
            // Falls back to the application's active model when the options carry none. That model
            // must be a QuadriModel, or the cast throws.
            QuadriModel model = Options.CurrentModel ?? (QuadriModel)ApplicationBase.DataManager.ActiveModel;
            QuadriFeatureTypeSet featureTypeSet = model.Project.GetCompleteFeatureTypeSet();
            m_ClosedPolygonElements = new List<ClosedPolygonElement>();
            m_ResultFeatureComboBox.DropDownItems.Clear();
            // Shows a prompt text until UpdateUI selects an item.
            m_ResultFeatureComboBox.Text = RibbonResources.SelectResultFeatureType;
            foreach (int id in featureTypeSet.GetAllIDs())
            {
                if (isClosedPolygonElement(featureTypeSet, id))
                {
                    var featureType = featureTypeSet.GetItemFromID(id);
                    var featureTypeName = featureType.Name;
                    var featureTypeGroup = featureType.Groups.FirstOrDefault();
                    // Each element gets its own group object named after the feature type's first
                    // group, with the value 1. Types without a group get null.
                    UiRibbonSearchableCombo.ComboItemGroup group = featureTypeGroup != null ? new UiRibbonSearchableCombo.ComboItemGroup(featureTypeGroup.Name, 1) : null;
                    m_ClosedPolygonElements.Add(new ClosedPolygonElement(id, featureTypeName, group));
                }
            }
            // Sorts case-insensitively in the current culture, so "building" comes before "Road"
            // regardless of case.
            m_ClosedPolygonElements.Sort(delegate(ClosedPolygonElement x, ClosedPolygonElement y) { return String.Compare(x.FeatureTypeName, y.FeatureTypeName, StringComparison.CurrentCultureIgnoreCase); });

            foreach (ClosedPolygonElement element in m_ClosedPolygonElements)
            {
                m_ResultFeatureComboBox.DropDownItems.Add(new ComboItem(element, element.Group));
            }
        }

        /// <summary>
        /// Returns true only when the type has at least one spatial attribute type, the surface
        /// type set built from those attributes is non-empty, and the type is not abstract.
        /// </summary>
        private bool isClosedPolygonElement(QuadriFeatureTypeSet allFeatureTypes, int quadriFeatureTypeItem)
        {
            QuadriFeatureTypeItem type = allFeatureTypes.GetItemFromID(quadriFeatureTypeItem);

            QuadriSpatialAttributeTypeSet attributeTypes = type.SpatialAttributeTypes;
            if (attributeTypes != null && attributeTypes.Count > 0)
            {
                QuadriSurfaceTypeSet surfaceTypes = attributeTypes.getSurfaceTypeSet();
                if (surfaceTypes != null && surfaceTypes.Count > 0)
                {
                    if (!type.IsAbstract)  return true;
                    else return false;
                }
                else return false;
            }
            else return false;
        }

        #region Combo Events

        /// <summary>
        /// Copies the picked feature type id into the options. Null selections, such as those
        /// caused by clearing, leave the options unchanged.
        /// </summary>
        void m_ResultFeatureComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            m_Updating = true;
            try
            {
                ComboItem selectedPolygonItem = (ComboItem)m_ResultFeatureComboBox.SelectedItem;
                if (selectedPolygonItem != null)
                {
                    // If this assignment raises Options_Changed, UpdateUI returns early because
                    // m_Updating is still set.
                    Options.StoredOnFeatureId = (int)selectedPolygonItem.Tag;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }
        #endregion Events

        public override Type ToolOptionsType
        {
            get
            {
                return typeof(PolygonOverlayToolOptions);
            }
        }

        /// <summary>
        /// Hides the base property with a typed view. It throws InvalidCastException if the base
        /// options are of another type.
        /// </summary>
        public new PolygonOverlayToolOptions Options
        {
            get { return (PolygonOverlayToolOptions)base.Options; }
            set { base.Options = value; }
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
        }

        /// <summary>
        /// Resynchronises the combo with any options change made outside this control.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI();
        }

        /// <summary>
        /// Selects the first item whose Tag equals the stored id, or clears the selection when none
        /// does. For example, a stored id of 42 with items tagged 7 and 42 selects the second item;
        /// a stored id of 5 leaves nothing selected.
        /// </summary>
        private void UpdateUI()
        {
            // The options are read before the re-entry guard, so a null Options throws here,
            // outside the try block.
            int storedOnFeatureId = Options.StoredOnFeatureId;
            if (m_Updating) return;
            m_Updating = true;
            try
            {
                if (m_ResultFeatureComboBox.DropDownItems != null)
                {
                    bool found = false;
                    int index = 0;
                    foreach (UiRibbonSearchableCombo.IComboItem item in m_ResultFeatureComboBox.DropDownItems)
                    {
                        // Unboxing assumes every item carries an int Tag, which holds for the
                        // ComboItems that InitCombo adds.
                        if ((int)item.Tag == storedOnFeatureId)
                        {
                            found = true;
                            m_ResultFeatureComboBox.SelectedItem = item;
                            break;
                        }
                        ++index;
                    }

                    if (!found)
                    {
                        m_ResultFeatureComboBox.SelectedItem = null;
                    }
                }
            }
            catch(Exception e)
            {
               log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("ComboBox not updated - " + e.Message, m_Updating);
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Turns the result feature combo on or off as a single switch for this panel's input.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            m_ResultFeatureComboBox.Enabled = enableControls;
        }

        #region Log
        /// <summary>
        /// Logger fields of the same form as ClosedPolygonElement's, kept separately for this
        /// class.
        /// </summary>
        private static log4net.ILog m_Log = null;
        private static log4net.ILog Log
        {
            get
            {
                return m_Log ?? (m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        private static IUserLog m_UserLog;
        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion
    }
    #endregion
}
