namespace Sky.NetCore.Model.Attributes;

/// <summary>
/// Marks a string parameter that holds a culture code, such as "en" or "ar".
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public class CultureAttribute : Attribute
{
}

/// <summary>
/// Marks a string parameter that holds a language code.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public class LanguageStringAttribute : Attribute
{
}
