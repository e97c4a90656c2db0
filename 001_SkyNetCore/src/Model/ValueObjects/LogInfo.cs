/*
 * Audit stamps recording which user acted and when. LogInfo holds the user Id and the time, and
 * LogInfoDetails adds the user's name and an optional alternate name. Both Create methods reject
 * non-positive user ids and default the time to the current UTC time.
 */
using System;
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Model.ValueObjects;

[Owned]
public class LogInfo : ValueObject {
    private LogInfo() { }

    private LogInfo(Id userId, DateTime onDate ) {
        ByUserId = userId;
        OnDate = onDate;
    }

    public Id ByUserId { get; private set; }
    public DateTime OnDate { get; private set; }

    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return ByUserId;
        yield return OnDate;
    }

    public static Result<LogInfo, Error> Create(Id userId, DateTime? onDate = null) {
        // userId is compared as an int through Id's implicit conversion.
        if (userId <= 0) return Sky.NetCore.Exception.Error.IdInvalid("ByUserId",userId);

        // A supplied time is kept as given, with no conversion to UTC.
        if (!onDate.HasValue) onDate = DateTime.UtcNow;
        return new LogInfo(userId,onDate.Value);
    }

    public override string ToString() => $"By: {ByUserId} - On: {OnDate}";

}

[Owned]
public class LogInfoDetails : ValueObject {
    private LogInfoDetails() { }

    private LogInfoDetails(Id userId, string userName, string userNameAlternate, DateTime onDate ) {
        ByUserId = userId;
        OnDate = onDate;
        UserName = userName;
        UserNameAlternate = userNameAlternate;
    }

    public Id ByUserId { get; private set; }
    public DateTime OnDate { get; private set; }
    public string UserName { get; }
    public string UserNameAlternate { get; }


    protected override IEnumerable<IComparable> GetEqualityComponents() {
        yield return ByUserId;
        yield return OnDate;
        yield return UserName;
        // A null alternate name is left out of the components, so it only affects equality when
        // present.
        if(UserNameAlternate != null) yield return UserNameAlternate;
    }

    public static Result<LogInfoDetails, Error> Create(Id userId, string UserName, string UserNameAlternate, DateTime? onDate = null) {
        if (userId <= 0) return Sky.NetCore.Exception.Error.IdInvalid("ByUserId",userId);
        // UserName is required, while UserNameAlternate may be null or empty.
        if (string.IsNullOrWhiteSpace(UserName)) return Sky.NetCore.Exception.Error.ValueRequired("UserName");
        if (!onDate.HasValue) onDate = DateTime.UtcNow;
        return new LogInfoDetails(userId, UserName, UserNameAlternate, onDate.Value);
    }

    public override string ToString() => $"By: {UserName} - On: {OnDate}";

}
