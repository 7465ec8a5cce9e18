/*
 * Holds a default width (220) and label, edit box and button heights as enum values; cast one to
 * int to use it as a number.
 */
namespace Cyvovo.Core.UI.UserTask
{
    public enum TaskOptionDefaults
    {
        DEFAULT_TASKOPTION_WIDTH = 220,
        DEFAULT_TASKOPTION_LABEL_HEIGHT = 17,
        DEFAULT_TASKOPTION_EDITBOX_HEIGHT = 23,
        DEFAULT_TASKOPTION_BUTTON_HEIGHT = 31
    }
}
