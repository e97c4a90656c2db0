/*
 * Carries a single int userId, zero by default.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class CustomDravelixDTO 
    {
        public int userId { get; set; }
    }
}
