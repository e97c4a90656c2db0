/*
 * Holds a private, property-only shape inside the query handler, carrying four Id values and a
 * name string that only that handler's code can create or read.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Resources;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Text.Json.Serialization;

namespace Sky.WelleRio.Application.Appraisals.Queries
{
    public static partial class GetMyResultSections
    {
        public sealed partial class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>,
            Result<List<Data>, Error>>
        {
            /// <summary>
            /// Being private and nested, it is visible only within Handler and has no behaviour
            /// beyond its settable properties.
            /// </summary>
            private class AppraiserDTO
            {
                /// <summary>
                /// Every property starts as null, so any value left unassigned stays null and
                /// callers must allow for that.
                /// </summary>
                public Id PropertyId { get; set; } = null;
                public Id AppraisalId { get; set; } = null;
                public Id AppraisalTypeId { get; set; } = null;
                public Id AppraiserUserId { get; set; } = null;
                public string AppraiserName { get; set; } = null;
            }
        }
    }
}
