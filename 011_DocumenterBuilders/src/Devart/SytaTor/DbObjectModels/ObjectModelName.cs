using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.DbObjectModels
{
    /// <summary>
    /// A model's name as read: its parts ("Schema", "Name", …) in order, and the identifiers of
    /// its parent and root models.
    /// </summary>
    public class ObjectModelName
    {
        private readonly ISchemaObjectNameConverter nameConverter;

        public ObjectModelName(ISchemaObjectNameConverter nameConverter, IServerInformation serverInformation = null)
        {
            this.nameConverter = nameConverter;
        }

        public Dictionary<string, string> Parts { get; } = new Dictionary<string, string>();

        public string ParentUID { get; set; }

        public string RootUID { get; set; }

        public string Name
        {
            get
            {
                return Parts.TryGetValue("Name", out string name) ? name : null;
            }
        }

        /// <summary>
        /// The qualified name of the parts, quoted by the provider's converter; null without one.
        /// </summary>
        public string UID
        {
            get
            {
                return nameConverter == null || Parts.Count == 0 ? null : nameConverter.Build(Parts.Values.ToArray());
            }
        }
    }
}
