/*
 * Finds the options of an option group type by reflection and reads or writes them on a group
 * object. FromType scans a type's public instance properties and fields marked Persistent once,
 * then caches the result per type, so later calls share the same OptionInfo list. Each OptionInfo
 * wraps one member: it resolves the display texts from resource attributes and gives the member's
 * type, default value and current value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Devart.Shell.Common.OptionGroup
{
    /// <summary>
    /// The options an option group type declares: its public properties and fields marked
    /// [Persistent].
    /// </summary>
    public class OptionGroupInfo
    {
        /// <summary>
        /// GetOrAdd may run the factory more than once when threads race on a new type, but only
        /// one result is stored and returned.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, OptionGroupInfo> Infos = new ConcurrentDictionary<Type, OptionGroupInfo>();

        private OptionGroupInfo(Type type)
        {
            Options = type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is PropertyInfo || m is FieldInfo) && m.IsDefined(typeof(PersistentAttribute), true))
                .Select(m => new OptionInfo(m)).ToList();
        }

        public IList<OptionInfo> Options { get; }

        public static OptionGroupInfo FromType(Type type) => Infos.GetOrAdd(type, t => new OptionGroupInfo(t));
    }

    /// <summary>
    /// An option: Id is its member's name; Name and Description come from its StringResource and
    /// FullDescription attributes.
    /// </summary>
    public class OptionInfo
    {
        private readonly MemberInfo _member;

        internal OptionInfo(MemberInfo member)
        {
            _member = member;
        }

        public string Id => _member.Name;

        /// <summary>
        /// Without a StringResource attribute the member's own name is used.
        /// </summary>
        public string Name => _member.GetCustomAttribute<StringResourceAttribute>() is StringResourceAttribute name ? ResourceText.Get(name.Resource, name.Key) : Id;

        public string Description => _member.GetCustomAttribute<FullDescriptionAttribute>() is FullDescriptionAttribute description ? ResourceText.Get(description.Resource, description.Key) : string.Empty;

        public Type Type => (_member as PropertyInfo)?.PropertyType ?? ((FieldInfo)_member).FieldType;

        internal bool HasDefaultValue => _member.IsDefined(typeof(DefaultValueAttribute), true);

        /// <summary>
        /// Check HasDefaultValue first: without the attribute the lookup yields null and reading
        /// Value throws.
        /// </summary>
        internal object DefaultValue => _member.GetCustomAttribute<DefaultValueAttribute>(true).Value;

        /// <summary>
        /// The group's filter passes only properties and fields, so any member that is not a
        /// property is treated as a field, both here and in SetValue.
        /// </summary>
        internal object GetValue(object group) => _member is PropertyInfo property ? property.GetValue(group) : ((FieldInfo)_member).GetValue(group);

        internal void SetValue(object group, object value)
        {
            if (_member is PropertyInfo property)
                property.SetValue(group, value);
            else
                ((FieldInfo)_member).SetValue(group, value);
        }
    }
}
