namespace Sky.NetCore.Attributes;

/// <summary>
/// The text code an enum member stands for, e.g. on the wire or in the database.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class StringValueAttribute : Attribute
{
    public StringValueAttribute(string value)
    {
        Value = value;
    }

    public string Value { get; }
}
