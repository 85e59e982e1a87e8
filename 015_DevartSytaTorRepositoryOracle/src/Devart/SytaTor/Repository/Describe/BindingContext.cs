using System;
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.Repository.Interfaces;

namespace Devart.SytaTor.Repository.Describe
{
    public class BindingContext : IBindingContext
    {
        private readonly List<IDbObjectModel> roots = new List<IDbObjectModel>();

        public void AddRootObject(IDbObjectModel model)
        {
            roots.Add(model);
        }

        public IEnumerable<IDbObjectModel> GetRootObjects(DbObjectType type)
        {
            return roots.Where(r => type.Contains(r.Type));
        }

        public IDbObjectModel Resolve(IDbObjectReference reference)
        {
            if (reference == null || reference.Object != null)
            {
                return reference?.Object;
            }

            // A parent that names nothing (no name, no type) leaves the reference to the roots.
            if (reference.Parent != null && (reference.Parent.Object != null || reference.Parent.Name != null || reference.Parent.ObjectType != DbObjectType.Unknown))
            {
                IDbObjectModel parent = Resolve(reference.Parent);
                return parent?.Members.GetMembersOfType(reference.ObjectType).FirstOrDefault(m => IsNameEquals(m.Name, reference.Name));
            }

            // An unnamed reference takes the first root of its type (the server).
            return GetRootObjects(reference.ObjectType).FirstOrDefault(r => reference.Name == null || IsNameEquals(r.Name, reference.Name));
        }

        /// <summary>
        /// Names compare as Oracle stores them unquoted: case ignored.
        /// </summary>
        internal static bool IsNameEquals(string name, string other)
        {
            return string.Equals(name, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
