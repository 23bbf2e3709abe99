namespace ValdaVex.Models
{
    /// <summary>
    /// Represents the state of an Apple Sign In credential.
    /// </summary>
    public enum AppleSignInCredentialState
    {
        /// <summary>
        /// The credential is valid.
        /// </summary>
        Authorized = 0,

        /// <summary>
        /// The credential was revoked.
        /// </summary>
        Revoked,

        /// <summary>
        /// The credential was not found.
        /// </summary>
        NotFound,

        /// <summary>
        /// The credential state is unknown.
        /// </summary>
        Unknown
    }
}
