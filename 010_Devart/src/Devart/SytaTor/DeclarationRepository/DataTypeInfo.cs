using System.Text;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A declared data type: a built-in one (NUMBER(10,2), VARCHAR2(20)) or a named one with its
	/// owner (HR.ADDRESS_T, HR.PKG.REC_T).
	/// </summary>
	public class DataTypeInfo
	{
		public DataTypeInfo(string owner, string name)
		{
			Owner = owner;
			Name = name;
		}

		public string Owner { get; }

		public string Name { get; }

		public int? Length { get; set; }

		public int? Precision { get; set; }

		public int? Scale { get; set; }

		/// <summary>
		/// The type as written in PL/SQL; the owner is left out when it is the default one of the
		/// map (or there is none).
		/// </summary>
		public string GetTypeString(IDefaultNameMap defaultOwners)
		{
			var builder = new StringBuilder();
			if (!string.IsNullOrEmpty(Owner) && (defaultOwners == null || !defaultOwners.IsDefaultOwner(DeclarationType.Database, Owner)))
			{
				builder.Append(Owner).Append('.');
			}
			builder.Append(Name);
			if (Precision.HasValue)
			{
				builder.Append('(').Append(Precision.Value);
				if (Scale.HasValue && Scale.Value != 0)
				{
					builder.Append(',').Append(Scale.Value);
				}
				builder.Append(')');
			}
			else if (Length.HasValue)
			{
				builder.Append('(').Append(Length.Value).Append(')');
			}
			return builder.ToString();
		}

		public override string ToString()
		{
			return GetTypeString(null);
		}
	}
}
