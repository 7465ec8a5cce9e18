/*
 * Supplies a read-only grid cell for an association attribute that shows how many elements it
 * holds rather than the elements themselves.
 */
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class AssociationFeatureAttributeController : FeatureAttributeCellController
    {
        public AssociationFeatureAttributeController(QuadriFeatureItem feature, QuadriBaseAttribute attr) : base(feature, attr)
        {

        }

        /// <summary>
        /// Always false, so the count text that InitCell writes cannot be edited.
        /// </summary>
        public override bool CanEdit
        {
            get { return false; }
        }

        public override void InitCell(System.Windows.Forms.DataGridViewCell cell)
        {
            base.InitCell(cell);

            if (Attribute != null)
            {
                QuadriAttributeType type = GetAttrType(cell);
                // A list attribute shows its element count, so three entries give "3 " followed by
                // the localized Elements text; any other attribute counts as one element.
                if (type.ValueType == QuadriAttributeValueType.Type_List)
                {
                    cell.Value = ((QuadriListAttribute)Attribute).List.Count.ToString() + " " + Resources.Elements;
                }
                else
                {
                    cell.Value = 1.ToString() + " " + Resources.Elements;
                }
            }
            else
                cell.Value = null;
        }
    }
}
