/*
 * Reports a surface's wireframe display setting and its U and V isoline counts for read-only
 * display under Geometry, storing each value exactly as set.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// 面属性类.
    /// </summary>
    public class SurfaceProperty : EntityProperty
    {
        /// <summary>
        /// Kept as free text rather than an enum, so any string, or null when unset, is shown as
        /// is.
        /// </summary>
        string strWireframeDisplay;
        /// <summary>
        /// 面线框的显示属性.
        /// </summary>
        [Display(Name = "Wireframe display", Order = 30), Category("Geometry"), ReadOnly(true)]
        public string WireframeDisplay { get => strWireframeDisplay; set => strWireframeDisplay = value; }

        /// <summary>
        /// No lower bound is checked on either isoline count; 0 is the default until set.
        /// </summary>
        int nUIsoline;
        /// <summary>
        /// U方向等位线的个数.
        /// </summary>
        [Display(Name = "U isolines", Order = 31), Category("Geometry"), ReadOnly(true)]
        public int UIsoline { get => nUIsoline; set => nUIsoline = value; }

        int nVIsoline;
        /// <summary>
        /// V方向等位线的个数.
        /// </summary>
        [Display(Name = "V isolines", Order = 32), Category("Geometry"), ReadOnly(true)]
        public int VIsoline { get => nVIsoline; set => nVIsoline = value; }
    }
}
