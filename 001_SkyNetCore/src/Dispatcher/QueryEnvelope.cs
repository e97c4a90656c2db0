/*
 * Wraps a query as a MediatR request whose response type is the query's own result type, TDataSet.
 */
using MediatR;
using Sky.NetCore.Model.Interfaces;

namespace Sky.NetCore.Dispatcher
{
    public class QueryEnvelope<TQuery, TDataSet> : IRequest<TDataSet>
        where TQuery : IQuery<TDataSet>
    {       
        public TQuery Query { get; }

        public QueryEnvelope(TQuery query)
        {
            Query = query;
        }      
    }
}
