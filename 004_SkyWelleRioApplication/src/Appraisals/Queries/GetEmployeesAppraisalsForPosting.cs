using CSharpFunctionalExtensions;
using MediatR;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.Appraisals.Contracts;
using Sky.WelleRio.Application.Appraisals.Queries.Common;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Appraisals.Queries;

public static class GetEmployeesAppraisalsForPosting
{
    /// <summary>
    /// Built only through Create, so callers supply all six values together. The handler answers
    /// with a list of Data or an Error rather than throwing.
    /// </summary>
    public sealed class Query : IQuery<Result<List<GetEmployeesAppraisalsForPosting.Data>, Error>>
    {
        private Query(Id propertyId, Id userId, Id adminUnitId, bool displayAlternateNames, string aWSAccessToken, string search)
        {
            PropertyId = propertyId;
            UserId = userId;
            AdminUnitId = adminUnitId;
            DisplayAlternateNames = displayAlternateNames;
            AWSAccessToken = aWSAccessToken;
            Search = search;
        }

        public Id PropertyId { get; set; }

        public Id UserId { get; set; }

        public Id AdminUnitId { get; set; }

        /// <summary>
        /// When true, alternate names are displayed instead of the default ones.
        /// </summary>
        public bool DisplayAlternateNames { get; set; }

        /// <summary>
        /// Only this property has a private setter, so the token cannot be replaced after creation
        /// while the other inputs can.
        /// </summary>
        public string AWSAccessToken { get; private set; }

        /// <summary>
        /// Free text matched against Data.SearchableText.
        /// </summary>
        public string Search { get; set; }

        public static Query Create(Id propertyId, Id userId, Id adminUnitId, bool displayAlternateNames, string aWSAccessToken, string search) =>
            new(propertyId, userId, adminUnitId, displayAlternateNames, aWSAccessToken, search);
    }

    public sealed class Data
    {
        public Data() { }

        public DateTime RequestedOn { get; set; }

        public string AppraisalTypeName { get; set; }

        public string RequestReason { get; set; }

        public string EmployeeNumber { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeePhotoKey { get; set; }

        public string EmployeePositionName { get; set; }

        public string EmployeeAdminUnitName { get; set; }

        /// <summary>
        /// Kept apart from OverallScore, which carries the rating name used in search and in the
        /// DTO.
        /// </summary>
        public double? RequestOverallScore { get; set; }

        public OverallScore OverallScore { get; set; }

        public Id RequestId { get; set; }

        /// <summary>
        /// Concatenates the displayed fields with no separator, so a search term can match across
        /// the boundary of two adjacent fields. A missing OverallScore adds nothing, and a null
        /// RequestOverallScore formats as an empty string.
        /// </summary>
        public string SearchableText() =>
            EmployeeName +
            EmployeeNumber +
            AppraisalTypeName +
            EmployeeAdminUnitName +
            EmployeePositionName +
            RequestReason +
            (OverallScore != null ? OverallScore.OverallRatingName : "") +
            RequestOverallScore.ToString() +
            DateOnly.FromDateTime(RequestedOn).ToString("d/M/yyyy");

        /// <summary>
        /// Drops RequestOverallScore and narrows RequestedOn to a date-only value, so the DTO has
        /// no time of day.
        /// </summary>
        public EmployeeAppraisalDTO ToEmployeeAppraisalsDTO() =>
            new()
            {
                AppraisalTypeName = AppraisalTypeName,
                EmployeeAdminUnitName = EmployeeAdminUnitName,
                EmployeeNumber = EmployeeNumber,
                EmployeeName = EmployeeName,
                EmployeePhotoKey = EmployeePhotoKey,
                EmployeePositionName = EmployeePositionName,
                RequestedOn = DateOnly.FromDateTime(RequestedOn),
                RequestReason = RequestReason,
                RequestId = (int)RequestId,
                OverallScore = OverallScore
            };
    }

    /// <summary>
    /// Handles the query wrapped in a QueryEnvelope and returns the same result type as the query.
    /// Every dependency is a read-only repository or a query helper, so this handler does not write
    /// data.
    /// </summary>
    public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<GetEmployeesAppraisalsForPosting.Data>, Error>>, Result<List<GetEmployeesAppraisalsForPosting.Data>, Error>>
    {
        private readonly IReadOnlyRepository<Appraisal> _appraisalReadRepo;
        private readonly IReadOnlyRepository<Form> _formReadRepo;
        private readonly IReadOnlyRepository<AppraisalType> _appraisalTypeReadRepo;
        private readonly IReadOnlyRepository<AppraisalRequest> _appraisalRequestReadRepo;
        private readonly IReadOnlyRepository<Employee> _employeeReadRepo;
        private readonly IReadOnlyRepository<Domain.Positions.Position> _positionReadRepo;
        private readonly IReadOnlyRepository<RatingScaleScore> _ratingScaleScoreReadRepo;
        private readonly IReadOnlyRepository<Domain.Users.User> _userReadRepo;
        private readonly IReadOnlyRepository<Domain.AdminUnits.AdminUnit> _adminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Users.UserRole> _userRoleReadRepo;
        private readonly IReadOnlyRepository<Domain.Roles.RoleAdminUnit> _roleAdminUnitReadRepo;
        private readonly IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
        private readonly IReadOnlyRepository<OverallRating> _overallRatingReadRepo;
        private readonly GetClusterPreferences _getClusterPreferences;
        private readonly GetOverallScore _getOverallScore;

        /// <summary>
        /// Every repository and helper comes from dependency injection.
        /// </summary>
        public Handler(IReadOnlyRepository<Appraisal> appraisalReadRepo,
            IReadOnlyRepository<Form> formReadRepo,
            IReadOnlyRepository<AppraisalType> appraisalTypeReadRepo,
            IReadOnlyRepository<AppraisalRequest> appraisalRequestReadRepo,
            IReadOnlyRepository<Employee> employeeReadRepo,
            IReadOnlyRepository<Domain.Users.UserRole> userRoleReadRepo,
            IReadOnlyRepository<Domain.Roles.RoleAdminUnit> roleAdminUnitReadRepo,
            IReadOnlyRepository<Domain.Positions.Position> positionReadRepo,
            IReadOnlyRepository<Domain.AdminUnits.AdminUnit> adminUnitReadRepo,
            IReadOnlyRepository<Domain.Users.User> userReadRepo,
            IReadOnlyRepository<RatingScaleScore> ratingScaleScoreReadRepo,
            IReadOnlyRepository<OverallRating> overallRatingReadRepo,
            IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
            GetOverallScore getOverallScore,
            GetClusterPreferences getClusterPreferences)
        {
            _roleAdminUnitReadRepo = roleAdminUnitReadRepo;
            _appraisalReadRepo = appraisalReadRepo;
            _appraisalRequestReadRepo = appraisalRequestReadRepo;
            _employeeReadRepo = employeeReadRepo;
            _positionReadRepo = positionReadRepo;
            _adminUnitReadRepo = adminUnitReadRepo;
            _userReadRepo = userReadRepo;
            _formReadRepo = formReadRepo;
            _appraisalTypeReadRepo = appraisalTypeReadRepo;
            _userRoleReadRepo = userRoleReadRepo;
            _ratingScaleScoreReadRepo = ratingScaleScoreReadRepo;
            _propertyReadRepo = propertyReadRepo;
            _overallRatingReadRepo = overallRatingReadRepo;
            _getOverallScore = getOverallScore;
            _getClusterPreferences = getClusterPreferences;
        }
    }
}
