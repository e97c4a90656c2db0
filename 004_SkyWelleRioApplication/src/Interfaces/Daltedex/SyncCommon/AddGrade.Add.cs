using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;

public partial class AddGrade
{
    /// <summary>
    /// Checks the grade, creates it under the next id of its property, queues it in the repository
    /// and links it to the listed positions; nothing is saved here.
    /// </summary>
    private Result<Grade, Error> Add(GradeInfo gradeInfo, bool isUseAlternateNames)
    {
        var canHandleResult = CanHandle(gradeInfo, isUseAlternateNames);
        if (canHandleResult.IsFailure)
            return canHandleResult.Error;

        var gradeId = _gradeRepo.GetNextId(g => g.GradeId, g => g.PropertyId == gradeInfo.PropertyId);

        var gradeResult = Grade.Factory.Create(gradeInfo.PropertyId, gradeId, gradeInfo.GradeName, gradeInfo.GradeNameAlternate, isUseAlternateNames);
        if (gradeResult.IsFailure)
            return gradeResult.Error;

        _gradeRepo.Add(gradeResult.Value);
        LinkGradePositions(gradeInfo, gradeResult.Value);
        return gradeResult.Value;
    }
}
