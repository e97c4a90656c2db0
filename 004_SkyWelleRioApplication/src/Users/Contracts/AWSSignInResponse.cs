/*
 * Carries a sign-in reply: challenge name, challenge parameters and session, plus any issued
 * tokens in AuthenticationResult.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class AWSSignInResponse
    {
        public string ChallengeName { get; set; }

        public ChallengeData ChallengeParameters { get; set; }

        public string Session { get; set; }

        public AuthenticationToken AuthenticationResult { get; set; }
    }
    
}
