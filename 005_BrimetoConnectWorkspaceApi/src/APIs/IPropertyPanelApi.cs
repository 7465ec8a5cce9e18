/*
 * Declares property panel calls: switching its mode by a string, closing it, opening the property
 * set manager and reading its data.
 */
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The property panel.
    /// </summary>
    public interface IPropertyPanelApi
    {
        Task ChangeMode(string mode);

        Task Close();

        Task OpenPropertySetManager();

        Task<PropertyPanelData> GetPropertyPanelData();
    }
}
