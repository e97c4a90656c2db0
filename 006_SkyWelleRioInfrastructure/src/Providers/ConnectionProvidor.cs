/*
 * Holds two fixed connection provider names, "LOCAL" and "CLOUD".
 */
namespace Sky.WelleRio.Infrastructure.Providers
{
    public class ConnectionProvidor
    {
        public static readonly string LOCAL = "LOCAL";
        public static readonly string CLOUD = "CLOUD";
    }
}
