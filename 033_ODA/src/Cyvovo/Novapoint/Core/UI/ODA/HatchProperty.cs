/*
 * Holds a hatch entity's settings as plain values that a property editor shows as read-only. Each
 * public property wraps one private field with no logic. Its attributes give a display name, an
 * order and a category, so the pattern entries group under Pattern (orders 30 to 41) and elevation
 * under Geometry (order 50). Two nested enums give the pattern type and the island style fixed
 * integer codes, each with an English label in a Description attribute. Nothing here is computed
 * or checked: callers fill every property through its public setter, which ReadOnly(true) does not
 * block, and the object reports only what it was given.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// 填充特性类.
    /// </summary>
    public class HatchProperty : EntityProperty
    {
        /// <summary>
        /// 填充类型, 预定义, 自定义, 用户定义.
        /// </summary>
        public enum HatchPatternType
        {
            /// <summary>
            /// 用户定义.
            /// </summary>
            [Description("User-defined")]
            kUserDefined = 0,
            /// <summary>
            /// 预定义.
            /// </summary>
            [Description("Predefined")]
            kPreDefined = 1,
            /// <summary>
            /// 自定义.
            /// </summary>
            [Description("Custom")]
            kCustomDefined = 2
        }

        /// <summary>
        /// Not initialized, so it starts as 0, which is kUserDefined, until a caller sets it. The
        /// enum's explicit values let an integer code 0, 1 or 2 be cast straight to a member, while
        /// any other integer casts to an unnamed value.
        /// </summary>
        HatchPatternType _PatternType;
        /// <summary>
        /// 当前填充类型.
        /// </summary>
        [Display(Name = "Type", Order = 30), Category("Pattern"), ReadOnly(true)]
        public HatchPatternType PatternType { get => _PatternType; set => _PatternType = value; }

        /// <summary>
        /// 填充的样式. 普通, 外部, 忽略.
        /// </summary>
        public enum HatchStyle
        {
            /// <summary>
            /// 普通.
            /// </summary>
            [Description("Normal")]
            kNormal = 0,
            /// <summary>
            /// 外部.
            /// </summary>
            [Description("Outer")]
            kOuter = 1,
            /// <summary>
            /// 忽略.
            /// </summary>
            [Description("Ignore")]
            kIgnore = 2
        }


        /// <summary>
        /// Stays null until set; nothing here substitutes a default pattern name.
        /// </summary>
        string strPatternName;
        /// <summary>
        /// 填充的名称.
        /// </summary>
        [Display(Name = "Pattern name", Order = 31), Category("Pattern"), ReadOnly(true)]
        public string PatternName { get => strPatternName; set => strPatternName = value; }

        bool _Annotative;
        /// <summary>
        /// 布局相关.
        /// </summary>
        [Display(Name = "Annotative", Order = 32), Category("Pattern"), ReadOnly(true)]
        public bool Annotative { get => _Annotative; set => _Annotative = value; }

        /// <summary>
        /// Stored exactly as assigned; no conversion between radians and degrees happens here, so
        /// the caller decides what unit is shown.
        /// </summary>
        double dPatternAngle;
        /// <summary>
        /// 填充的弧度.
        /// </summary>
        [Display(Name = "Angle", Order = 33), Category("Pattern"), ReadOnly(true)]
        public double PatternAngle { get => dPatternAngle; set => dPatternAngle = value; }

        /// <summary>
        /// Defaults to 0 rather than 1 when never set, so an unfilled object reports a zero scale.
        /// </summary>
        double dPatternScale;
        /// <summary>
        /// 填充的缩放倍数.
        /// </summary>
        [Display(Name = "Scale", Order = 34), Category("Pattern"), ReadOnly(true)]
        public double PatternScale { get => dPatternScale; set => dPatternScale = value; }

        /// <summary>
        /// Together with dOriginY this holds the origin as two separate doubles with no Z value, so
        /// the two coordinates must be set one at a time.
        /// </summary>
        double dOriginX;
        /// <summary>
        /// 填充的原点X坐标.
        /// </summary>
        [Display(Name = "Origin X", Order = 35), Category("Pattern"), ReadOnly(true)]
        public double OriginX { get => dOriginX; set => dOriginX = value; }

        double dOriginY;
        /// <summary>
        /// 填充的原点Y坐标.
        /// </summary>
        [Display(Name = "Origin Y", Order = 36), Category("Pattern"), ReadOnly(true)]
        public double OriginY { get => dOriginY; set => dOriginY = value; }

        double dPatternSpace;
        /// <summary>
        /// 填充的自由空间.
        /// </summary>
        [Display(Name = "Spacing", Order = 37), Category("Pattern"), ReadOnly(true)]
        public double PatternSpace { get => dPatternSpace; set => dPatternSpace = value; }

        double dPenWidth;
        /// <summary>
        /// 填充的笔宽度.
        /// </summary>
        [Display(Name = "ISO pen width", Order = 38), Category("Pattern"), ReadOnly(true)]
        public double PenWidth { get => dPenWidth; set => dPenWidth = value; }

        /// <summary>
        /// Like the other bool fields in this class, false until set.
        /// </summary>
        bool bPatternDouble;
        /// <summary>
        /// 标识出这个者填充交叉直线正交.
        /// </summary>
        [Display(Name = "Double", Order = 39), Category("Pattern"), ReadOnly(true)]
        public bool PatternDouble { get => bPatternDouble; set => bPatternDouble = value; }

        bool bAssociative;
        /// <summary>
        /// 标识该填充当修改边缘时自动调整.
        /// </summary>
        [Display(Name = "Associative", Order = 40), Category("Pattern"), ReadOnly(true)]
        public bool Associative { get => bAssociative; set => bAssociative = value; }

        /// <summary>
        /// Defaults to kNormal (0). The property is named Style while its enum type is HatchStyle,
        /// so code that looks it up by name must use Style.
        /// </summary>
        HatchStyle _HatchStyle;
        /// <summary>
        /// 获取或设置填充如何执行每一个岛屿区域.
        /// </summary>
        [Display(Name = "Island detection style", Order = 41), Category("Pattern"), ReadOnly(true)]
        public HatchStyle Style { get => _HatchStyle; set => _HatchStyle = value; }


        /// <summary>
        /// The only member in the Geometry category; its order 50 places it after the Pattern
        /// entries 30 to 41 wherever the display sorts by Order.
        /// </summary>
        double dElevation;
        /// <summary>
        /// 获取或设置标高相对于用户坐标系统的标高.
        /// </summary>
        [Display(Name = "Elevation", Order = 50), Category("Geometry"), ReadOnly(true)]
        public double Elevation { get => dElevation; set => dElevation = value; }

    }
}
