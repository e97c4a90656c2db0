using System.Linq.Expressions;

namespace Sky.NetCore.Repository.Helper;

/// <summary>
/// A list of conditions that an entity meets only when it meets them all; it converts to the one
/// predicate that IQueryable.Where takes (x => true for an empty list).
/// </summary>
public class IdentitySpecification<T>
{
    private readonly IEnumerable<Expression<Func<T, bool>>> _specifications;

    public IdentitySpecification(IEnumerable<Expression<Func<T, bool>>> specifications)
    {
        _specifications = specifications;
    }

    public static implicit operator Expression<Func<T, bool>>(IdentitySpecification<T> specification)
    {
        var parameter = Expression.Parameter(typeof(T), "x");
        Expression body = Expression.Constant(true);
        foreach (var condition in specification._specifications)
        {
            var conditionBody = new ParameterReplacer(condition.Parameters[0], parameter).Visit(condition.Body);
            body = body is ConstantExpression ? conditionBody : Expression.AndAlso(body, conditionBody);
        }
        return Expression.Lambda<Func<T, bool>>(body, parameter);
    }

    private class ParameterReplacer : ExpressionVisitor
    {
        private readonly ParameterExpression _from;
        private readonly ParameterExpression _to;

        public ParameterReplacer(ParameterExpression from, ParameterExpression to)
        {
            _from = from;
            _to = to;
        }

        protected override Expression VisitParameter(ParameterExpression node) => node == _from ? _to : node;
    }
}
