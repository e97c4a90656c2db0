/*
 * Contract for one state of an appraisal. Each operation receives the appraisal it acts on, plus
 * any user ids involved, and reports success or an Error through a Result.
 */
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Error = Sky.NetCore.Exception.Error;

namespace Sky.WelleRio.Domain.Appraisals;

public interface IAppraisalState
{
    /// <summary>
    /// The appraiserUserId names the user to whom the appraisal is reassigned.
    /// </summary>
    public Result<bool, Error> Reassign(Appraisal appraisal, Id appraiserUserId);
    public Result<bool, Error> Assess(Appraisal appraisal);
    public Result<bool, Error> Review(Appraisal appraisal);

    public Result<bool, Error> Accept(Appraisal appraisal);
    public Result<bool, Error> Post(Appraisal appraisal, Id postedByUserId);
    public Result<bool, Error> SendBack(Appraisal appraisal, Id toUserId, Id byUserId);

    public Result<bool, Error> Discard(Appraisal appraisal, Id discardedByUserId);
    public Result<bool, Error> Cancel(Appraisal appraisal, Id canceledByUserId);
}
