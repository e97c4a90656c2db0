/*
 * Returns each time zone known to the host system as an id and display-name pair. This is the same
 * set whose Ids GetPropertyById matches a stored TimeZoneID against. The query has no parameters
 * and the handler has no dependencies, so the handler always returns a success result.
 */
using MediatR;
using Sky.WelleRio.Application.Clusters.Commands;
using Sky.WelleRio.Application.Properties.Contracts;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Repository.Interfaces;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata;
using System.Threading;
using System.Threading.Tasks;

namespace Sky.WelleRio.Application.Properties.Queries
{
    public static class GetTimeZones
    {
        /// <summary>
        /// Has no parameters and can only be built through Create.
        /// </summary>
        public sealed class Query : IQuery<Result<List<Data>, Error>>
        {
            private Query()
            {
            }

            public static Query Create()
            {
                return new Query();
            }
        }

        public sealed class Data
        {
            public string TimeZoneId { get; set; } = null!;
            public string TimeZoneName { get; set; }= null! ;

            public TimeZoneDTO ToTimeZoneDTO()
            {
                return new TimeZoneDTO
                {
                    TimeZoneId = TimeZoneId,
                    TimeZoneName = TimeZoneName
                };
            }
        }

        public sealed class Handler
                : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
        {
            public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request, CancellationToken cancellationToken)
            {

                // Keeps the order in which GetSystemTimeZones returns the zones, with no sorting
                // or filtering. The list depends on the time zone data of the host that runs the
                // code.
                var result =  TimeZoneInfo.GetSystemTimeZones().Select(t => new Data
                {
                    TimeZoneId = t.Id,
                    TimeZoneName = t.DisplayName
                }).ToList();

                return Task.FromResult(Result.Success<List<Data>, Error>(result));
            }
        }
    }
}
