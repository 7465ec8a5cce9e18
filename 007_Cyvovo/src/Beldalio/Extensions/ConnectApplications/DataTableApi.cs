/*
 * Implements the workspace data table interface without keeping any state. The config getter
 * returns a new default config, the setter ignores its argument, and both list getters return new
 * empty lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Beldalio.Extensions.ConnectApplications
{
    internal class DataTableApi : IDataTableApi
    {
        public Task<DataTableConfig> GetConfig()
        {
            return Task.FromResult(new DataTableConfig());
        }

        public Task SetConfig(DataTableConfig config)
        {
            return Task.CompletedTask;
        }

        public Task<List<Column>> GetAllColumns()
        {
            return Task.FromResult(new List<Column>());
        }

        public Task<List<ColumnSet>> GetColumnSets()
        {
            return Task.FromResult(new List<ColumnSet>());
        }
    }
}
