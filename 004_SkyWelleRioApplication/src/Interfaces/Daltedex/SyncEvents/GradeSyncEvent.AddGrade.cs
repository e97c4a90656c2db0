/*
 * Adds a grade for a sync message, with the alternate-names flag supplied by the caller. Both a
 * factory failure and a position-link failure come back as the Error of the Result.
 */
using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class GradeSyncEvent
    {
        public sealed partial class Handler
        {
            /// <summary>
            /// Creates the grade under the next id of its property, queues it and links it to the
            /// listed positions; nothing is saved here.
            /// </summary>
            private Result<Domain.Grades.Grade, Error> AddGrade(GradeInfo gradeInfo, bool isUseAlternateNames)
            {
                var gradeId = _gradeRepo.GetNextId(g => g.GradeId, g => g.PropertyId == gradeInfo.PropertyId);

                var grade = Domain.Grades.Grade.Factory.Create(gradeInfo.PropertyId, gradeId, gradeInfo.GradeName, gradeInfo.GradeNameAlternate, isUseAlternateNames);
                if (grade.IsFailure)
                    return grade.Error;

                _gradeRepo.Add(grade.Value);

                // A null or empty PositionIds list skips linking, so a grade with no positions is
                // still returned as a success.
                if (gradeInfo.PositionIds != null && gradeInfo.PositionIds.Count > 0)
                {
                    var linkResult = LinkPositionGrades(grade.Value.GradeId, gradeInfo);
                    // Linking runs after the grade was passed to Add, and returning this error
                    // does not undo that call.
                    if (linkResult.IsFailure)
                        return linkResult.Error;
                }

                return grade.Value;
            }
        }
    }
}
