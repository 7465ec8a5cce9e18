/*
 * Shows one search result as a grid row. The owner's text, group and affiliation columns map to
 * the result's title, category and affiliation, the text column carries the result's icon, and the
 * description becomes the tooltip. When the text cell is drawn, the row also right-aligns the
 * affiliation in gray inside that same cell, but only if it fits beside the title. When the left
 * button is released over a selected row, it notifies the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using Cyvovo.Core.Search;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    internal class SearchResultGridRow : GridRowBase
    {
        /// <summary>
        /// All three arguments are required, but SearchProvider stays publicly settable after
        /// construction, unlike the item and the owner.
        /// </summary>
        public SearchResultGridRow(ISearchResultItem searchResultItem, ISearchProvider searchProvider, SearchResultGrid owner)
        {
            if (searchResultItem == null)
                throw new ArgumentNullException("searchResultItem");
            if (searchProvider == null)
                throw new ArgumentNullException("searchProvider");
            if (owner == null)
                throw new ArgumentNullException("owner");

            SearchResultItem = searchResultItem;
            SearchProvider = searchProvider;
            Owner = owner;
        }

        public ISearchResultItem SearchResultItem { get; private set; }
        public ISearchProvider SearchProvider { get; set; }
        public SearchResultGrid Owner { get; private set; }

        public override object GetCellValue(GridColumn column)
        {
            if (ReferenceEquals(column, Owner.TextColumn))
                return SearchResultItem.Title;
            if (ReferenceEquals(column, Owner.GroupTextColumn))
                return SearchResultItem.Category;
            if (ReferenceEquals(column, Owner.AffiliationColum))
                return SearchResultItem.Affiliation;

            return base.GetCellValue(column);
        }

        protected override string GetTooltipText(Point position)
        {
            return SearchResultItem.Description;
        }

        protected override Image GetCellImage(GridColumn column)
        {
            if (ReferenceEquals(column, Owner.TextColumn))
                return SearchResultItem.Icon;

            return base.GetCellImage(column);
        }

        protected override void DrawVirtualCell(RenderingContext context, GridColumn column, object value, Font font, Image image, Rectangle bounds, bool selected, TextFormattingInformation textFormat, Color foreColor)
        {
            // A null affiliation value skips the base drawing entirely, so that cell is left
            // empty.
            if (ReferenceEquals(column, Owner.AffiliationColum) && value == null)
                return;
            
            base.DrawVirtualCell(context, column, value, font, image, bounds, selected, textFormat, foreColor);

            if (ReferenceEquals(column, Owner.TextColumn))
            {
                // Measure the size of the cell text
                var valText = value + "   ";
                var valTextSize = IndependentText.MeasureText(context.Graphics, valText, font, textFormat);
                if (image != null)
                    valTextSize.Width += image.Width + 2;
                
                // A null, empty or whitespace-only affiliation adds nothing beside the title.
                if (string.IsNullOrWhiteSpace(SearchResultItem.Affiliation))
                    return;
                var classText = SearchResultItem.Affiliation;
                var classTextFormat =
                    TextFormattingInformation.CreateFormattingInformation(false, false, StringAlignment.Far,
                        StringAlignment.Center, false);
                // The affiliation box spans the whole cell less 4 pixels on the right, and Far
                // alignment pushes the text against that edge.
                var classRect = new Rectangle(bounds.Location, new Size(bounds.Width - 4, bounds.Height));
                // The affiliation is measured with the context font rather than the cell font. For
                // example, a title plus padding of 120 and an icon of 16 give 138. In a 200-wide
                // cell the box is 196, so an affiliation 50 wide (total 188) is drawn, but one 60
                // wide (total 198) is not.
                var classTextSize = IndependentText.MeasureText(context.Graphics, classText, context.Font, classTextFormat);

                // Render the affiliation only if it fits within the cell next to the cell text
                if (!classTextSize.IsEmpty && valTextSize.Width + classTextSize.Width < classRect.Width)
                {
                    IndependentText.DrawText(context.Graphics, classText, context.Font, classRect, classTextFormat, SystemColors.GrayText);
                }
            }
        }

        protected override bool SelectionGrayWhenUnfocused
        {
            get
            {
                return false;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // After the base handling, a left-button release on a selected row calls the owner's
            // OnConfirmed. A right click or a release on an unselected row does nothing more.
            if (e.Button == MouseButtons.Left && Selected)
                Owner.OnConfirmed();
        }
    }
}
