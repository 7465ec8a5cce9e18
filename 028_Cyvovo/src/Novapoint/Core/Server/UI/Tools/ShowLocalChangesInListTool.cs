using QuadriBIMClientAPI;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public class ShowLocalChangesInListTool : ShareSubToolBase
    {
        private QuadriSelection m_Selection;

        public ShowLocalChangesInListTool()
            : base(true, new ShareToolOptions())
        {
        }

        public override bool CanActivate(Cyvovo.Core.Tools.ToolActivationArgs args)
        {
            return CurrentModel != null;
        }

        public override string ToolID
        {
            get { return "ShowLocalChangesInListTool"; }
        }

        protected override void Enter()
        {
            base.Enter();

            TasksSelectionForm changeListWindow = new TasksSelectionForm();

            QuadriModel quadriModel = CurrentModel;

            if (m_Selection == null)
            {
                m_Selection = new QuadriSelection();
            }
            
            changeListWindow.InitializeSelection(quadriModel, m_Selection);

            changeListWindow.ShowDialog(ApplicationBase.Instance.UI.MainForm);

            m_Selection = changeListWindow.TaskSelection;            
        }

        public QuadriSelection Selection
        {
            get
            {
                return m_Selection;
            }
            set
            {
                m_Selection = value;
            }
        }

    }
}
