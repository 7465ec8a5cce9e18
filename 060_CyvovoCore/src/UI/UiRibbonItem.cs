/*
 * Ribbon item adding no behaviour of its own; both constructors forward straight to the toolstrip
 * item base.
 */
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    public class UiRibbonItem : UiToolstripItem
    {
        public UiRibbonItem(string text, string id) : base(text, id)
        {
        }

        /// <summary>
        /// Text is passed as an empty string; only the id and action are supplied.
        /// </summary>
        public UiRibbonItem(string id, ActionBase action) : base("", id, action)
        {
        }
    }
}
