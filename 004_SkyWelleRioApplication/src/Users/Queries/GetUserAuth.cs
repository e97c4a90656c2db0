/*
 * Answers a MediatR query for the signed-in user's authorization profile: the login and employee
 * details, and the properties of the current cluster that the user may open, each with its
 * preferences and a menu cut down to the user's rights. Handle first loads the cluster preferences
 * and the user, and returns a failure if either is missing. It then works out the user's merged
 * rights per property, and GetMenus filters the culture-specific menu resource against those
 * rights. Data carries the result and ToUserAuthInfoDTO copies it field for field into the
 * contract type.
 */
using CSharpFunctionalExtensions;
using MediatR;
using Newtonsoft.Json.Linq;
using NinjaNye.SearchExtensions;
using Sky.WelleRio.Application.OverallRatings.Contracts;
using Sky.WelleRio.Application.Users.Contracts;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;
using Sky.WelleRio.Domain.Users;
using Sky.WelleRio.Resources;
using Sky.WelleRio.Resources.Properties;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Repository.Interfaces;
using Sky.NetCore.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using Property = Sky.WelleRio.Application.Users.Contracts.Property;

namespace Sky.WelleRio.Application.Users.Queries;

public static class GetUserAuth
{
	public sealed class Query : IQuery<Result<Data, Error>>
	{
		public Id LoggedInUserId { get; set; } = null!;
		public string Culture { get; set; } = null!;

		private Query(Id loggedInUserId, string culture)
		{
			LoggedInUserId = loggedInUserId;
			Culture = culture;
		}

		/// <summary>
		/// The constructor is private, so this factory is the only way this code creates a Query.
		/// </summary>
		public static Query Create(Id loggedInUserId, string culture) => new(loggedInUserId, culture);
	}

	public sealed class Data
	{
		public string LoginId { get; set; } = null!;
		public string? UserName { get; set; } = null!;
		public int? DefaultPropertyId { get; set; }
		public string? UserNameAlternate { get; set; }
		public string? UserPhotoKey { get; set; }
		public string? EmployeeNumber { get; set; }
		public string? PositionName { get; set; }
		public string? PositionNameAlternate { get; set; }
		public bool UseAlternateNames { get; set; }
		public int ClusterPropertiesCount { get; set; }
		/// <summary>
		/// Sorted by property name and holding only the cluster properties visible to the user, so
		/// it can be shorter than ClusterPropertiesCount.
		/// </summary>
		public List<Property>? UserProperties { get; set; } = null!;

		public UserAuthInfoDTO ToUserAuthInfoDTO() => new()
		{
			LoginId = LoginId,
			DefaultPropertyId = DefaultPropertyId,
			UserName = UserName,
			EmployeeNumber = EmployeeNumber,
			PositionName = PositionName,
			PositionNameAlternate = PositionNameAlternate,
			UserNameAlternate = UserNameAlternate,
			UserPhotoKey = UserPhotoKey,
			UseAlternateNames = UseAlternateNames,
			ClusterPropertiesCount = ClusterPropertiesCount,
			UserProperties = UserProperties
		};
	}

	/// <summary>
	/// Reads the signed-in user's profile and properties; the repositories and cluster preferences
	/// are injected for the profile lookup, and GetMenus builds each property's menu.
	/// </summary>
	public sealed class Handler : IRequestHandler<QueryEnvelope<Query, Result<Data, Error>>, Result<Data, Error>>
	{
		private IReadOnlyRepository<User> _userReadRepo;
		private IReadOnlyRepository<Employee> _employeeReadRepo;
		private IReadOnlyRepository<UserRole> _userRoleReadRepo;
		private IReadOnlyRepository<Role> _roleReadRepo;
		private IReadOnlyRepository<Position> _positionReadRepo;
		private IReadOnlyRepository<Domain.Properties.Property> _propertyReadRepo;
		private IReadOnlyRepository<PropertyPreferences> _propertyPreferencesReadRepo;
		private readonly Clusters.Queries.Common.GetClusterPreferences _getClusterPreferences;

