using System.Collections.Generic;
using Microsoft.Win32;

namespace Devart.Shell.Common
{
    /// <summary>
    /// A list of recently used texts, newest first, of at most MaxCount items; kept in the
    /// registry as the values ItemName0, ItemName1, … of a subkey.
    /// </summary>
    public class MruList
    {
        public int MaxCount { get; set; } = 10;

        /// <summary>
        /// The values' name, before their index.
        /// </summary>
        public string ItemName { get; set; } = "Item";

        public List<string> ItemList { get; } = new List<string>();

        /// <summary>
        /// Adds the text after the others, unless the list has it or is full.
        /// </summary>
        public void AddItem(string item)
        {
            if (string.IsNullOrEmpty(item) || ItemList.Contains(item) || ItemList.Count >= MaxCount)
            {
                return;
            }
            ItemList.Add(item);
        }

        public void LoadFromRegistry(RegistryKey key, string name)
        {
            ItemList.Clear();
            using (RegistryKey subKey = key.OpenSubKey(name))
            {
                if (subKey == null)
                {
                    return;
                }
                for (int i = 0; i < MaxCount; i++)
                {
                    if (subKey.GetValue(ItemName + i) is string item)
                    {
                        AddItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the list over what the subkey held; the key must be writable.
        /// </summary>
        public void SaveToRegistry(RegistryKey key, string name)
        {
            key.DeleteSubKeyTree(name, false);
            using (RegistryKey subKey = key.CreateSubKey(name))
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    subKey.SetValue(ItemName + i, ItemList[i]);
                }
            }
        }
    }
}
