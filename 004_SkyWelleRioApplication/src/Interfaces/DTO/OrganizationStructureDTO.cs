/*
 * Plain data holders for an admin unit and an admin unit level, with ids carried as the Id value
 * object.
 */
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Generic;

namespace Sky.WelleRio.Application.Interfaces.DTO
{
	public class AdminUnitInfo
	{
		public Id ParentAdminUnitId { get; set; }

		public new Id PropertyId { get; set; } = null;
		public new string AdminUnitName { get; set; } = null;
		public string AdminUnitNameAlternate { get; set; }

		/// <summary>
		/// A new instance starts active unless IsActive is set to false.
		/// </summary>
		public bool IsActive { get; set; } = true;

		public string MappingCode { get; set; } = null;

		public Id UnitHeadPropertyId { get; set; }

		public string UnitHeadEmployeeNumber { get; set; }

		public List<Id> PositionIds { get; set; }

		/// <summary>
		/// NodeLevel, LeftExtent and RightExtent give the unit's place in the structure, and
		/// nothing here computes or checks them.
		/// </summary>
		public int NodeLevel { get; set; }
		public int LeftExtent { get; set; }
		public int RightExtent { get; set; }
	}

	public class AdminUnitLevelInfo
	{
		public new Id PropertyId { get; set; } = null;

		public new string AdminUnitLevelName { get; set; } = null;

		public int LevelNumber { get; set; }

		public string AdminUnitLevelNameAlternate { get; set; }
	}
}
