/*
 * Assigns a category to each competency of a property that has none yet. The handler loads the
 * property's competencies through a specification, keeps those whose CategoryId is null and calls
 * LinkWithCategory on each with the command's category. Competencies that already have a category
 * are left unchanged. It returns true even when no competency matched.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Sky.WelleRio.Domain.Competencies;
using Sky.WelleRio.Domain.Competencies.Specifications;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;

namespace Sky.WelleRio.Application.Competencies.Commands
{
    public static class LinkCompetenciesWithCategory
    {
        /// <summary>
        /// Request naming the property whose uncategorised competencies are linked, and the
        /// category to link them to.
        /// </summary>
        public sealed class Command : ICommand<Result<bool, Error>>
        {
            private Command(Id propertyId, Id categoryId)
            {
                PropertyId = propertyId;
                CategoryId = categoryId;
            }

            public Id PropertyId { get; private set; }
            public Id CategoryId { get; private set; }

            public static Command Create(Id propertyId, Id categoryId)
            {
                return new Command(propertyId, categoryId);
            }
        }

        public sealed class Handler : IRequestHandler<CommandEnvelope<Command, Result<bool, Error>>, Result<bool, Error>>
        {
            private readonly IRepository<Competency> _competencyRepo;

            public Handler(IRepository<Competency> competencyRepo)
            {
                _competencyRepo = competencyRepo;
            }

            public Task<Result<bool, Error>> Handle(CommandEnvelope<Command, Result<bool, Error>> request, CancellationToken cancellationToken)
            {
                var command = request.Command;

                // ToList fixes the filtered set before any competency is changed in the loop.
                var competencies = _competencyRepo.Find(new CompetencyByPropertySpecification(command.PropertyId))
                    .Where(x => x.CategoryId == null).ToList();

                foreach (var competency in competencies)
                    competency.LinkWithCategory(command.CategoryId);

                return Task.FromResult((Result<bool, Error>)true);
            }
        }
    }
}
