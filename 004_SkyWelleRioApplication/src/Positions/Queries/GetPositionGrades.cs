/*
 * Lists the names of the active grades linked to one position of a property, sorted by display
 * name. Handler reads cluster preferences and returns their error on failure, then joins the
 * property's active position-grade links to the property's grades on GradeId. Each match becomes a
 * Data holding one grade name, which maps to a GradeBasicViewDTO.
 */
using CSharpFunctionalExtensions;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Positions.Contracts;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using System.Linq.Expressions;
using PositionGrade = Sky.WelleRio.Domain.Positions.PositionGrade;

namespace Sky.WelleRio.Application.Positions.Queries;

public static class GetPositionGrades
{
	public sealed class Query : IQuery<Result<List<Data>, Error>>
	{
		private Query(Id propertyId, Id positionId, bool displayAlternateNames)
		{
			PropertyId = propertyId;
			PositionId = positionId;
			DisplayAlternateNames = displayAlternateNames;
		}
		public Id PropertyId { get; private set; } = default!;
		public Id PositionId { get; private set; } = default!;
		public bool DisplayAlternateNames { get; private set; } = default!;
		public static Query Create(Id propertyId, Id positionId, bool displayAlternateNames) => new(propertyId, positionId, displayAlternateNames);
	}
	public sealed class Data
	{
		public string GradeName { get; set; } = null!;
		public GradeBasicViewDTO ToPositionGradesDTO() => new()
		{
			GradeName = GradeName
		};
	}

	public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<List<Data>, Error>>, Result<List<Data>, Error>>
	{
		private readonly GetClusterPreferences _getClusterPreferences;
		public IReadOnlyRepository<PositionGrade> _positionGradesReadRepo;
		public IReadOnlyRepository<Grade> _gradeReadRepo;

		public Handler(GetClusterPreferences getClusterPreferences,
					   IReadOnlyRepository<PositionGrade> positionGradesReadRepo,
					   IReadOnlyRepository<Grade> gradeReadRepo)
		{
			_getClusterPreferences = getClusterPreferences;
			_positionGradesReadRepo = positionGradesReadRepo;
			_gradeReadRepo = gradeReadRepo;
		}

		public Task<Result<List<Data>, Error>> Handle(QueryEnvelope<Query, Result<List<Data>, Error>> request,
													  CancellationToken cancellationToken)
		{
			var query = request.Query;
			var res = _getClusterPreferences.GetData();
			if (res.IsFailure)
				return Task.FromResult<Result<List<Data>, Error>>(res.Error);

			var isUseAlternateNames = query.DisplayAlternateNames && res.Value.UseAlternateNames;

			// Only links with IsActive true count; neither sequence is read until ToList below.
			var positionGrades = _positionGradesReadRepo
									.GetAll()
									.Where(x => x.PropertyId == query.PropertyId &&
												x.PositionId == query.PositionId &&
												x.IsActive == true);

			// Grades are limited to the same property, so a GradeId that also exists in another
			// property joins only to this property's grade.
			var grades = _gradeReadRepo
							.GetAll()
							.Where(x => x.PropertyId == query.PropertyId);

			// Inner join: a link whose grade is missing yields no row, and two grades of the
			// property sharing a GradeId give the link one row each. Whitespace-only alternate
			// names fall back, e.g. an alternate of "  " with alternates on gives GradeName.
			var data = positionGrades
							.Join(grades,
								  positionGrade => positionGrade.GradeId,
								  grade => grade.GradeId,
								  (positionGrade, grade) => new Data
								  {
									  GradeName = isUseAlternateNames &&
										  !string.IsNullOrWhiteSpace(grade.GradeNameAlternate)
										  ? grade.GradeNameAlternate
										  : grade.GradeName
								  })
							.OrderBy(g => g.GradeName)
							.ToList();

			// An unknown position or one with no active grades still succeeds, with an empty list
			// rather than a not-found error.
			return Task.FromResult<Result<List<Data>, Error>>(data);
		}
	}
}
