/*
 * Makes the Tab key move a property grid's selection to the next listed property. SetParent must
 * be called first. It turns on the host form's KeyPreview so the form sees keys before its
 * controls, and it hooks the form's key events. A Tab pressed while the mouse is over the grid is
 * swallowed. The handler then collects the properties from the root in display order and selects
 * the one after the current item, wrapping to the first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriveLia
{
    public class TabbedPropertyGrid : PropertyGrid
    {

        private bool keyIsDown;
        public TabbedPropertyGrid()
        {
        }

        public void SetParent(Form form)
        {
            // The form is required because the grid's Tab handling lives entirely in the form's
            // key events.
            if (form == null) { throw new ArgumentNullException("form"); }

            form.KeyPreview = true;
            form.KeyDown += new KeyEventHandler(Form_KeyDown);
            form.KeyUp += new KeyEventHandler(this.form_KeyUp);
        }

        private void form_KeyUp(object sender, KeyEventArgs e)
        {
            this.keyIsDown = false;
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // This checks the mouse pointer, not keyboard focus, so Tab passes through unchanged
            // when the pointer is outside the grid.
            if (!this.RectangleToScreen(base.ClientRectangle).Contains(Cursor.Position))
            {
                return;
            }
            if (e.KeyCode != Keys.Tab)
            {
                return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
            this.keyIsDown = true;
            GridItem selectedGridItem = base.SelectedGridItem;
            if (selectedGridItem == null)
            {
                return;
            }
            GridItem rootGridItem = selectedGridItem;
            // The loop climbs parents until it reaches the Root item, so the walk spans every
            // category, not just the current one.
            for (; rootGridItem.GridItemType != GridItemType.Root; rootGridItem = rootGridItem.Parent)
            {
            }
            List<GridItem> gridItems = new List<GridItem>();
            this.FindItems(rootGridItem, gridItems);
            // If the selected item is not in the list, IndexOf gives -1 and the first item is
            // chosen; with 5 items and index 4 selected, 4 + 1 equals the count, so the selection
            // wraps to item 0.
            int num1 = gridItems.IndexOf(selectedGridItem);
            if (num1 + 1 >= gridItems.Count)
            {
                base.SelectedGridItem = gridItems[0];
            }
            else
            {
                base.SelectedGridItem = gridItems[++num1];
            }
        }

        /// <summary>
        /// Adds items depth-first in display order. A property is added itself, and its children
        /// only when it is expanded; category and root items are not added, but their children are.
        /// </summary>
        private void FindItems(GridItem item, List<GridItem> gridItems)
        {
            switch (item.GridItemType)
            {
                case GridItemType.Property:
                    {
                        gridItems.Add(item);
                        if (!item.Expanded)
                        {
                            break;
                        }
                        foreach (GridItem item2 in item.GridItems)
                        {
                            this.FindItems(item2, gridItems);
                        }
                        break;
                    }
                case GridItemType.Category:
                case GridItemType.Root:
                    {
                        foreach (GridItem item2 in item.GridItems)
                        {
                            this.FindItems(item2, gridItems);
                        }
                        break;
                    }
            }
        }
    }


}
