namespace Cyvovo.Core.IO.ConnectionService
{
	/// <summary>
	/// Claims about the signed-in user. DisplayableId can fall back to the unique identifier, so
	/// use UniqueId when a stable key across applications is needed.
	/// </summary>
	public interface IUserInfo
	{
		/// <summary>
		/// Gets the displayable value that can be used to uniquely identify the user in terms of the identity provider.
		/// If displayableId is not available, returns the unique identifier for the user.
		/// The identity provider can be specified in the <see cref="IdentityProvider" /> property.
		/// </summary>
		string DisplayableId { get; }

		/// <summary>
		/// Gets the email for the user.
		/// </summary>
		string Email { get; }

		/// <summary>
		/// Gets the family name, also known as last name, for the user.
		/// </summary>
		string FamilyName { get; }

		/// <summary>
		/// Gets the given name, also known as first name, for the user.
		/// </summary>
		string GivenName { get; }

		/// <summary>
		/// Gets the name of the identity provider. 
		/// It is the domain of the identity provider that authenticated the user,
		/// and generally can be understood as the domain for the user.
		/// </summary>
		string IdentityProvider { get; }

		/// <summary>
		/// Gets a value which uniquely identifies the user across applications.
		/// </summary>
		string UniqueId { get; }
	}
}
