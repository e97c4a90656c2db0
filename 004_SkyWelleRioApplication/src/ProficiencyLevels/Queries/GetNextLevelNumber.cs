/*
 * Works out the level number for the next proficiency level of a property. The handler first
 * checks that the property exists. It then collects the level numbers already used by that
 * property's proficiency levels and returns one more than the highest, or 1 when there are none.
 * The Query only carries the property id and reaches the handler wrapped in a QueryEnvelope.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Domain.ProficiencyLevels;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.ProficiencyLevels.Queries;

public static class GetNextLevelNumber
{
    public sealed class Query : IQuery<Result<int, Sky.NetCore.Exception.Error>>
    {
        private Query(Id propertyId)
        {
            PropertyId = propertyId;
        }

        public Id PropertyId { get; set; }

        public static Query Create(Id propertyId)
        {
            return new Query(propertyId);
        }
    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<int, Sky.NetCore.Exception.Error>>, Result<int, Sky.NetCore.Exception.Error>>
    {
        private readonly IReadOnlyRepository<ProficiencyLevel> _proficiencyLevelReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        public Handler(IReadOnlyRepository<ProficiencyLevel> proficiencyLevelReadRepo, IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo)
        {
            _proficiencyLevelReadRepo = proficiencyLevelReadRepo;
            _propertyReadRepo = propertyReadRepo;
        }

        public Task<Result<int, Sky.NetCore.Exception.Error>> Handle(QueryEnvelope<Query, Result<int, Sky.NetCore.Exception.Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // The existence check runs first, so an unknown property id returns NotFound instead
            // of falling through to the empty case and returning 1.
            if (_propertyReadRepo.Find(new PropertyPKSpecification(query.PropertyId)).TryFirst().HasNoValue)
                return Task.FromResult((Result<int, Sky.NetCore.Exception.Error>)Sky.NetCore.Exception.Error.NotFound(nameof(Domain.Properties.Property), nameof(Domain.Properties.Property), (int)query.PropertyId));


            // Only the level numbers of this property's levels are kept, because only their
            // maximum matters below.
            var proficiencyLevels = _proficiencyLevelReadRepo.GetAll().Where(x => x.PropertyId == query.PropertyId).Select(x => x.LevelNumber).ToList();
            // This guard is needed because Max on an empty list throws InvalidOperationException.
            if (proficiencyLevels.Count == 0)
                return Task.FromResult((Result<int, Sky.NetCore.Exception.Error>)1);


            // Gaps are not reused: existing levels 1, 2 and 5 give 5 + 1 = 6, not 3.
            return Task.FromResult((Result<int, Sky.NetCore.Exception.Error>)(proficiencyLevels.Max() + 1));

        }
    }
}