		public Handler(IReadOnlyRepository<User> userReadRepo,
			IReadOnlyRepository<Employee> employeeReadRepo,
			IReadOnlyRepository<UserRole> userRoleReadRepo,
			IReadOnlyRepository<Domain.Properties.Property> propertyReadRepo,
			IReadOnlyRepository<PropertyPreferences> propertyPreferencesReadRepo,
			IReadOnlyRepository<Role> roleReadRepo,
			IReadOnlyRepository<Position> positionReadRepo,
			Clusters.Queries.Common.GetClusterPreferences getClusterPreferences)
		{
			_userReadRepo = userReadRepo;
			_employeeReadRepo = employeeReadRepo;
			_userRoleReadRepo = userRoleReadRepo;
			_propertyReadRepo = propertyReadRepo;
			_roleReadRepo = roleReadRepo;
			_positionReadRepo = positionReadRepo;
			_propertyPreferencesReadRepo = propertyPreferencesReadRepo;
			_getClusterPreferences = getClusterPreferences;
		}

		public Task<Result<Data, Error>> Handle(QueryEnvelope<Query, Result<Data, Error>> request, CancellationToken cancellationToken)
		{
			var query = request.Query;

			// Cluster preferences are read before anything else, so a failure here is returned
			// before any user lookup and its error is passed through unchanged.
			var clusterPreferences = _getClusterPreferences.GetData();
			if (clusterPreferences.IsFailure)
				return Task.FromResult(Result.Failure<Data, Error>(clusterPreferences.Error));

			// TryFirst yields an empty Maybe rather than throwing, which is turned into a NotFound
			// error keyed by the requested user id.
			var user = _userReadRepo.GetAll().Where(u => u.UserId == query.LoggedInUserId).TryFirst();
			if (user.HasNoValue)
				return Task.FromResult(Result.Failure<Data, Error>(Error.NotFound("User", "User", $"{query.LoggedInUserId}")));

			// An employee user carries the number, names and position of its employee record; an
			// admin or external user has none.
			var employee = _employeeReadRepo.GetAll().Where(e => e.UserId == query.LoggedInUserId).FirstOrDefault();
			// A position is matched on both property and position id, so the same position id
			// under another property does not match.
			Position? position = employee == null ? null : _positionReadRepo.GetAll()
				.Where(p => p.PropertyId == employee.PropertyId && p.PositionId == employee.PositionId).FirstOrDefault();

			// Holds every property of the cluster; its count is reported even when the user sees
			// fewer of them.
			var clusterProperties = _propertyReadRepo.GetAll().Where(p => p.ClusterId == clusterPreferences.Value.ClusterId).ToList();
			var preferences = _propertyPreferencesReadRepo.GetAll().ToList();

			// An admin sees every property of the cluster with the whole menu. Other users see the
			// properties where one of their roles is active today, with the rights of those roles
			// merged digit by digit (the highest digit of each item wins).
			bool isAdmin = user.Value.UserTypeId == UserType.Admin;
			var today = DateOnly.FromDateTime(DateTime.UtcNow);
			var rightsByProperty = new Dictionary<int, string>();
			if (!isAdmin)
			{
				var activeRoleIds = _roleReadRepo.GetAll().Where(r => r.IsActive).Select(r => r.RoleId).ToList();
				// The date filter runs in memory after ToList; both period ends are inclusive and
				// a missing end date means the role never expires.
				var userRoles = _userRoleReadRepo.GetAll().Where(ur => ur.UserId == query.LoggedInUserId).ToList()
					.Where(ur => activeRoleIds.Contains(ur.RoleId) && today >= ur.DatePeriod.StartDate && (!ur.DatePeriod.EndDate.HasValue || today <= ur.DatePeriod.EndDate))
					.ToList();
				var roleIds = userRoles.Select(ur => (int)ur.RoleId).Distinct().ToList();
				var roles = _roleReadRepo.GetAll().ToList().Where(r => roleIds.Contains(r.RoleId)).ToList();
				foreach (var group in userRoles.GroupBy(ur => (int)ur.PropertyId))
				{
					// A null MenuRights becomes an empty string, which adds nothing to the merge
					// except '0' padding.
					var rights = roles.Where(r => group.Any(ur => (int)ur.RoleId == (int)r.RoleId)).Select(r => r.MenuRights ?? string.Empty).ToList();
					var length = rights.Max(r => r.Length);
					// Shorter strings are padded with '0'; for example "120" and "0301" give
					// length 4 and merge to "1301", taking '1', max('2','3')='3', '0' and
					// max('0','1')='1'.
					rightsByProperty[group.Key] = new string(Enumerable.Range(0, length)
						.Select(i => rights.Select(r => i < r.Length ? r[i] : '0').Max()).ToArray());
				}
			}

			// A non-admin only gets properties with an entry in rightsByProperty, that is,
			// properties with at least one currently active role.
			var userProperties = clusterProperties
				.Where(p => isAdmin || rightsByProperty.ContainsKey(p.PropertyId))
				.Select(p =>
				{
					var propertyPreferences = preferences.FirstOrDefault(pp => (int)pp.PropertyId == (int)p.PropertyId);
					// Admins get null rights; GetMenus never indexes them because its admin flag
					// short-circuits the rights check.
					var menuRights = isAdmin ? null : rightsByProperty[p.PropertyId];
					return new Property
					{
						PropertyId = p.PropertyId,
						PropertyName = p.PropertyName,
						PropertyNameAlternate = p.PropertyNameAlternate,
						WeighingMethodId = propertyPreferences == null ? 0 : (int)propertyPreferences.WeighingMethodId,
						CompetencyRatingScaleId = propertyPreferences?.CompetencyRatingScaleId,
						PropertyMenuRights = menuRights,
						Menus = GetMenus(query.Culture, menuRights, isAdmin),
						DefaultPageSize = propertyPreferences?.DefaultPageSize ?? 20,
						OverallRatingMode = propertyPreferences?.OverallRatingModeId == null ? default : (OverallRatingModes)(int)propertyPreferences.OverallRatingModeId,
						UseCompetencyCategory = propertyPreferences?.UseCompetencyCategory ?? false
					};
				})
				.OrderBy(p => p.PropertyName)
				.ToList();

			var data = new Data
			{
				LoginId = user.Value.LoginId,
				UserName = user.Value.UserName,
				UserNameAlternate = employee?.EmployeeShortNameAlternate,
				DefaultPropertyId = employee != null ? (int)employee.PropertyId : userProperties.Select(p => (int?)p.PropertyId).FirstOrDefault(),
				UserPhotoKey = user.Value.PhotoKey ?? employee?.PhotoKey,
				EmployeeNumber = employee?.EmployeeNumber,
				PositionName = position?.PositionName,
				PositionNameAlternate = position?.PositionNameAlternate,
				UseAlternateNames = clusterPreferences.Value.UseAlternateNames,
				ClusterPropertiesCount = clusterProperties.Count,
				UserProperties = userProperties
			};

			return Task.FromResult(Result.Success<Data, Error>(data));
		}

