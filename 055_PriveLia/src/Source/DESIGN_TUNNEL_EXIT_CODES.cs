namespace PriveLia.Source
{
    /// <summary>
    /// The exit codes the program ends with when run from the command line.
    /// </summary>
    public enum DESIGN_TUNNEL_EXIT_CODES
    {
        TUNNEL_IMPORT_OK = 0,
        TUNNEL_IMPORT_ERROR = 1,
        TUNNEL_APPLICATION_ERROR = 2
    }
}
