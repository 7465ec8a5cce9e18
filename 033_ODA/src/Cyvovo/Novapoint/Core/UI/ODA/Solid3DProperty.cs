/*
 * Adds two history flags of a 3D solid to the entity properties, shown read-only under Solid
 * History with orders 40 and 41.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// 3D solid特性类.
    /// </summary>
    public class Solid3DProperty : EntityProperty
    {
        /// <summary>
        /// False until set. It is stored apart from bShowHistory, and nothing keeps the two flags
        /// consistent.
        /// </summary>
        bool bHistory;
        /// <summary>
        /// 历史记录的标志指示是否激活.
        /// </summary>
        [Display(Name = "History", Order = 40), ReadOnly(true), Category("Solid History")]
        public bool History { get => bHistory; set => bHistory = value; }
        bool bShowHistory;
        /// <summary>
        /// 设置或获取Solid3d的历史记录.是否可见的值.
        /// </summary>
        [Display(Name = "Show History", Order = 41), ReadOnly(true), Category("Solid History")]
        public bool ShowHistory { get => bShowHistory; set => bShowHistory = value; }

    }
}
