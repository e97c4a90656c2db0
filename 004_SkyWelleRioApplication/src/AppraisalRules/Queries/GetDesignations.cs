/*
 * Returns every designation as an id and a display name, sorted by that name. Handler reads the
 * cluster preferences, decides once whether alternate names apply, and projects each designation
 * into Data, which ToDesignationDTO copies into the contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.AppraisalRules.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.WelleRio.Domain.Clusters;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Data = Sky.WelleRio.Application.AppraisalRules.Queries.GetDesignations.Data;

namespace Sky.WelleRio.Application.AppraisalRules.Queries
{
    public static class GetDesignations
    {
        /// <summary>
        /// The only input is the alternate-name flag; designations are not filtered by property.
        /// </summary>
        public sealed class Query : IQuery<Result< List<Data>,Error>>
        {
            private Query(bool displayAlternateNames) {
                DisplayAlternateNames = displayAlternateNames;
            }
            public bool DisplayAlternateNames { get; private set; }
            public static Query Create(bool displayAlternateNames)
            {
                return new Query(displayAlternateNames);
            }
        }

        public sealed class Data
        {
            public Id? DesignationId { get; set; } = null;
            public string? DesignationName { get; set; } = null;

            public DesignationDTO ToDesignationDTO()
            {
                return new DesignationDTO
                {
                    DesignationId = DesignationId,
                    DesignationName = DesignationName
                };
            }



        }



        public sealed class Handler : IRequestHandler<QueryEnvelope<Query , Result< List<Data>,Error>>, Result< List<Data>,Error>>
        {
            private IReadOnlyRepository<Domain.AppraisalRules.Designation> _designationReadRepo;

            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<Domain.AppraisalRules.Designation> designationReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _designationReadRepo = designationReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var q = request.Query;

                // A preferences failure is returned before the repository is read, through the
                // library's implicit conversion from Error to Result.
                var clusterPreferences = _getClusterPreferences.GetData();
                if (clusterPreferences.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferences.Error);

                // Alternate names apply only when both the query flag and the cluster preference
                // are on.
                bool isUseAlternateNames = q.DisplayAlternateNames? clusterPreferences.Value.UseAlternateNames : false;

                // Each name falls back to the primary one when its alternate is blank. Sorting
                // happens after this choice, so the order follows the names actually shown.
                var model = _designationReadRepo.GetAll()
                    .Select(designation => new Data
                    {
                        DesignationId = designation.ID,
                        DesignationName = isUseAlternateNames && !String.IsNullOrWhiteSpace(designation.NameAlternate) ? designation.NameAlternate : designation.Name
                    })                      
                      .OrderBy( x=> x.DesignationName)
                      .ToList();

                // The list is converted implicitly to a successful Result; an empty table gives an
                // empty list, not an error.
                return Task.FromResult<Result<List<Data>, Error>>(model); 
            }
        }
    }
}
