/*
 * Abstract base for context-menu driven editing machines: it holds the model being edited, an
 * operate date, and the state that the states share, such as the active view args, the chosen
 * action or sub tool, picked coordinates, intersected items and editable objects. Tooltip calls go
 * through OsgEditionHelper, and ShowRoadRefInfo builds a road-reference and station tooltip from
 * the mouse position, using IsBusy to block re-entry. Menu items built by CreateEditObjectMenuItem
 * carry an EditObjectAction in their Tag, which the shared click handler reads to select the
 * object and activate the tool. ReorderSelectionSet turns raw intersection hits into an ordered
 * list of selection and node-id pairs with duplicates removed.
 */
using log4net;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Network.ContextMenuBaseFSM
{
    /// <summary>
    /// Payload stored in a menu item's Tag: the object to select and the tool to activate when that
    /// item is clicked.
    /// </summary>
    class EditObjectAction
    {
        public ToolBase ToolToActivate { get; set; }
        public SelectedItemBase SelectedObject { get; set; }
    }

    //! <summary>
    //! class FSM
    //! </summary>
    public abstract class FSM : FiniteStateMachine
    {
        #region Protected Properties

        // hover timer
        protected System.Windows.Forms.Timer m_HoverTimer;
        protected ContextMenuStrip m_contextMenu;
        protected bool m_EnableEditNetwork;
        protected bool m_EnableEditObject;
        protected QuadriModel m_EditModel;
        protected List<KeyValuePair<SelectedItemBase, int>> m_EditableObjects = null;
        #endregion

        #region protected Fields
        /// <summary>
        /// Loaded lazily by GetHistoricalImage and then reused; it stays null until the icon file
        /// has been found and read.
        /// </summary>
        protected System.Drawing.Image m_histoicalImage;
        #endregion

        /// <summary>
        /// A model that is not a QuadriModel leaves m_EditModel null because the cast uses as.
        /// IsBusy starts false so that the first ShowRoadRefInfo call can run.
        /// </summary>
        protected FSM(IModel model, ValueType operateDate)
		{
            m_EditModel = model as QuadriModel;
            OperateDate = operateDate;
            m_histoicalImage = null;
            IsBusy = false;
        }

        #region Public Methods (ControlFSM.methods)

        #region EnableToolTip
        /// <summary>
        /// Enable tooltip
        /// </summary>
        public void EnableToolTip(bool enable)
        {
            OsgEditionHelper.EnableTooltip(enable);

            // if disable then need clear
            if(!enable)
                OsgEditionHelper.HideTooltip();
        }

        #endregion

        #region ShowToolTip
        /// <summary>
        /// Showing tooltip
        /// </summary>
        public void ShowToolTip(string msg)
        {
            OsgEditionHelper.HandleTooltip(msg);
        }

        /// <summary>
        /// Does nothing for null args or while another call is running. IsBusy is set for the
        /// duration and reset in finally, so an exception still releases it. No tooltip is built
        /// unless tooltips are enabled.
        /// </summary>
        public void ShowRoadRefInfo(OSGParamArgs pargs)
        {
            if (null != pargs && IsBusy != true)
            {
                try
                {
                    IsBusy = true;

                    if (OsgEditionHelper.TooltipEnabled)
                    {
                        string strTip = "";
                        string strStation = "";

                        strTip = OsgEditionHelper.GetRoadRefInfo(
                            pargs.IntersectionInfo.IntersectedFeatures, 
                            pargs.MouseWorldCoords.X, 
                            pargs.MouseWorldCoords.Y);

                        // The last argument is true when no road-reference text was found, so the
                        // station lookup knows it will be the only line.
                        strStation = OsgEditionHelper.GetStationNumberAsString(
                            pargs.IntersectionInfo.IntersectedFeatures, 
                            pargs.ScaleFactor,
                            pargs.MouseWorldCoords.X, 
                            pargs.MouseWorldCoords.Y,
                            Resources.StationNumber,
                            string.IsNullOrEmpty(strTip));
                        
                        // With reference text the tooltip has two lines, the reference text, then
                        // CRLF, then the station text. Otherwise only the station string is shown,
                        // even when it is empty.
                        if (!string.IsNullOrEmpty(strTip))
                        {
                            strTip += "\r\n";
                            strTip += strStation;

                            // showing tool tip
                            ShowToolTip(strTip);
                        }
                        else
                        {
                            ShowToolTip(strStation);
                        }
                    }
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        #endregion

        #region HideToolTip
        /// <summary>
        /// Hideing tooltip
        /// </summary>
        public void HideToolTip()
        {
            OsgEditionHelper.HideTooltip();
        }

        #endregion

        #region Clear
        /// <summary>
        /// Clear the data
        /// </summary>
        public void Clear()
        {
            // clear all depenquice data
            ActionToInvoke = null;
            SubToolToActivate = null;
            ActiveArgs = null;

            // The menu is hidden and its items removed, so the next menu is filled from empty. A
            // null menu is skipped.
            if (ContextMenu != null)
            {
                ContextMenu.Hide();
                ContextMenu.Items.Clear();
            }
        }

        #endregion

        #region Invoke/Activate Action/Tool

        // FSMEvent methods for dynamic mouse commands
        public void ActionContextMenu_Click(object sender, EventArgs e)
		{
			// The sender must be a ToolStripMenuItem whose Tag is an EditObjectAction. Any other
			// sender or Tag type makes a cast throw, and a null Tag throws
			// InvalidOperationException naming the item's text.
			if (null == sender)
				throw new ArgumentNullException("sender");
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
            EditObjectAction action = (EditObjectAction)item.Tag;
			if (null == action)
				throw new InvalidOperationException("No action specified in tag of menu item " + item.Text);
			// The object becomes the only selection, replacing any earlier one, before the tool is
			// activated.
			SelectManager.Instance.ItemChosen(action.SelectedObject, ItemCombinationMethod.Exclusive);
			Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager.Activate(action.ToolToActivate);
		}

        #endregion

        #region EditObjectMenuItem: Create menu item for specific object with specific tool

        /// <summary>
        /// return the specific ToolStripMenuItem for a SelectedItemBase
        /// </summary>
        /// <param name="object">object which could be the target of the editing of the tool</param>
        /// <param name="toolToActivate">the tool will be active after the object is chosen</param>
        /// <param name="text">menu item display text</param>
        public ToolStripMenuItem CreateEditObjectMenuItem(SelectedItemBase @object, ToolBase toolToActivate, String text, object sender)
        {
            // Only a null tool is rejected; a null object is stored as it is. The item's tooltip
            // shows the tool's ModusText, and clicks go to ActionContextMenu_Click.
            if (null == toolToActivate)
                throw new ArgumentNullException("toolToActivate");

            ToolStripMenuItem item = null;
            EditObjectAction menuItemAction = new EditObjectAction();
            menuItemAction.ToolToActivate = toolToActivate;
            menuItemAction.SelectedObject = @object;
            item = new ToolStripMenuItem(text);
            item.Tag = menuItemAction;
            item.ToolTipText = toolToActivate.ModusText;
            item.Click += new System.EventHandler(ActionContextMenu_Click);

            return item;
        }

        #endregion

        /// <summary>
        /// Groups the hits in source by a SelectionObjectItem made from each hit's ObjectItem,
        /// keeping one hit per node id in each group. It visits the groups in comparer order and
        /// emits a (selection, node id) pair for each hit whose object RuntimeId has not been
        /// emitted yet. Example: hits A@5, A@7 and B@3, with B ordered before A, give [(B,3),(A,5)]
        /// when node 5 is enumerated before node 7. A selection that the comparer ranks equal to an
        /// existing key is not added to mapKeys, so its hits are never emitted.
        /// </summary>
        public void ReorderSelectionSet(
            List<IntersectionData> source,
            Comparer<SelectedItemBase> comparer,
            List<KeyValuePair<SelectedItemBase, int>> sortedIntersectionData) // using KeyValuePair instead of Tuple because need for insertion orderdata // final output
        {
            SortedSet<SelectedItemBase> mapKeys = new SortedSet<SelectedItemBase>(comparer);
            // map (network, object-item) where key for the insertion order of the node id
            Dictionary<SelectedItemBase, Dictionary<ulong, IntersectionData>> dictIntersectionData = new Dictionary<SelectedItemBase, Dictionary<ulong, IntersectionData>>();

            if (mapKeys != null)
            {
                //populate
                foreach (var item in source)
                {
                    SelectedItemBase selection;
                    selection = new SelectionObjectItem(item.ObjectItem);
                    // Grouping depends on SelectionObjectItem equality and hashing, because a new
                    // wrapper is created for every hit.
                    if (!dictIntersectionData.ContainsKey(selection))
                    {
                        mapKeys.Add(selection);
                        dictIntersectionData[selection] = new Dictionary<ulong, IntersectionData>();
                    }
                    ulong nodeId = item.NodeID;
                    // A later hit with the same node id in the same group overwrites the earlier
                    // one.
                    dictIntersectionData[selection][nodeId] = item;
                }

                //sort
                SortedSet<ulong> itemIds = new SortedSet<ulong>(); // filter duplicate objet Ids caused by GetPickTarget that return the same items several times
                // The caller's list is emptied first, so afterwards it holds only this call's
                // result.
                sortedIntersectionData.Clear();
                foreach (var key in mapKeys)
                {
                    if (dictIntersectionData.ContainsKey(key))
                    {
                        Dictionary<ulong, IntersectionData> dictNodeIdIntersectionData = dictIntersectionData[key];

                        if (dictNodeIdIntersectionData != null)
                        {
                            foreach (var item in dictNodeIdIntersectionData)
                            {
                                // Deduplication by RuntimeId spans all groups, so each object item
                                // contributes at most one pair: the first node id enumerated for
                                // it.
                                ulong itemId = item.Value.ObjectItem.RuntimeId;
                                if (!itemIds.Contains(itemId))
                                {

                                    itemIds.Add(itemId);
                                    ulong nodeId = item.Key;
                                    // The ulong node id is narrowed to int. In the default
                                    // unchecked context, ids above int.MaxValue wrap, so for
                                    // example 2^32+5 becomes 5.
                                    var intersectionData = new KeyValuePair<SelectedItemBase, int>(key, (int)(nodeId));
                                    sortedIntersectionData.Add(intersectionData);
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns null while the icon file is missing and checks for the file again on the next
        /// call. Once the file is loaded, the same Image instance is returned on every call.
        /// </summary>
        public Image GetHistoricalImage()
        {
            string path = EnvironmentBase.AppPath + @"\Configuration\Icons\historical_icon.png";

            if (null == m_histoicalImage && File.Exists(path))
            {
                m_histoicalImage = Image.FromFile(path);
            }
            return m_histoicalImage;
        }
        #endregion

        #region Public Properties (ControlFSM.properties)
        /// <summary>
        /// Conext Menu tobe show
        /// </summary>
        public ContextMenuStrip ContextMenu
        {
            get
            {
                return m_contextMenu;
            }
        }

        /// <summary>
        /// Params for Active View
        /// </summary>
        public OSGParamArgs ActiveArgs { get; set; }

        /// <summary>
        /// Pre selectsed item , int : index if any
        /// </summary>
        public KeyValuePair<SelectedItemBase, int> CurrentSelectedItem { get; set; }

        /// <summary>
        /// Action Wanted to be invoke
        /// </summary>
        public ActionBase ActionToInvoke { get; set; }

        /// <summary>
        /// Sub tool wanted to be activated
        /// </summary>
        public ToolBase SubToolToActivate { get; set; }

        public bool IsBusy { get; set; }

        public IModel EditModel
        {
            get
            {
                return m_EditModel;
            }
            set
            {
                // Assigning a model that is not a QuadriModel stores null, so the getter then
                // returns null.
                m_EditModel = value as QuadriModel;
            }
        }

        public ValueType OperateDate { get; set; }
        public ValueType ActiveCoord { get; set; }
        public Queue<Point3D> LastPickedCoords { get; set; }
        public List<IntersectionData> LastIntersectedItems { get; set; }
        public List<KeyValuePair<SelectedItemBase, int>> EditableObjects { get; set;}
        public QuadriRefLink ActiveRefLink { get; set; }
        #endregion
    }
}
