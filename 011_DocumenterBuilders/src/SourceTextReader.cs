/*
 * Puts together stored source text for procedures, functions, object types or packages from rows
 * that arrive piece by piece, and stores the text on the owning model. Rows must be grouped by
 * object name. When the owner changes, the buffered text and wrapped flag are flushed to the
 * previous owner, and AfterFetch flushes the last one. Text for names not found in the model is
 * not buffered.
 */
namespace DocumenterBuilders
{
    using System;
    using System.Data;
    using Devart.SytaTor;
    using Devart.SytaTor.DbObjectModels;
    using Devart.SytaTor.DbObjectModels.Oracle;
    using System.Text.RegularExpressions;
    using System.Text;
    using OF = Devart.SytaTor.DbObjects.Oracle.OracleSourceObjectUtils;
    using DT = Devart.SytaTor.DbObjectType;

    internal class SourceTextReader : RepositoryObjectBase
    {
        private IDbObjectModel parent;
        /// <summary>
        /// Combined with OR over all rows of the current object, so a single matching row marks the
        /// whole object.
        /// </summary>
        private bool isWrapped;
        private readonly StringBuilder value = new StringBuilder();
        /// <summary>
        /// Matches " wrapped" followed by a space, CR or LF, in any letter case.
        /// </summary>
        private readonly Regex magic = new Regex(" wrapped[ \r\n]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public SourceTextReader(DT type)
            : base(type, GetName(type))
        { }

        public override string GetQuery(string filter)
        {
            return this.BuildQuery(Name, filter);
        }

        public override void Read(IDataReader reader)
        {
            string name = reader.GetString(reader.GetOrdinal("NAME"));
            var cache = FindOwnerModel(name);

            // On the first row parent is null, so the flush does nothing; the buffer is empty then
            // because text is only appended while parent is set.
            if (parent != cache)
            {
                FileSourceForObject();
                parent = cache;
            }

            if (parent != null)
            {
                var text = reader.GetString(reader.GetOrdinal("TEXT"));
                isWrapped |= magic.IsMatch(text);
                value.Append(OF.NormalizeSources(text));
            }
        }

        public override void AfterFetch()
        {
            base.AfterFetch();
            FileSourceForObject();
        }

        private void FileSourceForObject()
        {
            if (parent != null)
            {
                // The buffer and flag are reset only after storing, so the next object starts
                // empty.
                parent.SetCachedString(OracleDbObjectExtendedProperties.SchemaSource, value.ToString(), this.Cache);
                parent.Properties.SetProperty<bool>(OracleObjectKey.IsWrapped, isWrapped);
                value.Clear();
                isWrapped = false;
            }
        }

        /// <summary>
        /// Any other type throws NotImplementedException while the reader is being constructed.
        /// </summary>
        private static string GetName(DT type)
        {
            if (type == DT.Procedure)
            {
                return "Procedure Source Text";
            }

            if (type == DT.Function)
            {
                return "Function Source Text";
            }

            if (type == DT.ObjectType)
            {
                return "ObjectType Source Text";
            }

            if (type == DT.Package)
            {
                return "Package Source Text";
            }

            throw new NotImplementedException();
        }
    }
}
