/*
 * Describes a point entity: the entity rows plus read-only X, Y and Z positions under Geometry at
 * Orders 30, 31 (0x1f) and 32 (0x20).
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Forms;

    public class PointProperty : EntityProperty
    {
        [Display(Name = "Position X", Order = 30), Category("Geometry"), ReadOnly(true)]
        public double PositionX { get; set; }

        [Category("Geometry"), Display(Name = "Position Y", Order = 0x1f), ReadOnly(true)]
        public double PositionY { get; set; }

        [Category("Geometry"), ReadOnly(true), Display(Name = "Position Z", Order = 0x20)]
        public double PositionZ { get; set; }
    }
}
