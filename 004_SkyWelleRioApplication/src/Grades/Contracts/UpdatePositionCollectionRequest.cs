/*
 * Holds an update to a position collection, which is the names plus a list of positions, each with
 * an id and a GradeCollectionInfo.EntityState. It is validated with the same rule shape as grade
 * collections.
 */
using FluentValidation;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Grades.Contracts
{
    public class UpdatePositionCollectionRequest
    {
        public string CollectionNameAlternate { get; set; }
        /// <summary>
        /// CollectionName starts out null, so a request that leaves it unset fails the NotEmpty
        /// rule below.
        /// </summary>
        public string CollectionName { get; set; } = null;
        /// <summary>
        /// Positions starts out as an empty list, so a request that leaves it unset produces no
        /// per-item errors.
        /// </summary>
        public List<Position> Positions { get; set; } = new List<Position>();
    }

    public class Position
    {
        public int PositionId { get; set; }
        public Domain.Grades.GradeCollectionInfo.EntityState State { get; set; }
    }

    public class UpdatePositionCollectionRequestValidator : AbstractValidator<UpdatePositionCollectionRequest>
    {
        public UpdatePositionCollectionRequestValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            RuleFor(x => x)
                .NotEmpty()
                ;

            RuleFor(x => x.CollectionName)
                .NotEmpty()
                .MaximumLength(50)
                ;

            RuleFor(x => x.CollectionNameAlternate)
                .MaximumLength(50)
                .When(x => x.CollectionNameAlternate != null)
                ;

            RuleForEach(x => x.Positions).SetValidator(new PositionCollectionItemValidator());
        }
    }


    public class PositionCollectionItemValidator : AbstractValidator<Position>
    {
        public PositionCollectionItemValidator()
        {
            RuleLevelCascadeMode = CascadeMode.Stop;

            // Under CascadeMode.Stop, a PositionId of 0 fails NotEmpty and Id.Create is never
            // called for it.
            RuleFor(x => x.PositionId)
                .NotEmpty()
                .MustBeValueObject(x => Id.Create(x, nameof(Position.PositionId)))
                ;

            RuleFor(x => x.State)
                .NotEmpty()
                .IsInEnum()
                ;
        }
    }

}
