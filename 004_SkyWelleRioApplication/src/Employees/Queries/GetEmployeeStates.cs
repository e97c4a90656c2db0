/*
 * Lists employee states as id and name pairs sorted by name, using each state's alternate name
 * only when the query asks for it and cluster preferences allow it. A Query carries that flag; the
 * Handler reads the cluster preferences first and returns their error if that read fails.
 * Otherwise it projects every state from the read-only repository into Data and orders the list by
 * the chosen name. Data can then be turned into an EmployeeStateDTO.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Employees.Contracts;
using Sky.WelleRio.Domain.Employees;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using EmployeeState = Sky.WelleRio.Domain.Employees.EmployeeState;

namespace Sky.WelleRio.Application.Employees.Queries
{
    public static class GetEmployeeStates
    {
        /// <summary>
        /// Instances come only from Create, because the constructor is private.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            public bool DisplayAlternateNames { get; private set; }

            private Query(bool displayAlternateNames) { DisplayAlternateNames = displayAlternateNames; }
            public static Query Create(bool displayAlternateNames){ return new Query(displayAlternateNames);}
        }

        public sealed class Data
        {
            public Id StateId { get; set; } = null!;
            public string? StateName { get; set; } = null!;


            /// <summary>
            /// Relies on an explicit conversion from Id to int for the DTO's id.
            /// </summary>
            public EmployeeStateDTO ToEmployeeStateDTO()
            {
                return new EmployeeStateDTO
                {
                    EmployeeStateId = (int)this.StateId,
                    EmployeeStateName = this.StateName
                };
            }
        }

        public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            private IReadOnlyRepository<EmployeeState> _employeeStateReadRepo;
            readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IReadOnlyRepository<EmployeeState> employeeStateReadRepo, GetClusterPreferences getClusterPreferences)
            {
                _employeeStateReadRepo = employeeStateReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var query = request.Query;

                // Preferences are read before the repository, so a failed read returns its error
                // without loading any states.
                var preferenceResult = _getClusterPreferences.GetData();

                if (preferenceResult.IsFailure)
                    return Task.FromResult<Result<List<Data>, Error>>(preferenceResult.Error);

                // Both conditions must hold: a query flag of true with the preference off still
                // yields the regular names.
                var isUseAlternateNames = query.DisplayAlternateNames && preferenceResult.Value.UseAlternateNames;

                var result = _employeeStateReadRepo.GetAll()
                    .Select(employeeState => new Data
                    {
                        StateId = employeeState.ID,
                        StateName = isUseAlternateNames && !string.IsNullOrWhiteSpace(employeeState.NameAlternate) ? employeeState.NameAlternate : employeeState.Name
                    })
                    .OrderBy(x => x.StateName)
                    .ToList();

                // The list converts implicitly to a successful Result, wrapped in an already
                // completed task.
                return Task.FromResult<Result<List<Data>, Error>>(result);
            }
        }

    }
}
