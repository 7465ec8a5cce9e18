namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// A request a client sends to the Novapoint server. The strategy registered for its
    /// <see cref="CommandId"/> executes it and fills its <see cref="Result"/>, which goes back to the client.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Says which request this is (one of <see cref="CommandIds"/>); a strategy handles only the ids it knows.
        /// </summary>
        int CommandId { get; }

        /// <summary>
        /// The answer, made with the command and filled by the strategy that executes it: a
        /// CommandResult of the command's own result type, which a strategy takes as that type.
        /// </summary>
        dynamic Result { get; }
    }
}
