/*
 * Contract that authorizes the device from a code, returning an auth response or an error.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
	public interface IAuthService
	{
		Task<FSharpResult<AuthResponse, AuthError>> AuthorizedDevice(string Authcode);
	}
}
