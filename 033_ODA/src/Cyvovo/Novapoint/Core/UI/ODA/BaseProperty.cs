/*
 * Read-only property bag for a drawing's general and 3D visualization attributes, shown in a
 * property grid. ODAProperties binds an instance to the grid and uses its hidden Type string as
 * the grid caption. Subclasses add entity rows whose Order values fill the gaps left here.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Drawing;
    using System.Windows.Forms;

    public class BaseProperty
    {
        private Color m_color;
        private string m_layer;
        private string m_linetype;

        /// <summary>
        /// The defaults describe the by-layer state: Layer "0", linetype, transparency and material
        /// "ByLayer", scale 1.0 and lineweight kLnWtByLayer. Color keeps its default value and Type
        /// stays empty, so the caption is blank until a caller sets Type.
        /// </summary>
        public BaseProperty()
        {
            Type = "";
            Layer = "0";
            LineWeight = LineWeightType.kLnWtByLayer;
            LineTypeScale = 1.0;
            LineType = "ByLayer";
            Transparency = "ByLayer";
            Material = "ByLayer";
        }

        [Category("General"), ReadOnly(true), Display(Name = "Color", Order = 1)]
        public virtual Color Color { get; set; }

        [Category("General"), ReadOnly(true), Display(Name = "Layer", Order = 2)]
        public virtual string Layer { get; set; }

        [Category("General"), ReadOnly(true), Display(Name = "Linetype", Order = 3)]
        public virtual string LineType { get; set; }

        [Category("General"), Display(Name = "Linetype scale", Order = 4), ReadOnly(true)]
        public virtual double LineTypeScale { get; set; }

        /// <summary>
        /// Order goes from 4 to 6 because EntityProperty puts Plot style at 5; Hyperlink fills 8
        /// the same way.
        /// </summary>
        [Category("General"), ReadOnly(true), Display(Name = "Lineweight", Order = 6)]
        public virtual LineWeightType LineWeight { get; set; }

        [Category("General"), ReadOnly(true), Display(Name = "Transparency", Order = 7)]
        public virtual string Transparency { get; set; }

        [Category("3D Visualization"), ReadOnly(true), Display(Name = "Material", Order = 10)]
        public virtual string Material { get; set; }

        /// <summary>
        /// Browsable(false) keeps this out of the grid rows; ODAProperties.Update shows it as the
        /// grid caption instead.
        /// </summary>
        [Browsable(false)]
        public string Type { get; set;
        }
    }
}
