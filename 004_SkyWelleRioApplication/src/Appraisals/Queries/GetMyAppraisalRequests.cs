using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Employees;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Appraisals.Specifications;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Employees.Spcifications;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.WelleRio.Domain.Positions.Spcifications;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Appraisals.Queries;

/// <summary>
/// This query lists the appraisal requests of the given user. It is shaped by the cluster's
/// alternate-name preference and an optional search text.
/// </summary>
public class GetMyAppraisalRequests
{
    public sealed class Query : IQuery<Result<List<Data>, Error>>
    {
        /// <summary>
        /// UserId keeps a public setter, while the other properties can only be set when the query
        /// is created.
        /// </summary>
        public Id UserId { get; set; }
        public bool DisplayAlternateNames { get; private set; }
        public string? Search { get; private set; }
        /// <summary>
        /// Create is the only way to build a Query from outside, because the constructor is
        /// private. Search defaults to null, which means no filter.
        /// </summary>
        public static Query Create(
            Id userId,
            bool displayAlternateNames,
            string? search = null)
        {
            return new Query(
                userId,
                displayAlternateNames,
                search);
        }

        private Query(
            Id userId,
            bool displayAlternateNames,
            string? search)
        {
            UserId = userId;
            DisplayAlternateNames = displayAlternateNames;
            Search = search;
        }
    }
    /// <summary>
    /// One row per appraisal request that the user is involved in, with progress counts for its
    /// employees.
    /// </summary>
    public sealed class Data
    {
        public int PropertyId { get; set; }
        public string PropertyName { get; set; } = null!;
        public string PropertySymbol { get; set; } = null!;
        public int RequestId { get; set; }
        public string RequestReason { get; set; } = null!;
        public DateOnly DueDate { get; set; }
        /// <summary>
        /// AcceptedEmployeesCount is shown alongside EmployeesCount as the progress on the request.
        /// </summary>
        public int AcceptedEmployeesCount { get; set; }
        public int EmployeesCount { get; set; }
        public List<string> AppraisalTypes { get; set; }
        public EmployeeDTO Employee { get; set; } 
        /// <summary>
        /// This copies every field one to one into the DTO. The AppraisalTypes list and the
        /// Employee object are shared by reference, not copied.
        /// </summary>
        public MyAppraisalRequestDTO ToAppraisalRequestsDTO()
        {
            return new MyAppraisalRequestDTO()
            {
                PropertyId = this.PropertyId,
                PropertyName = this.PropertyName,
                PropertySymbol = this.PropertySymbol,
                RequestId = this.RequestId,
                RequestReason = this.RequestReason,
                DueDate = this.DueDate,
                AcceptedEmployeesCount = this.AcceptedEmployeesCount,
                EmployeesCount = this.EmployeesCount,
                Employee = this.Employee,
                AppraisalTypes = this.AppraisalTypes
            };
        }
    }
    /// <summary>
    /// The handler takes the query inside a QueryEnvelope and returns either the rows or an Error.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result< List<Data>, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly IReadOnlyRepository<Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<User> _userReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.Forms.Form> _formReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo; 
        /// <summary>
        /// GetClusterPreferences can return NotFound, and the handler has to deal with that
        /// failure.
        /// </summary>
        private readonly GetClusterPreferences _getClusterPreferences;

        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo, IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo, IReadOnlyRepository<Property> propertyReadRepo, IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo, IReadOnlyRepository<Employee> employeeReadRepo, IReadOnlyRepository<User> userReadRepo, IReadOnlyRepository<Domain.Forms.Form> formReadRepo, IReadOnlyRepository<Domain.Positions.Position> positionReadRepo, GetClusterPreferences getClusterPreferences)
        {
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _userReadRepo = userReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _formReadRepo = formReadRepo; 
            _positionReadRepo = positionReadRepo;
            _getClusterPreferences= getClusterPreferences; 
        }
    }
}
