/*
 * Returns the rule number that a new appraisal rule of a property would take at the end of the
 * order. Handle first checks that the property exists and returns NotFound if it does not. It then
 * reads the property's rule numbers and returns one more than the highest, or 1 when there are
 * none.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.AppraisalRules.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Properties.Specifications;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;


namespace Sky.WelleRio.Application.AppraisalRules.Queries
{
    public static class GetNextRuleNumber
    {

        /// <summary>
        /// Unlike the commands, PropertyId here has a public setter; Create is still the only way
        /// to construct a Query.
        /// </summary>
        public sealed class Query : IQuery<Result<int, Error>>
        {
            public Id PropertyId { get; set; }
            private Query(Id propertyId)
            {
                PropertyId = propertyId;
            }

            public static Query Create(Id propertyId)
            {
                return new Query(propertyId);
            }
        }
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<int, Error>>, Result<int, Error>>
        {
            private readonly IReadOnlyRepository<AppraisalRule> _appreasierRuleReadRepo;
            private readonly IReadOnlyRepository<Property> _propertyReadRepo;

            public Handler(IReadOnlyRepository<AppraisalRule> appreasierRuleReadRepo, IReadOnlyRepository<Property> propertyReadRepo)
            {
                _appreasierRuleReadRepo = appreasierRuleReadRepo;
                _propertyReadRepo = propertyReadRepo;
            }

            public Task<Result<int, Error>> Handle(QueryEnvelope<Query, Result<int, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;
                var propertyMaybe = _propertyReadRepo.Find(new PropertyPKSpecification(query.PropertyId)).TryFirst();
                if (propertyMaybe.HasNoValue)
                    return Task.FromResult<Result<int, Error>>(Error.NotFound(nameof(Property), nameof(Property), query.PropertyId));

                // Only the numbers are needed, so the rules are reduced to RuleNumber before the
                // count and maximum are taken.
                var rules = _appreasierRuleReadRepo.GetAll()
                                                .Where(x => x.PropertyId == query.PropertyId)
                                                .Select(x => x.RuleNumber)
                                                .ToList();
                // The empty list is handled first because Max throws on an empty sequence. For
                // example, numbers 1, 2, 3 give 4. AddAppraisalRule accepts such a number as an
                // append only when the numbers run without gaps, because it compares against the
                // count plus one.
                if (rules.Count == 0)
                    return Task.FromResult<Result<int, Error>>(1);
                else
                    return Task.FromResult<Result<int, Error>>(rules.Max() + 1);
            }
        }
    }
}
