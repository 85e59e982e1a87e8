/*
 * A named, typed reference to a database object, with an optional parent reference and the
 * resolved model and location.
 */
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjectModels
{
    public class DbObjectReference : IDbObjectReference
    {
        public string Name { get; set; }

        public DbObjectType ObjectType { get; set; } = DbObjectType.Unknown;

        public DbObjectReferenceType ReferenceType { get; set; }

        public IDbObjectReference Parent { get; set; }

        public IDbObjectModel Object { get; set; }

        public ILocation Location { get; set; }

        public IList<string> GetFullName()
        {
            // Recurses up Parent, so names run outermost first: EMP under parent HR gives [HR,
            // EMP]. A parent's result must be a List<string> or the cast throws, and that list is
            // appended to in place.
            List<string> names = Parent == null ? new List<string>() : (List<string>)Parent.GetFullName();
            names.Add(Name);
            return names;
        }
    }
}
