namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Edits the server connection of an entity of the server explorer, in its connection file.
    /// </summary>
    class EditEntityForm : BaseEntityForm
    {
        public EditEntityForm(ServerEntity entity)
        {
            Text = entity.Name;
            LoadConnection(entity.ServerFileName);
        }
    }
}
