/*
 * Defines user types as an enumeration with three fixed instances: Admin with id 1, Employee with
 * id 2 and ExternalUser with id 3. The overrides supply the UserTypes resource manager for
 * localized names and the UserTypeId, UserTypeName and UserTypeNameAlternate columns of the system
 * table.
 */
using System.Resources;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Users
{
    public class UserType : Enumeration, ISystemTable
    {
        private UserType() { }
        private UserType(Id id, string name) : base(id, name)
        {
        }

        /// <summary>
        /// Each name comes from nameof, so renaming a field also changes its Name text; the ids are
        /// fixed here.
        /// </summary>
        public static readonly UserType Admin = new UserType(id: Id.Of(1), nameof(Admin));
        public static readonly UserType Employee = new UserType(id: Id.Of(2), nameof(Employee));
        public static readonly UserType ExternalUser = new UserType(id: Id.Of(3), nameof(ExternalUser));


        public override ResourceManager GetResourceManager()
        {
            return UserTypes.ResourceManager;
        }

        public override string GetIdDatabaseField()
        {
            return "UserTypeId";
        }

        public override string GetNameDatabaseField()
        {
            return "UserTypeName";
        }

        public override string GetNameAlternateDatabaseField()
        {
            return "UserTypeNameAlternate";
        }

    }
}
