/*
 * Works out the order number for a property's next category: one more than the highest existing
 * order. The handler first confirms the property exists and returns a not-found Error if it does
 * not. Otherwise it sorts that property's categories by order and takes the last one.
 */
using MediatR;
using CSharpFunctionalExtensions;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.CompetencyCategories.Queries
{
    public class GetNextCompetencyCategoryOrder
    {
        public sealed class Query : IQuery<Result<int, Error>>
        {
            private Query(Id propertyId)
            {
                PropertyId = propertyId;
            }

            public Id PropertyId { get; private set; }

            public static Query Create(Id propertyId)
            {
                return new Query(propertyId);
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<int, Error>>, Result<int, Error>>
        {
            private IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            private IReadOnlyRepository<Property> _propertyReadRepo;

            public Handler(IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo, IReadOnlyRepository<Property> propertyReadRepo)
            {
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
                _propertyReadRepo = propertyReadRepo;
            }

            public Task<Result<int, Error>> Handle(QueryEnvelope<Query, Result<int, Error>> request, CancellationToken cancellationToken)
            {
                Query p = request.Query;

                // TryFirst yields a Maybe, so a missing property is detected with HasNoValue
                // rather than a null check.
                var property = _propertyReadRepo.Find(new PropertyPKSpecification(p.PropertyId)).TryFirst();
                if (property.HasNoValue)
                    return Task.FromResult<Result<int, Error>>(Error.NotFound("Property", "Property", (int)p.PropertyId));

                // This is the default when the property has no categories yet, so its first
                // category gets order 1.
                int nextOrder = 1;
                // Sorting before TryLast makes the last element the highest order. For example,
                // orders 1, 2 and 5 give 5.
                var lastCategory = _competencyCategoryReadRepo.Find(new CompetencyCategoryByPropertySpecification(p.PropertyId)).OrderBy(c => c.CategoryOrder).TryLast();
                // In that example the result is 6, and the gaps at 3 and 4 are not reused.
                if (lastCategory.HasValue) nextOrder = lastCategory.Value.CategoryOrder + 1;


                return Task.FromResult<Result<int, Error>>(nextOrder);
            }
        }
    }
}
