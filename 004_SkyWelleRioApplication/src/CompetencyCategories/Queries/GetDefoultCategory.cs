/*
 * Finds the id of a property's default category, the one whose name or alternate name equals
 * "OTHERS" after trimming and uppercasing, the same match AddDefoultCategory uses against its
 * DefaultName. A missing default yields NotFound keyed by the property id rather than an empty
 * Data.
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

namespace Sky.WelleRio.Application.CompetencyCategories.Queries {
    public static class GetDefoultCategory {
        public sealed class Query : IQuery<Result<Data, Error>> {
			private Query(Id propertyId) { PropertyId = propertyId; }
            
            public Id PropertyId { get; private set; }
              
            public static Query Create(Id propertyId) => 
                new Query(propertyId);
            
        }

        public sealed class Data {          

            /// <summary>
            /// Null only as an initial value; the handler sets it from the matched category before
            /// returning Data.
            /// </summary>
            public Id CategoryId { get; set; } = null;
            
        }

        public sealed class Handler :
            IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>> {
            private IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;
            
            public Handler(IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo) {
                _competencyCategoryReadRepo = competencyCategoryReadRepo;
            }

            public Task<Result<Data, Error>>
                Handle(QueryEnvelope<Query, Result<Data, Error>> request,
                    CancellationToken cancellationToken) {

                var query = request.Query;                
                // Only categories of the given property are searched; if more than one matches,
                // TryFirst keeps whichever the repository yields first.
                var data = _competencyCategoryReadRepo.Find(new CompetencyCategoryByPropertySpecification(query.PropertyId))
                            .Where(c => 
                            c.CategoryName.ToUpper().Trim() == "OTHERS" ||
                            (c.CategoryNameAlternate != null && c.CategoryNameAlternate.ToUpper().Trim() == "OTHERS"))
                            .Select(c => new Data()
                            {
                                CategoryId = c.CategoryId
                            }).TryFirst();
                // The property id is formatted into the error as its key, since no category id
                // exists to report.
                if (data.HasNoValue)
                    return Task.FromResult<Result<Data, Error>>(Error.NotFound("CompetencyCategory", "CompetencyCategory", $"{query.PropertyId}"));

                return Task.FromResult<Result<Data, Error>>(data.Value);
            }
        }
    }
}
