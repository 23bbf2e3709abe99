using System.Threading.Tasks;

namespace ValdaVex.Interfaces
{
	/// <summary>
	/// Apple sign-in for the shared layer; IsAvailable tells callers whether this device supports
	/// it before they call SignInAsync.
	/// </summary>
	public interface IAppleSignInService
	{
		/// <summary>
		/// Indicates whether this Apple Sign In service is supported by the device.
		/// </summary>
		bool IsAvailable { get; }

		/// <summary>
		/// Checks the credential state for a previously authenticated Apple user.
		/// </summary>
		/// <param name="userId">The user identifier.</param>
		/// <returns>The credential state.</returns>
		Task<Models.AppleSignInCredentialState> GetCredentialStateAsync(string userId);

		/// <summary>
		/// Signs in the Apple user.
		/// </summary>
		/// <returns>The credential.</returns>
		Task<Models.AppleAccount> SignInAsync();
	}
}
