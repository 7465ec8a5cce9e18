/*
 * Describes a text entity for the property grid. Content, style and formatting go under Text, the
 * insertion position under Geometry and the mirroring flags under Misc, all read-only. The class
 * derives from EntityProperty rather than PointProperty, so it declares its own position rows.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Forms;

    public class TextProperty : EntityProperty
    {
        [Category("Text"), ReadOnly(true), Display(Name = "Contents", Order = 30)]
        public string Contents { get; set; }

        [Category("Text"), Display(Name = "Style", Order = 31), ReadOnly(true)]
        public string Style { get; set; }

        [Category("Text"), Display(Name = "Annotative", Order = 0x20), ReadOnly(true)]
        public bool Annotative { get; set; }

        /// <summary>
        /// PropertyHelper.GetTextAlignType produces values of this type from a horizontal and a
        /// vertical text mode.
        /// </summary>
        [Category("Text"), Display(Name = "Jusify", Order = 0x21), ReadOnly(true)]
        public TextAlignedType TextAligned { get; set; }

        [Category("Text"), Display(Name = "Height", Order = 0x22), ReadOnly(true)]
        public double Height { get; set; }

        [Category("Text"), Display(Name = "Rotation", Order = 0x23), ReadOnly(true)]
        public double Rotation { get; set; }

        [Category("Text"), Display(Name = "Width factor", Order = 0x24), ReadOnly(true)]
        public double WidthFactor { get; set; }

        [Category("Text"), ReadOnly(true), Display(Name = "Obliquing", Order = 0x25)]
        public double Obliquing { get; set; }

        /// <summary>
        /// Text rows take Orders 30 to 40 (0x26 is 38, 0x27 is 39), which is why the position rows
        /// here start at 50 rather than 30 as in PointProperty.
        /// </summary>
        [Category("Text"), ReadOnly(true), Display(Name = "Text alignment X", Order = 0x26)]
        public double TextAlignmentX { get; set; }

        [ReadOnly(true), Category("Text"), Display(Name = "Text alignment Y", Order = 0x27)]
        public double TextAlignmentY { get; set; }

        [ReadOnly(true), Display(Name = "Text alignment Z", Order = 40), Category("Text")]
        public double TextAlignmentZ { get; set; }

        /// <summary>
        /// The Geometry rows take 50, 51 (0x33) and 52 (0x34).
        /// </summary>
        [Display(Name = "Position X", Order = 50), ReadOnly(true), Category("Geometry")]
        public double PositionX { get; set; }

        [Category("Geometry"), Display(Name = "Position Y", Order = 0x33), ReadOnly(true)]
        public double PositionY { get; set; }

        [Category("Geometry"), Display(Name = "Position Z", Order = 0x34), ReadOnly(true)]
        public double PositionZ { get; set; }

        /// <summary>
        /// The Misc rows take 60 and 61 (0x3d), after the Geometry rows.
        /// </summary>
        [Category("Misc"), ReadOnly(true), Display(Name = "Upside down", Order = 60)]
        public bool UpsideDown { get; set; }

        [ReadOnly(true), Category("Misc"), Display(Name = "Backward", Order = 0x3d)]
        public bool Backward { get; set; }
    }
}
