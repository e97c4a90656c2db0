// Stand-in for NinjaNye.SearchExtensions (not served here): Search(...).Containing(...) filters a query
// to the rows where any selected string property contains any of the terms.
using System.Linq.Expressions;

namespace NinjaNye.SearchExtensions;

public static class SearchExtensions
{
    public static QueryableStringSearch<T> Search<T>(this IQueryable<T> source, params Expression<Func<T, string>>[] properties)
        => new(source, properties);
}

/// <summary>
/// Unlike the library's search type, which is itself a query, this one yields rows only through
/// Containing.
/// </summary>
public class QueryableStringSearch<T>
{
    private readonly IQueryable<T> _source;
    private readonly Expression<Func<T, string>>[] _properties;

    public QueryableStringSearch(IQueryable<T> source, Expression<Func<T, string>>[] properties)
    {
        _source = source;
        _properties = properties;
    }

    public IQueryable<T> Containing(params string[] terms)
    {
        var parameter = Expression.Parameter(typeof(T), "x");
        var contains = typeof(string).GetMethod(nameof(string.Contains), new[] { typeof(string) })!;
        Expression body = null;
        foreach (var property in _properties)
        {
            var value = new ParameterReplacer(property.Parameters[0], parameter).Visit(property.Body);
            foreach (var term in terms.Where(t => t != null))
            {
                Expression match = Expression.AndAlso(
                    Expression.NotEqual(value, Expression.Constant(null, typeof(string))),
                    Expression.Call(value, contains, Expression.Constant(term)));
                body = body == null ? match : Expression.OrElse(body, match);
            }
        }
        return body == null ? _source : _source.Where(Expression.Lambda<Func<T, bool>>(body, parameter));
    }

    private class ParameterReplacer : ExpressionVisitor
    {
        private readonly ParameterExpression _from, _to;
        public ParameterReplacer(ParameterExpression from, ParameterExpression to) { _from = from; _to = to; }
        protected override Expression VisitParameter(ParameterExpression node) => node == _from ? _to : node;
    }
}
