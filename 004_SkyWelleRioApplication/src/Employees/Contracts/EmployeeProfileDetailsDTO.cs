/*
 * Read model for one employee's profile: the main personal and job details, including the
 * collections the employee belongs to, together with recent appraisals grouped under a year label.
 */
using System;
using System.Collections.Generic;
using Sky.WelleRio.Application.Appraisals.Contracts;

namespace Sky.WelleRio.Application.Employees.Contracts
{
    public class EmployeeProfileDetailsDTO
    {
        public EmployeeMainDetails MainDetails { get; set; } = null!;
        public List<LastAppraisals> LastAppraisals { get; set; } = [];
    }

    /// <summary>
    /// The name is kept as four main parts and four alternate parts, each optional; JoiningDate is
    /// always present while TerminationDate is null when none is set.
    /// </summary>
    public class EmployeeMainDetails
    {
        public string EmployeeNumber { get; set; } = null!;
        public string? EmployeeName1 { get; set; }
        public string? EmployeeName2 { get; set; }
        public string? EmployeeName3 { get; set; }
        public string? EmployeeName4 { get; set; }
        public string? EmployeeNameAlternate1 { get; set; }
        public string? EmployeeNameAlternate2 { get; set; }
        public string? EmployeeNameAlternate3 { get; set; }
        public string? EmployeeNameAlternate4 { get; set; }
        public string? EmployeePhotoKey { get; set; }
        public string? EmployeeTypeName { get; set; }
        public string? AdminUnitName { get; set; }
        public string? PositionName { get; set; }
        public string? GradeName { get; set; }
        public DateOnly JoiningDate { get; set; }
        public DateOnly? TerminationDate { get; set; }
        public string? GenderName { get; set; }
        public string? NationalityName { get; set; }
        public string? BusinessEmail { get; set; }
        public string? MobileNumber { get; set; }
        public List<Collection> EmployeeCollections { get; set; } = [];
        public EmployeeState EmployeeState { get; set; }
    }

    /// <summary>
    /// Groups appraisals under a year held as text, which may be null.
    /// </summary>
    public class LastAppraisals
    {
        public string? Year { get; set; }
        public List<Appraisal> Appraisals { get; set; } = [];
    }

    /// <summary>
    /// One appraisal entry identified by its request id, with its reason, type text and overall
    /// score.
    /// </summary>
    public class Appraisal
    {
        public int RequestId { get; set; }
        public string? Reason { get; set; }
        public string? Type { get; set; } = null!;
        public OverallScore OverallScore { get; set; }
    }

    /// <summary>
    /// Same shape as EmployeeCollectionsBasicDetailsDTO, used inside the profile for the employee's
    /// collections.
    /// </summary>
    public class Collection
    {
        public int CollectionId { get; set; }
        public string? CollectionName { get; set; } = null!;
    }
}
