// Stands in for DevExpress: the controller the commands of a dock panel's menu act through.
namespace DevExpress.XtraBars.Docking.Controller
{
    public interface IDockController
    {
        DockManager DockManager { get; }

        DockPanel Panel { get; }
    }
}
