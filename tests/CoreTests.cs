/*
 * Checks two core behaviours that need no database: finding an Enumeration by id or by value, with
 * a failure for unknown ones, and an Error surviving Serialize then Deserialize.
 */
using Sky.NetCore.Database;
using Xunit;
using Sky.NetCore.Exception;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Tests;

public class CoreTests
{
    [Fact]
    public void Enumeration_is_found_by_id_and_by_name_and_an_unknown_one_is_refused()
    {
        // Assert.Same shows that lookup returns the static instance itself, not a copy.
        Assert.Same(DatabaseEngine.MYSQL, Enumeration.Create<DatabaseEngine>(2).Value);
        Assert.Same(DatabaseEngine.MSSQL_SERVER, Enumeration.Create<DatabaseEngine>("MSSQLSERVER").Value);

        var unknown = Enumeration.Create<DatabaseEngine>(9);
        Assert.True(unknown.IsFailure);
        Assert.Equal("Invalid DatabaseEngine. Id: 9", unknown.Error.Message);
        Assert.Equal("Invalid DatabaseEngine. Value: mysql", Enumeration.Create<DatabaseEngine>("mysql").Error.Message);
    }

    [Fact]
    public void Error_keeps_its_message_through_serialize_and_deserialize()
    {
        var error = Error.CollectionTooSmall("Items", 1, 0);

        var roundTrip = Error.Deserialize(error.Serialize());

        // The message is rebuilt from the arguments 1 and 0 after the round trip.
        Assert.Equal("List must contain at least 1 items. It contains 0 item(s)", roundTrip.Message);
        Assert.Equal(error.Source, roundTrip.Source);
    }
}
