namespace Sky.NetCore.Web.Extensions;

/// <summary>
/// Marks a factory parameter whose value is taken from the query string.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public class FromQueryParameterAttribute : Attribute
{
}
