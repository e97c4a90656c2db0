using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository;

namespace Sky.WelleRio.Domain.Users.Specifications;

/// <summary>
/// The user with the given id.
/// </summary>
public class UserPKSpecification : Specification<User>
{
    public UserPKSpecification(Id userId) : base(x => x.UserId == userId)
    {
    }
}
