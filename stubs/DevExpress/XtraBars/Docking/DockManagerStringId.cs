// Stands in for DevExpress: the ids of the texts of a dock manager's menus.
namespace DevExpress.XtraBars.Docking
{
    public enum DockManagerStringId
    {
        CommandFloat,
        CommandDock,
        CommandDockAsTabbedDocument,
        CommandAutoHide,
        CommandHide,
        CommandClose
    }
}
