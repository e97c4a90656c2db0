using System.Collections.Generic;
using System.Text.Json.Serialization;
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Sky.WelleRio.Application.Persistence.Appraisals.Queries;
using Sky.WelleRio.Application.Shared;
using Sky.WelleRio.Domain;
using Sky.WelleRio.Domain.Appraisals.Entities;
using Sky.WelleRio.Domain.Appraisals.Services.Authorization;
using Sky.WelleRio.Domain.Grievances.Services;
using Sky.WelleRio.Domain.Shared.Services;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Exception.Http;
using Sky.NetCore.Localization;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    /// <summary>
    /// Container for the GetMyResultSections query.
    /// </summary>
    public static partial class GetMyResultSections
    {
        /// <summary>
        /// Handler for GetMyResultSections.
        /// </summary>
        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
        }
    }
}
