/*
 * Holds only the __type string read from a forgot-password reply.
 */
namespace Sky.WelleRio.Application.Users.Contracts
{
    public class ForgotPasswordAWSResponse
    {
        public string __type { get; set; }

    }
}
