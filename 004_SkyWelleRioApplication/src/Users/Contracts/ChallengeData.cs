/*
 * Holds USER_ID_FOR_SRP, the only challenge parameter kept, null by default.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ChallengeData
    {
        public string USER_ID_FOR_SRP { get; set; } = null;
    }
}
