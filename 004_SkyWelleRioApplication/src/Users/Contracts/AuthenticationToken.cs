/*
 * Holds the access, ID and refresh tokens from a sign-in; each defaults to null.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class AuthenticationToken
    {
        public string AccessToken { get; set; } = null;

        public string IdToken { get; set; } = null;

        public string RefreshToken { get; set; } = null;
    }
}
