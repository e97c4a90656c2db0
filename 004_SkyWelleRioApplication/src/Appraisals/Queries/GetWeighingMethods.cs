/*
 * Returns every weighing method as an id and display name, sorted by that name. The handler reads
 * cluster preferences first and returns their error if they cannot be loaded. Alternate names are
 * used only when the query requests them and the cluster enables them; a blank alternate falls
 * back to the primary name. Each Data item converts to WeighingMethodsDTO, which casts the id to
 * int.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static class GetWeighingMethods
    {
        #region Query
        /// <summary>
        /// Carries only whether the caller wants alternate names; the cluster preference still has
        /// to allow them.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            #region Constructor
            private Query(bool displayAlternateNames)
            {
                DisplayAlternateNames = displayAlternateNames;
            }
            #endregion

            #region Properties
            public bool DisplayAlternateNames { get; private set; }
            #endregion

            #region Methods
            public static Query Create(bool displayAlternateNames)
            {
                return new Query(displayAlternateNames);
            }
            #endregion
        }
        #endregion

        #region Data
        ///// <summary>
        ///// This class defines the data that would be given to request consumer.
        ///// </summary>
        public sealed class Data
        {
            #region Properties
            /// <summary>
            /// Starts as null; the handler fills it from the entity's ID, and ToWeighingMethodsDTO
            /// casts it to int.
            /// </summary>
            public Id WeighingMethodId { get; set; } = null;
            public string WeighingMethodName { get; set; } = null;
            #endregion

            #region Methods
            public WeighingMethodsDTO ToWeighingMethodsDTO()
            {
                return new WeighingMethodsDTO
                {
                    WeighingMethodId = (int)WeighingMethodId,
                    WeighingMethodName = WeighingMethodName
                };
            }
            #endregion
        }
        #endregion

        #region Handler
        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private readonly IReadOnlyRepository<WeighingMethod> _weighingMethodReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;
            #region Constructor
            public Handler(IReadOnlyRepository<WeighingMethod> weighingMethodReadRepo,
                           GetClusterPreferences getClusterPreferences)
            {
                _weighingMethodReadRepo = weighingMethodReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            #endregion

            #region Methods
            #region Handle
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                Query query = request.Query;

                Result<ClusterPreferences, Error> clusterPreferencesResult = _getClusterPreferences.GetData();
                if (clusterPreferencesResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(clusterPreferencesResult.Error);

                // For example, query true and cluster false gives false, and query false gives
                // false whatever the cluster says.
                bool useAlternateNames = query.DisplayAlternateNames ? clusterPreferencesResult.Value.UseAlternateNames : false;
                // No filter is applied, so every method in the repository is returned. Sorting
                // uses the chosen display name, so the order can differ depending on whether
                // primary or alternate names are shown.
                var weighingMethods = _weighingMethodReadRepo.GetAll()
                      .Select(w => new Data
                      {
                          WeighingMethodId = w.ID,
                          WeighingMethodName = (useAlternateNames && !string.IsNullOrWhiteSpace(w.NameAlternate)) ? w.NameAlternate : w.Name
                      })
                      .OrderBy(w => w.WeighingMethodName)
                      .ToList();

                 // An empty repository gives a successful empty list, not an error.
                 return Task.FromResult<Result<List<Data>, Error>>(weighingMethods);
            }
            #endregion
            #endregion
        }
        #endregion
    }
}
