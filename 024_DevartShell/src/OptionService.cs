/*
 * Keeps one live OptionGroupBase per group name. It is built on first use from the exported type
 * whose OptionGroupAttribute has that name and an available feature, then filled from the settings
 * file. Edits never write to the live group directly: StartEditGroup and SetValue work on a Clone.
 * Commit copies the clone back only when some option differs, then rewrites that group's XML and
 * raises OptionGroupChanged. Every StartEditGroup needs a matching FinishEditGroup to commit or
 * drop the shared copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Devart.Shell.Common.OptionGroup;

namespace Devart.Shell
{
    /// <summary>
    /// Creates each exported option group when it is first asked for, with the values the settings
    /// file holds for it (its defaults for the rest), and saves a group there when a change to it
    /// is committed. The file's "Options" section holds a Group element for each saved group.
    /// </summary>
    internal class OptionService : IOptionService
    {
        /// <summary>
        /// Live groups, created lazily by GetGroup and never removed.
        /// </summary>
        private readonly Dictionary<string, OptionGroupBase> _groups = new Dictionary<string, OptionGroupBase>();
        /// <summary>
        /// Open edit copies by group name; each entry lives from StartEditGroup until
        /// FinishEditGroup.
        /// </summary>
        private readonly Dictionary<string, OptionGroupBase> _editing = new Dictionary<string, OptionGroupBase>();

        public event EventHandler<OptionGroupChangedEventArgs> OptionGroupChanged;

        /// <summary>
        /// Pages that edit the same group share one copy.
        /// </summary>
        public IOptionGroup StartEditGroup(string groupName)
        {
            if (!_editing.TryGetValue(groupName, out OptionGroupBase copy))
                _editing[groupName] = copy = (OptionGroupBase)GetGroup(groupName).Clone();
            return copy;
        }

        public void FinishEditGroup(string groupName, bool apply)
        {
            // Finishing a group that is not being edited, or finishing it twice, is ignored.
            if (!_editing.TryGetValue(groupName, out OptionGroupBase copy))
                return;
            // The copy is removed before Commit, so the next StartEditGroup clones the freshly
            // committed values.
            _editing.Remove(groupName);
            if (apply)
                Commit(groupName, copy);
        }

        public object GetValue(string groupName, string optionName) => GetGroup(groupName).GetValue(optionName);

        public void SetValue(string groupName, string optionName, object value)
        {
            // A direct set also goes through a clone, so it takes the same compare, save and
            // notify path as a dialog edit.
            var copy = (OptionGroupBase)GetGroup(groupName).Clone();
            copy.SetValue(optionName, value);
            Commit(groupName, copy);
        }

        private void Commit(string groupName, OptionGroupBase edited)
        {
            OptionGroupBase group = GetGroup(groupName);
            // Every option is compared; if none differs, nothing is saved and no event fires, for
            // example when applying an edit copy nobody changed.
            if (OptionGroupInfo.FromType(group.GetType()).Options.All(o => Equals(group.GetValue(o.Id), edited.GetValue(o.Id))))
                return;
            edited.CopyTo(group);
            Save(groupName, group);
            OptionGroupChanged?.Invoke(this, new OptionGroupChangedEventArgs(groupName));
        }

        private OptionGroupBase GetGroup(string groupName)
        {
            if (!_groups.TryGetValue(groupName, out OptionGroupBase group))
            {
                // If several exports share the name, the first available one is used; a group
                // whose feature is off counts as missing and throws below.
                Type type = ServiceManager.Exports.FirstOrDefault(t => t.GetCustomAttribute<OptionGroupAttribute>() is OptionGroupAttribute a && a.Name == groupName
                    && (string.IsNullOrEmpty(a.Feature) || ServiceManager.Features.IsAvailable(a.Feature)));
                if (type == null)
                    throw new ArgumentException($"There is no option group {groupName}.", nameof(groupName));
                _groups[groupName] = group = (OptionGroupBase)Activator.CreateInstance(type, true);
                Load(groupName, group);
            }
            return group;
        }

        private static void Load(string groupName, OptionGroupBase group)
        {
            // A missing Options section, or no Group for this name, leaves the constructor's
            // values in place; the same holds for each option with no Option element.
            XElement saved = SettingsFile.Read("Options")?.Elements("Group").FirstOrDefault(e => (string)e.Attribute("Name") == groupName);
            if (saved == null)
                return;
            foreach (OptionInfo option in OptionGroupInfo.FromType(group.GetType()).Options)
            {
                XElement value = saved.Elements("Option").FirstOrDefault(e => (string)e.Attribute("Name") == option.Id);
                if (value != null)
                    group.SetValue(option.Id, TypeDescriptor.GetConverter(option.Type).ConvertFromInvariantString(value.Value));
            }
        }

        private static void Save(string groupName, OptionGroupBase group)
        {
            XElement options = SettingsFile.Read("Options") ?? new XElement("Options");
            // The group's old element is dropped first, so the section keeps one Group per name.
            options.Elements("Group").Where(e => (string)e.Attribute("Name") == groupName).Remove();
            // Options whose value is null are not written, so on the next load they keep the
            // group's own value.
            options.Add(new XElement("Group", new XAttribute("Name", groupName),
                OptionGroupInfo.FromType(group.GetType()).Options.Where(o => group.GetValue(o.Id) != null)
                    .Select(o => new XElement("Option", new XAttribute("Name", o.Id), TypeDescriptor.GetConverter(o.Type).ConvertToInvariantString(group.GetValue(o.Id))))));
            // Writes back the whole Options section, including the other groups.
            SettingsFile.Write(options);
        }
    }
}
