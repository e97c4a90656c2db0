using CSharpFunctionalExtensions;
using Sky.WelleRio.Application.Interfaces.DTO;
using Sky.WelleRio.Domain.Grades;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Application.Interfaces.Daltedex.SyncEvents
{
    public static partial class GradeAddedEvent
    {
        public sealed partial class Handler
        {
            /// <summary>
            /// Reads the cluster's alternate-names setting, checks the names, creates the grade
            /// under the next id of its property, queues it and links it to the listed positions;
            /// nothing is saved here.
            /// </summary>
            private Result<Grade, Error> Handle(GradeInfo gradeInfo)
            {
                var preferences = _getClusterPreferences.GetData();
                if (preferences.IsFailure)
                    return preferences.Error;

                var isUseAlternateNames = preferences.Value.UseAlternateNames;

                var canHandleResult = CanHandle(gradeInfo, isUseAlternateNames);
                if (canHandleResult.IsFailure)
                    return canHandleResult.Error;

                var gradeId = _gradeRepo.GetNextId(g => g.GradeId, g => g.PropertyId == gradeInfo.PropertyId);

                var grade = Grade.Factory.Create(gradeInfo.PropertyId, gradeId, gradeInfo.GradeName, gradeInfo.GradeNameAlternate, isUseAlternateNames);
                if (grade.IsFailure)
                    return grade.Error;

                _gradeRepo.Add(grade.Value);
                LinkGradePositions(gradeInfo, grade.Value);
                return grade.Value;
            }
        }
    }
}
