using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public partial class SelectTasksToShareToolOptionsControl
    {
        /// <summary>
        /// The ribbon chunk: one button that opens the dialog choosing the tasks to share; its text
        /// tells how many are chosen (UpdateButtonText).
        /// </summary>
        private void CreateRibbonUI()
        {
            m_button = new UiRibbonButton(Resource1.SelectTasksToShare_ButtonText);
            m_button.TextContentRelation = UiTextContentRelation.Beneath;
            m_button.Clicked += SelectTasksToShare_Clicked;
            RibbonChunkItem = m_button;
            UpdateButtonText();
        }
    }
}
