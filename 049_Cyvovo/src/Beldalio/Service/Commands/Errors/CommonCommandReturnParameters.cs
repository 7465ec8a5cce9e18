namespace Cyvovo.Beldalio.Service.Commands.Errors
{
    /// <summary>
    /// The codes every command may answer with.
    /// </summary>
    public static class CommonCommandReturnParameters
    {
        public const int Success = 0;
        public const int Failed = -1;
    }
}
