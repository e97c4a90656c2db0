namespace Sky.WelleRio.Resources.Localization;

/// <summary>
/// Marks the assembly that holds the resources, among them the embedded
/// Sky.WelleRio.Resources.Xml.Countries.xml.
/// </summary>
public class Localization
{
}
