// Stands in for DevExpress: the hit info type.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Cell, Column, RowIndicator, Button, StateImage, SelectImage, Empty, Row, CheckBox }
}
