using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The data table the extension reads and configures.
    /// </summary>
    public interface IDataTableApi
    {
        Task<DataTableConfig> GetConfig();

        Task SetConfig(DataTableConfig config);

        Task<List<Column>> GetAllColumns();

        Task<List<ColumnSet>> GetColumnSets();
    }
}
