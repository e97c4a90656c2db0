/*
 * Menu entry; a null ParentId marks a top-level item.
 */
namespace Sky.WelleRio.Application.Clusters.Contracts
{
    public class MenuDTO
    {
        public int? ParentId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; } = null!;
    }
}
