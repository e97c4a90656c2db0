/*
 * Returns the actor's own appraisal result sections. It loads the appraisal, checks the actor is
 * its employee, loads the actor's current position, then fetches results for that job within the
 * appraisal's school and academic year. Failed lookups and checks return early as error results
 * rather than throwing.
 */
using System.Linq.Expressions;
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json;
using Sky.WelleRio.Application.Reports.Queries;
using Sky.WelleRio.Application.Services;
using Sky.WelleRio.Application.Users;
using Sky.WelleRio.Domain.Aggregates.AppraisalAggregate;
using Sky.WelleRio.Domain.Aggregates.UserAggregate;
using Sky.WelleRio.Domain.ReadModels.Appraisals;
using Sky.WelleRio.Resources;
using Sky.NetCore.FileStorage;
using Sky.NetCore.Model.ValueObjects;
using Appraisal = Sky.WelleRio.Domain.Entities.Appraisal;
using Error = Sky.NetCore.Exception.Error;
using Sky.NetCore.Dispatcher;
using DispatchResult = Sky.WelleRio.Application.Common.Dispatcher.Result;


namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetMyResultSections
    {
        public sealed partial class Handler :
            IRequestHandler<
                QueryEnvelope<Query, Result<List<Data>, Error>>,
                Result<List<Data>, Error>
            >
        {
            public async Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {
                var appraisal = await appraisalQueries.ReadByIdAsync(request.Body.AppraisalId, cancellationToken);
                if (appraisal == null) return DispatchResult.NotFound(Messages.AppraisalNotFound);

                // Only the employee being appraised may read these results, and any other actor is
                // refused before their position is read.
                if (appraisal.EmployeeID != request.Body.ActorId) return DispatchResult.Unauthorized(Messages.Unauthorized);

                var userPosition = await userQueries.ReadCurrentByIDAsync(request.Body.ActorId, cancellationToken);
                // Without a current position there is no job to look results up by.
                if (userPosition == null) return DispatchResult.NotFound(Messages.AppraisalNotFound);



                // The key joins school and academic year with a dot, so SchoolID 12 and
                // AcademicYearID 7 give "12.7".
                var result = await appraisalQueries.ReadResultByJobIDAsync(new Id($"{appraisal.SchoolID}.{appraisal.AcademicYearID}"), userPosition.JobID, request.Body.ActorId, cancellationToken);

                return Result.Success(result);
            }

        }
    }
}
