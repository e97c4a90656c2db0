/*
 * Deletes a property's form unless appraisals still refer to it. The nested Command carries the
 * property and form ids plus a display flag. The Handler receives the Command wrapped in a
 * CommandEnvelope and works in order: it reads cluster preferences, loads the form with its
 * sections, checks appraisals for references, and only then deletes the sections and removes the
 * form. Each failure comes back as an Error inside the Result rather than being thrown, and
 * success yields true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Domain.Forms.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Web.Extensions;

namespace Sky.WelleRio.Application.Forms.Commands
{
    public static class DeleteForm
    {
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id formId,  bool displayAlternateNames)
            {
                PropertyId = propertyId;
                FormId = formId;
                DisplayAlternateNames = displayAlternateNames;
            }

            public Id PropertyId { get; private set; }
            public Id FormId { get; private set; }
            public bool DisplayAlternateNames { get; private set; } = false;

            /// <summary>
            /// The constructor is private, so this factory is the only way to build a Command.
            /// </summary>
            public static Command Create(Id propertyId, Id formId, [FromQueryParameter] bool displayAlternateNames)
            {
                return new Command(propertyId, formId, displayAlternateNames);
            }
        }

        public sealed class Handler : 
            IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<Domain.Forms.Form> _formRepo;
            private readonly IReadOnlyRepository<Domain.Appraisals.Appraisal> _appraisalReadRepo;
            private readonly GetClusterPreferences _getClusterPreferences;

            public Handler(IRepository<Domain.Forms.Form> formRepo,
                IReadOnlyRepository<Domain.Appraisals.Appraisal> appraisalReadRepo,
                GetClusterPreferences getClusterPreferences)
            {
                _formRepo = formRepo;
                _appraisalReadRepo = appraisalReadRepo;
                _getClusterPreferences = getClusterPreferences;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request,
                CancellationToken cancellationToken)
            {
                var command = request.Command;
                var preferencesResult = _getClusterPreferences.GetData();
                // If preferences can't be read, the handler stops here, before touching any
                // repository, and passes that Error on unchanged.
                if (preferencesResult.IsFailure) return Task.FromResult((Result<bool, Error>)preferencesResult.Error);
                // Alternate names are used only when the caller asks for them and the cluster
                // allows them; a request of true with UseAlternateNames false gives false.
                var displayAlternateNames = command.DisplayAlternateNames && preferencesResult.Value.UseAlternateNames;

                var entityMaybe = _formRepo.Find(new FromPKSpecificationWithSections(command.PropertyId, command.FormId)).TryFirst();
                // The not-found key joins both ids with a hyphen; for example, property 7 and form
                // 12 give "7-12".
                if (entityMaybe.HasNoValue) return Task.FromResult((Result<bool, Error>)Error.NotFound("Form", "Form", $"{command.PropertyId}-{command.FormId}"));

                // A blank or whitespace alternate name falls back to FormName. The chosen name
                // appears only in the in-use error.
                var formName = displayAlternateNames && !string.IsNullOrWhiteSpace(entityMaybe.Value.FormNameAlternate) ? entityMaybe.Value.FormNameAlternate : entityMaybe.Value.FormName;
                // Any matching appraisal blocks deletion, so Take(3) only limits how many example
                // ids the error lists.
                var appraisalIds =
                    _appraisalReadRepo.GetAll()
                        .Where(x => x.PropertyId == command.PropertyId && x.FormId == command.FormId)
                        .Select(x => x.AppraisalId.ToString())
                        .Take(3)
                        .ToList();
                if (appraisalIds.Count > 0) return Task.FromResult((Result<bool, Error>)Error.InUse("Form", "Form", formName, "Appraisal", appraisalIds.ToArray()));

                // Sections, loaded by the specification above, are cleared on the entity before
                // the form itself is removed.
                entityMaybe.Value.DeleteFormSections();
                _formRepo.Remove(entityMaybe.Value);

                // All the work runs synchronously, so each result is wrapped with Task.FromResult.
                return Task.FromResult((Result<bool, Error>)true);
            }
        }
    }
}
