using System.IO;
using System.Xml.Serialization;
using CSharpFunctionalExtensions;
using Sky.NetCore.Exception;

namespace Sky.WelleRio.Infrastructure;

/// <summary>
/// The database settings of wwwroot/App_Data/Config.xml: a root element Config with the elements
/// ConnectionString and DatabaseEngine (MSSQLSERVER or MYSQL).
/// </summary>
public class Config
{
    public string ConnectionString { get; set; }
    public string DatabaseEngine { get; set; }

    /// <summary>
    /// A file that is not a Config document gives a failure, which the context answers by falling
    /// back to the app settings.
    /// </summary>
    public static Result<Config, Error> Deserialize(string xml)
    {
        try
        {
            using var reader = new StringReader(xml);
            return (Config)new XmlSerializer(typeof(Config)).Deserialize(reader);
        }
        catch (System.Exception e)
        {
            return new Error(e);
        }
    }
}
