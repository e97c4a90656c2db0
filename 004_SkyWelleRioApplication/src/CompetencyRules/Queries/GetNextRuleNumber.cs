/*
 * Suggests the next rule number for a property as one more than the highest number its rules
 * already use. Handler first confirms the property exists, then reads the rule numbers of that
 * property and takes the maximum in memory.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Domain.CompetencyRules;
using Sky.WelleRio.Domain.CompetencyRules.Specifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.CompetencyRules.Queries;

public static class GetNextRuleNumber
{
    /// <summary>
    /// PropertyId stays settable after Create.
    /// </summary>
    public sealed class Query : IQuery<Result<int, Error>>
    {
        #region Constructors

        private Query(Id propertyId)
        {
            PropertyId = propertyId;
        }

        #endregion

        #region Properties
        
        public Id PropertyId { get; set; }

        #endregion

        #region Methods

        public static Query Create(Id propertyId)
        {
            return new Query(propertyId);
        }

        #endregion
    }

    /// <summary>
    /// Needs only the rule and property repositories; no names are resolved.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<int, Error>>, Result<int, Error>>
    {
        #region Fields

        private readonly IReadOnlyRepository<CompetencyRule> _competencyRuleReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;

        #endregion

        #region Constructors

        public Handler(IReadOnlyRepository<CompetencyRule> competencyRuleReadRepo, IReadOnlyRepository<Property> propertyReadRepo)
        {
            _competencyRuleReadRepo = competencyRuleReadRepo;
            _propertyReadRepo = propertyReadRepo;
        }

        #endregion

        #region Methods
        public Task<Result<int, Error>> Handle(QueryEnvelope<Query, Result<int, Error>> request, CancellationToken cancellationToken)
        {
            var query = request.Query;

            // An unknown property gives NotFound instead of the 1 it would otherwise get.
            var property = _propertyReadRepo.Find(new PropertyPKSpecification(query.PropertyId)).TryFirst();
            if (property.HasNoValue)
                return Task.FromResult<Result<int, Error>>(Error.NotFound("Property", "Property", query.PropertyId));

            // Only the numbers are selected. The maximum is taken after they are loaded.
            var existingRuleNumbers = _competencyRuleReadRepo.GetAll()
                .Where(x => x.PropertyId == query.PropertyId)
                .Select(x => x.RuleNumber)
                .ToList();

            // A property with no rules starts at 1.
            if (existingRuleNumbers.Count == 0)
                return Task.FromResult<Result<int, Error>>(1);

            // Gaps are not reused: numbers 1, 3 and 8 give 9, and numbers 2, 5 and 3 give 6.
            var maxNumber = existingRuleNumbers.Max();

            // In an unchecked context, a maximum of int.MaxValue wraps to int.MinValue.
            return Task.FromResult<Result<int, Error>>(maxNumber + 1);
        }
        #endregion
    }
}
