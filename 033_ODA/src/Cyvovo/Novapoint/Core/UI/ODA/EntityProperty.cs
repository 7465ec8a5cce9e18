/*
 * Adds the plot style and hyperlink rows shared by drawing entities, at Orders 5 and 8 between
 * BaseProperty's General rows.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Forms;

    public class EntityProperty : BaseProperty
    {
        [Category("General"), Display(Name = "Plot style", Order = 5), ReadOnly(true)]
        public string PlotStyle { get; set;
        }

        [Category("General"), ReadOnly(true), Display(Name = "Hyperlink", Order = 8)]
        public string Hyperlink { get; set; }
    }
}
