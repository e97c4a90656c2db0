/*
 * Database engines, each with a lower-case Description name, numbered 1 and 2.
 */
using System.ComponentModel;

namespace Sky.WelleRio.Application.Migrations.Contracts
{
    public enum DatabaseEngineEnum
    {
        [Description("mysql")]
        MYSQL = 1,

        [Description("sqlServer")]
        SQLSERVER = 2
    }
}
