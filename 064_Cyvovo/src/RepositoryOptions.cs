/*
 * Holds which repository is selected, as a settable identifier string.
 */
using Cyvovo.Core.IO.ConnectionService;

public class RepositoryOptions : IRepositoryOptions
{
    public string SelectedRepositoryId { get; set; }
}