		/// <summary>
		/// isAuthorized receives the admin flag from Handle; menuRights is read only when that flag
		/// is false.
		/// </summary>
		private List<Menu> GetMenus(string culture, string menuRights, bool isAuthorized)
		{
			// The menu definition comes from an embedded XML resource read for the request
			// culture.
			XMLResourceReader<Menu> xmlMenuResourceReader = new(Sky.WelleRio.Resources.Properties.Resources.Menu, culture);

			// Only the item groups of the first Menu entry in the resource are used.
			var itemGroups = xmlMenuResourceReader.GetAll().Select(i => i.ItemGroups).ToList()[0];

			List<ItemGroup> itemGroupsWithItems = [];
			foreach (var itemGroup in itemGroups)
			{
				// An item is kept when visible and either the user is an admin, the item does not
				// apply rights, or the rights digit at the item's Id is not '0'; with rights
				// "1301", an item with Id 2 is hidden and one with Id 3 is shown.
				var items = itemGroup.Items
				 .Where(item => item.Visibility && (!(!isAuthorized && item.ApplyRights)
					|| item.ApplyRights && menuRights[item.Id] != '0'))
				 .ToList();

				// The same rule is applied to category items, and categories left with no items
				// are dropped.
				var itemCategories = itemGroup.ItemCategories.Select(category => new
				{
					category,
					categoryItems = category.Items
					.Where(i => i.Visibility && (!(!isAuthorized && i.ApplyRights)
						|| i.ApplyRights && menuRights[i.Id] != '0'))
					.ToList()
				})
				.Where(a => a.categoryItems.Any())
				.ToList()
				.Select(a => new ItemCategory
				{
					Id = a.category.Id,
					Label = a.category.Label,
					Link = a.category.Link,
					Items = a.categoryItems
				}).ToList();

				// A group is kept only if it still has direct items or a non-empty category, so
				// empty headings never reach the client.
				if (items.Count > 0 || itemCategories.Count > 0)
					itemGroupsWithItems.Add(new ItemGroup
					{
						Id = itemGroup.Id,
						Label = itemGroup.Label,
						Link = itemGroup.Link,
						IconClass = itemGroup.IconClass,
						ItemCategories = itemCategories,
						Items = items
					});
			}

			// The filtered groups are returned wrapped in a single Menu.
			return new List<Menu> { new() { ItemGroups = itemGroupsWithItems } };
		}
	}
}
