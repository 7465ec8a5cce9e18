/*
 * A ribbon split button that mirrors the status bar's snap state. Its checked state writes
 * SnapActive, and its drop-down menu lists two snap types, each of which adds or removes itself
 * from ActiveSnapTypes. Choosing a type also switches the button on or off. UpdateSnapTypes
 * rebuilds the menu so its check marks match the status bar again.
 */
using Divelements.SandRibbon;
using Divelements.SandRibbon.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// DivElements driver for snap button.
    /// </summary>
    public class DivElementsSnapButtonDriver : Button
    {
        #region Build

        public DivElementsSnapButtonDriver(UiStatusbar statusbar)
        {
            m_statusbar = statusbar;

            this.Image = statusbar.SnapImage;
            this.AutoToggle = AutoToggleType.OnClick;
            this.DropDownStyle = DropDownStyle.SplitButtonPopup;

            m_DivElementsSnapTypesPopup = new Popup();

            m_DivElementsSnapTypesMenu = new Menu();
            BuildSnapTypesMenu(m_DivElementsSnapTypesMenu);

            m_DivElementsSnapTypesPopup.Items.Add(m_DivElementsSnapTypesMenu);
            this.PopupWidget = m_DivElementsSnapTypesPopup;

            // Checked is set before CheckedChanged is hooked, so loading the initial state does
            // not write SnapActive back to the status bar.
            this.Checked = statusbar.SnapActive;
            this.CheckedChanged += SnapActivateButtonPressed;
        }

        public void UpdateSnapTypes()
        {
            // Clearing first keeps the menu at the two items BuildSnapTypesMenu adds; without it
            // each call would append duplicates.
            m_DivElementsSnapTypesMenu.Items.Clear();
            BuildSnapTypesMenu(m_DivElementsSnapTypesMenu);
        }

        #endregion

        #region Event handling

        private void DivElementsSnapButtonDriver_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void SnapActivateButtonPressed(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                m_statusbar.SnapActive = button.Checked;
            }
        }

        private void SnapTypesMenuItemActivate(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null && m_statusbar != null)
            {
                List<SnapType> snapTypes = m_statusbar.ActiveSnapTypes;

                // Tag holds the SnapType set in BuildSnapTypesMenu, and the item toggles that type
                // in the list.
                SnapType snapType = (SnapType)menuItem.Tag;
                if (snapTypes.Contains(snapType))
                {
                    snapTypes.Remove(snapType);
                    if (snapTypes.Count == 0)
                    {
                        // Removing the last type unchecks the button, and adding any type checks
                        // it.
                        this.Checked = false;
                    }
                }
                else
                {
                    snapTypes.Add(snapType);
                    this.Checked = true;
                }

                // The changed list is written back through the ActiveSnapTypes setter.
                m_statusbar.ActiveSnapTypes = snapTypes;
            }
        }

        #endregion

        #region Private Methods

        private void BuildSnapTypesMenu(Menu menu)
        {
            SnapType snapType = SnapType.SnapToPoint;

            MenuItem menuItem = new MenuItem(snapType.ToString());
            menuItem.Tag = snapType;
            // Each check mark is read from ActiveSnapTypes only when the menu is built;
            // UpdateSnapTypes refreshes it.
            menuItem.Checked = m_statusbar.ActiveSnapTypes.Contains(snapType);
            menuItem.Activate += SnapTypesMenuItemActivate;
            menu.Items.Add(menuItem);

            snapType = SnapType.SnapToGrid;

            menuItem = new MenuItem(snapType.ToString());
            menuItem.Tag = snapType;
            menuItem.Checked = m_statusbar.ActiveSnapTypes.Contains(snapType);
            menuItem.Activate += SnapTypesMenuItemActivate;
            menu.Items.Add(menuItem);
        }

        #endregion

        private Popup m_DivElementsSnapTypesPopup;
        private Menu m_DivElementsSnapTypesMenu;

        private UiStatusbar m_statusbar;
    }
}
