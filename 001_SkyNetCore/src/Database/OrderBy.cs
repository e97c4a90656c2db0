/*
 * Sort directions as an enumeration; the private constructor means Asc and Desc, with ids 1 and 2,
 * are the only instances.
 */
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using System.Resources;

namespace Sky.NetCore.Database
{
    public class OrderBy : Enumeration
    {
        public static readonly OrderBy Asc = new OrderBy(Id.Of(1), "Asc");
        public static readonly OrderBy Desc = new OrderBy(Id.Of(2), "Desc");
        private OrderBy(Id id, string name) : base(id, name)
        {

        }

        public override ResourceManager GetResourceManager()
        {
            return null;
        }
    }
}
