/*
 * A ribbon popup heading that forwards both constructors unchanged to UiRibbonChunkItem and adds
 * no behavior of its own.
 */
namespace Cyvovo.Core.UI
{
    public class UiRibbonPopupHeading : UiRibbonChunkItem
    {
        public UiRibbonPopupHeading(string text, string id) : base(text, id)
        {
        }

        public UiRibbonPopupHeading(string id, Actions.GroupAction action) : base(id, action)
        {
        }
    }
}
