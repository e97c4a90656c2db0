/*
 * Transfer shape for a cluster, with its code, its name, an optional alternate name and an
 * optional logo key.
 */
namespace Sky.WelleRio.Application.Clusters.Contracts
{
    public class ClusterDTO
    {
        public int ClusterId { get; set; }
        public int CompanyId { get; set; }
        public string ClusterCode { get; set; } = null!;
        public string ClusterName { get; set; } = null!;
        public string? ClusterNameAlternate { get; set; }
        public string? LogoKey { get; set; }
    }
}
