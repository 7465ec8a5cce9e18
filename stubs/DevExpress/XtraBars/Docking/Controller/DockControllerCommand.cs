// Stands in for DevExpress: a command of a dock panel's menu: its text id, whether it can run and what it does.
namespace DevExpress.XtraBars.Docking.Controller
{
    public abstract class DockControllerCommand
    {
        protected abstract DockManagerStringId ID { get; }

        /// <summary>The menu text of the command.</summary>
        public string Caption
        {
            get { return DockManagerLocalizer.Active.GetLocalizedString(ID) ?? ID.ToString(); }
        }

        public bool CanExecute(IDockController controller, object parameter)
        {
            return CanExecuteCore(controller, parameter);
        }

        public void Execute(IDockController controller, object parameter)
        {
            if (CanExecute(controller, parameter)) ExecuteCore(controller, parameter);
        }

        protected abstract bool CanExecuteCore(IDockController controller, object parameter);

        protected abstract void ExecuteCore(IDockController controller, object parameter);
    }
}
