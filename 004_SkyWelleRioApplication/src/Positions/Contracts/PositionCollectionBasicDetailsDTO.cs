/*
 * Pairs a collection id with the display name chosen by GetPositionCollectionsBasicDetails.
 */
namespace Sky.WelleRio.Application.Positions.Contracts;

public class PositionCollectionBasicDetailsDTO
{
    public int CollectionId { get; set; }
    public string CollectionName { get; set; } = null!;
}
