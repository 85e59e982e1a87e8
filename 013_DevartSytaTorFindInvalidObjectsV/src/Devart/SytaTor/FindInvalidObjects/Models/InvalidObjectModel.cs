using System.Collections.Generic;

namespace Devart.SytaTor.FindInvalidObjects.Models
{
    /// <summary>
    /// An object found invalid: its type and its name's parts ("database", "object").
    /// </summary>
    public class InvalidObjectModel
    {
        public string Type { get; set; }

        public IDictionary<string, string> FullNameParts { get; } = new Dictionary<string, string>();
    }
}
