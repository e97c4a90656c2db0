/*
 * Counts the competencies of a property that have no category. The handler runs the property
 * specification through the competency repository and counts the entries whose CategoryId is null.
 * It does this synchronously and returns the number as a successful Result in a completed Task,
 * and this code has no failure path.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Competencies.Queries;

public static class GetCompetenciesWithoutCategoryCount
{
    public sealed class Query : IQuery<Result<int, Error>>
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

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<int, Error>>, Result<int, Error>>
    {
        private IReadOnlyRepository<Competency> _competencyReadRepo;

        public Handler(
            IReadOnlyRepository<Competency> competencyReadRepo)
        {
            _competencyReadRepo = competencyReadRepo;
        }

        public Task<Result<int ,Error>> Handle(QueryEnvelope<Query, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;
            var competencyQuery = _competencyReadRepo.Find(new CompetencyByPropertySpecification(query.PropertyId));

            // A property with no competencies gives 0, and a competency with a category set is not
            // counted; three competencies of which one has a null CategoryId give 1.
            int count = competencyQuery.Count(c => c.CategoryId == null);
            
            return Task.FromResult<Result<int, Error>>(count);
        }
    }
}
