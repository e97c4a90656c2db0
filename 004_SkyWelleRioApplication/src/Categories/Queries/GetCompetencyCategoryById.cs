/*
 * Fetches a single competency category by its property and category keys and returns its stored
 * fields unchanged, including the alternate name. No preference lookup or name substitution
 * happens here. When no row matches, the handler returns a NotFound error whose key text joins
 * both ids with " - ". A found row can be mapped to a CompetencyCategoryDTO.
 */
using MediatR;
using Sky.WelleRio.Application.Categories.Contracts;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using CompetencyCategory = Sky.WelleRio.Domain.Competencies.CompetencyCategory;

namespace Sky.WelleRio.Application.Categories.Queries;

public static class GetCompetencyCategoryById
{
    public sealed class Query : IQuery<Result<Data, Error>>
    {
        public Id PropertyId { get; private set; }
        public Id CategoryId { get; private set; }

        /// <summary>
        /// The second argument is stored as CategoryId. Only Create can call this constructor.
        /// </summary>
        private Query(Id propertyId, Id gradeId)
        {
            PropertyId = propertyId;
            CategoryId = gradeId;
        }

        public static Query Create(Id propertyId, Id gradeId) => new Query(propertyId, gradeId);
    }

    public sealed class Data
    {
        public Id PropertyId { get; set; } = null!;
        public Id CategoryId { get; set; } = null!;
        public string CategoryName { get; set; } = null!;
        public int CategoryOrder { get; set; }
        /// <summary>
        /// May be null or blank. It is passed through as stored, with no fallback to CategoryName.
        /// </summary>
        public string? CategoryNameAlternate { get; set; }

        public CompetencyCategoryDTO ToCompetencyCategoryDTO() => new()
        {
            PropertyId = PropertyId,
            CategoryId = CategoryId,
            CategoryName = CategoryName,
            CategoryOrder = CategoryOrder,
            CategoryNameAlternate = CategoryNameAlternate,
        };

    }

    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
    {
        private IReadOnlyRepository<CompetencyCategory> _competencyCategoryReadRepo;

        public Handler(IReadOnlyRepository<CompetencyCategory> competencyCategoryReadRepo)
        {
            _competencyCategoryReadRepo = competencyCategoryReadRepo;
        }
        public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // TryFirst turns the projected query into a Maybe: no match gives HasNoValue, and
            // otherwise the first match is used.
            var dataMaybe = _competencyCategoryReadRepo.Find(new CompetencyCategoryPKSpecification(query.PropertyId, query.CategoryId))
                                                 .Select(c => new Data
                                                 {
                                                     PropertyId = c.PropertyId,
                                                     CategoryId = c.CategoryId,
                                                     CategoryName = c.CategoryName,
                                                     CategoryOrder = c.CategoryOrder,
                                                     CategoryNameAlternate = c.CategoryNameAlternate,
                                                 }).TryFirst();
            // The error key combines both ids. For property P and category C, it reads "P - C".
            if (dataMaybe.HasNoValue)
                return Task.FromResult<Result<Data, Error>>(Error.NotFound(nameof(CompetencyCategory), nameof(CompetencyCategory), $"{query.PropertyId} - {query.CategoryId}"));

            // Dereferencing Value is valid here because the empty case has already returned. The
            // Data object converts implicitly to a success result.
            return Task.FromResult<Result<Data, Error>>(dataMaybe.Value);
        }
    }

   
}
