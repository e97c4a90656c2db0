/*
 * Carries a connection string and a database engine for a migration. Validation requires a
 * non-empty string and an engine that is a defined, non-default DatabaseEngineEnum value, stopping
 * each rule at its first failure.
 */
using CSharpFunctionalExtensions;
using FluentValidation;

namespace Sky.WelleRio.Application.Migrations.Contracts
{
    public class MigrationRequest
    {
        public string ConnectionString { get; set; } = null;
        public DatabaseEngineEnum DatabaseEngine { get; set; }
    }

    public class MigrationRequestValidator : AbstractValidator<MigrationRequest>
    {
        public MigrationRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x).NotEmpty();

            RuleFor(x => x.ConnectionString).NotEmpty();
            RuleFor(x => x.DatabaseEngine).NotEmpty().IsInEnum();

        }
    }
}
