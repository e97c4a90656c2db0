/*
 * Defines user scopes as an enumeration with two fixed instances: Cluster with id 1 and Property
 * with id 2. The overrides supply the resource manager for localized names and the ScopeID,
 * ScopeName and ScopeNameAlternate columns of the system table.
 */
using System.Resources;
using Sky.WelleRio.Resources.Resx;
using Sky.NetCore.Database;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Domain.Users
{
    public class UserScope : Enumeration, ISystemTable
    {
        private UserScope() { }
        private UserScope(Id id, string name) : base(id, name)
        {
        }

        /// <summary>
        /// Each name comes from nameof, so renaming a field also changes its Name text.
        /// </summary>
        public static readonly UserScope Cluster = new(id: Id.Of(1), nameof(Cluster));
        public static readonly UserScope Property = new(id: Id.Of(2), nameof(Property));

        public override ResourceManager GetResourceManager()
        {
            return UserScopes.ResourceManager;
        }

        public override string GetIdDatabaseField()
        {
            return "ScopeID";
        }

        public override string GetNameDatabaseField()
        {
            return "ScopeName";
        }

        public override string GetNameAlternateDatabaseField()
        {
            return "ScopeNameAlternate";
        }

    }
}
