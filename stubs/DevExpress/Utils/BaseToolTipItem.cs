// Stands in for DevExpress: an item of a SuperToolTip.
namespace DevExpress.Utils
{
    public abstract class BaseToolTipItem
    {
        public string Text { get; set; }
    }
}
