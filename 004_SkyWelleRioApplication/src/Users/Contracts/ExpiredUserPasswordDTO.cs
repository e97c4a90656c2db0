/*
 * Carries a user name along with the session and challenge name of a pending sign-in challenge.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ExpiredUserPasswordDTO
    {

        public string UserName { get; set; } = null;

        public string Session { get; set; } = null;
        public string ChallengeName { get; set; } = null;
    }
}
