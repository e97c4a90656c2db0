using System.Reflection;

namespace Sky.NetCore.Resources;

/// <summary>
/// The entries a type declares as its own public static fields, as read by the resource readers.
/// </summary>
internal static class StaticFieldReader
{
    private static readonly MethodInfo MemberwiseCloneMethod =
        typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    public static IEnumerable<T> GetAll<T>()
    {
        return typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)
            .Select(field => field.GetValue(null))
            .OfType<T>();
    }

    /// <summary>
    /// Localizes copies, so the shared static entries keep the names lookups match on.
    /// </summary>
    public static IEnumerable<T> GetAllLocalized<T>(string languageCulture, string alternateLanguageCulture) where T : ILocalizable
    {
        foreach (var item in GetAll<T>())
        {
            var copy = (T)MemberwiseCloneMethod.Invoke(item, null);
            copy.Localize(languageCulture, alternateLanguageCulture);
            yield return copy;
        }
    }
}
