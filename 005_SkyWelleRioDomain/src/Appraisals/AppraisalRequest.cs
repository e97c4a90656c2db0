/*
 * Groups the appraisals raised by one appraisal request and drives them through batch state
 * changes per appraisee. Review, Accept and Cancel each select one employee's appraisals and check
 * that every one is in an allowed state. Only then do they hand each appraisal to the state object
 * from GetAppraisalState, stopping at the first failure. CancelRemainingAppraisals does the same
 * for all appraisals without the state check, and CalculateRequestOverallScore combines selected
 * appraisals into a weight-averaged score. Only the requesting user may cancel.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.ComponentModel.DataAnnotations;

namespace Sky.WelleRio.Domain.Appraisals;

public class AppraisalRequest : AggregateRoot
{
    private AppraisalRequest() { }
    private readonly List<Appraisal> appraisals = new List<Appraisal>();
    private AppraisalRequest(Sky.NetCore.Model.ValueObjects.Id propertyId, Sky.NetCore.Model.ValueObjects.Id requestId, Sky.NetCore.Model.ValueObjects.Id requestedByUserId, string requestReason)
    {
        PropertyId = propertyId;
        RequestId = requestId;
        RequestedByUserId = requestedByUserId;
        // The request time is taken from the UTC clock when the object is built; it is not passed
        // in.
        RequestedOn = DateTime.UtcNow;
        RequestReason = requestReason;
    }

    public Sky.NetCore.Model.ValueObjects.Id PropertyId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id RequestId { get; private set; } = default!;
    public Sky.NetCore.Model.ValueObjects.Id RequestedByUserId { get; private set; } = default!;
    public DateTime RequestedOn { get; private set; } = default!;

    /// <summary>
    /// The length limit is only an annotation; Factory.Create checks for blank text but not for
    /// length.
    /// </summary>
    [MaxLength(50)]
    public string RequestReason { get; private set; } = default!;

    /// <summary>
    /// Returns a fresh copy of the backing list on every read, so callers cannot add or remove
    /// appraisals through it.
    /// </summary>
    public virtual IReadOnlyList<Appraisal> Appraisals => appraisals.ToList();

    public Result<bool, Error> Review(string appraiseeEmployeeNumber)
    {
        var employeeAppraisals = appraisals.Where(a => a.EmployeeNumber == appraiseeEmployeeNumber).ToList();

        if (!employeeAppraisals.Any())
        {
            return Error.NotFound("Appraisal", "Appraisal");
        }

        // All appraisals are checked before any transition, so one appraisal in the wrong state
        // blocks the whole batch. The error names the first offender's state and its "propertyId -
        // appraisalId".
        Maybe<Appraisal> invalidAppraisal = employeeAppraisals.Where(a => a.StateId != AppraisalState.Assessed.StateId).TryFirst();

        if (invalidAppraisal.HasValue)
        {
            return Appraisal.InvalidAction(invalidAppraisal.Value.StateId!, $"{invalidAppraisal.Value.PropertyId} - {invalidAppraisal.Value.AppraisalId}");
        }

        foreach (Appraisal appraisal in employeeAppraisals)
        {
            IAppraisalState appraisalState = appraisal.GetAppraisalState();
            // A failure from a state's own Review ends the loop, with earlier appraisals already
            // moved on.
            var result = appraisalState.Review(appraisal);
            if (result.IsFailure)
            {
                return result.Error;
            }
        }
        return true;
    }

    public Result<bool, Error> Accept(string appraiseeEmployeeNumber)
    {
        var employeeAppraisals = appraisals.Where(a => a.EmployeeNumber == appraiseeEmployeeNumber).ToList();

        if (!employeeAppraisals.Any())
        {
            return Error.NotFound("Appraisal", "Appraisal");
        }

        Maybe<Appraisal> invalidAppraisal = employeeAppraisals.Where(a => a.StateId != AppraisalState.Reviewed.StateId).TryFirst();

        if (invalidAppraisal.HasValue)
        {
            return Appraisal.InvalidAction(invalidAppraisal.Value.StateId!, $"{invalidAppraisal.Value.PropertyId} - {invalidAppraisal.Value.AppraisalId}");
        }

        foreach (Appraisal appraisal in employeeAppraisals)
        {
            IAppraisalState appraisalState = appraisal.GetAppraisalState();
            var result = appraisalState.Accept(appraisal);
            if (result.IsFailure)
            {
                return result.Error;
            }
        }
        return true;
    }

    public Result<bool, Error> Cancel(string appraiseeEmployeeNumber, Sky.NetCore.Model.ValueObjects.Id canceledByUserId)
    {
        var employeeAppraisals = appraisals.Where(a => a.EmployeeNumber == appraiseeEmployeeNumber).ToList();

        if (!employeeAppraisals.Any())
        {
            return Error.NotFound("Appraisal", "Appraisal");
        }

        // The state check runs before the requester check, so a different user asking to cancel a
        // reviewed appraisal gets the state error.
        Maybe<Appraisal> invalidAppraisal = employeeAppraisals.Where(a => a.StateId != AppraisalState.Assigned.StateId &&
            a.StateId != AppraisalState.Assessed.StateId).TryFirst();

        if (invalidAppraisal.HasValue)
        {
            return Appraisal.InvalidAction(invalidAppraisal.Value.StateId!, $"{invalidAppraisal.Value.PropertyId} - {invalidAppraisal.Value.AppraisalId}");
        }

        if (canceledByUserId != RequestedByUserId)
        {
            return Appraisal.AppraisalRequestedByAnotherRequester();
        }

        var appraisalsToBeCanceled = employeeAppraisals.Where(appraisal => appraisal.StateId == AppraisalState.Assigned.StateId || appraisal.StateId == AppraisalState.Assessed.StateId);

        foreach (Appraisal appraisal in appraisalsToBeCanceled)
        {
            IAppraisalState appraisalState = appraisal.GetAppraisalState();
            // Assigned appraisals are canceled, while Assessed ones are discarded through the
            // state object.
            var result = appraisal.StateId == AppraisalState.Assigned.StateId ? appraisalState.Cancel(appraisal, canceledByUserId) : appraisalState.Discard(appraisal, canceledByUserId);
            if (result.IsFailure)
            {
                return result.Error;
            }
        }
        return true;
    }

    public Result<bool, Error> CancelRemainingAppraisals(Sky.NetCore.Model.ValueObjects.Id canceledByUserId)
    {
        if (canceledByUserId != RequestedByUserId)
        {
            return Appraisal.AppraisalRequestedByAnotherRequester();
        }

        // Appraisals in any other state are skipped, and an empty match still returns true.
        var appraisalsToBeCanceled = appraisals.Where(appraisal => appraisal.StateId == AppraisalState.Assigned.StateId || appraisal.StateId == AppraisalState.Assessed.StateId);

        foreach (Appraisal appraisal in appraisalsToBeCanceled)
        {
            IAppraisalState appraisalState = appraisal.GetAppraisalState();
            var result = appraisal.StateId == AppraisalState.Assigned.StateId ? appraisalState.Cancel(appraisal, canceledByUserId) : appraisalState.Discard(appraisal, canceledByUserId);
            if (result.IsFailure)
            {
                return result.Error;
            }
        }
        return true;
    }

    public decimal? CalculateRequestOverallScore(string employeeNumber, List<Sky.NetCore.Model.ValueObjects.Id> appraisalIds)
    {
        decimal? result = default!;
        // Assigned appraisals and those whose ids are not in appraisalIds are left out of the
        // average.
        var employeeAppraisals = Appraisals.Where(a => a.EmployeeNumber == employeeNumber && a.StateId != AppraisalState.Assigned.StateId && appraisalIds.Contains(a.AppraisalId)).ToList();
        // If every selected appraisal lacks a score, the result is null; an empty selection also
        // ends as null through result's default.
        if (employeeAppraisals.Count >= 1 && employeeAppraisals.All(a => !a.OverallScore.HasValue))
        {
            return default;
        }

        if (employeeAppraisals.Count > 0)
        {
            decimal denominator = employeeAppraisals.Sum(a => a.Weight);
            // Sum over nullable decimals skips nulls, so an unscored appraisal adds its weight to
            // the denominator but nothing to the numerator. Example: scores 80 and 60 with weights
            // 2 and 1 give 220 / 3 ≈ 73.33; with the 60 missing, the result is 160 / 3 ≈ 53.33.
            decimal? numerator = employeeAppraisals.Sum(a => a.OverallScore * a.Weight);
            // A total weight of zero or below returns the numerator itself instead of dividing.
            result = denominator > 0 ? numerator / denominator : numerator;
        }
        return result;
    }

    public void DeleteEmployeeAppraisals(string employeeNumber)
    {
        // Iterates a copy taken from Appraisals, which lets the loop remove items from the backing
        // list without disturbing the enumeration.
        var employeeAppraisals = Appraisals.Where(a => a.EmployeeNumber == employeeNumber).ToList();
        if (employeeAppraisals.Count() == 0)
            return;

        foreach (var employeeAppraisal in employeeAppraisals)
        {
            appraisals.Remove(employeeAppraisal);
        }
    }

    public static class Factory
    {
        public static Result<AppraisalRequest, Error> Create(Sky.NetCore.Model.ValueObjects.Id propertyId, Sky.NetCore.Model.ValueObjects.Id requestId, Sky.NetCore.Model.ValueObjects.Id requestedByUserId,
            string requestReason)
        {
            // Null, empty or whitespace-only reasons are refused with a ValueRequired error naming
            // RequestReason.
            if (string.IsNullOrWhiteSpace(requestReason))
            {
                return Error.ValueRequired(nameof(RequestReason));
            }
            return new AppraisalRequest(propertyId, requestId, requestedByUserId, requestReason);
        }
    }
}
