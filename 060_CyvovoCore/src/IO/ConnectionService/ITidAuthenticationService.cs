/*
 * Authenticates synchronously and returns an IAuthenticationResult from AuthenticateWithBrimetoId.
 */
namespace Cyvovo.Core.IO.ConnectionService
{
	public interface ITidAuthenticationService
    {
		IAuthenticationResult AuthenticateWithBrimetoId();
    }
}
