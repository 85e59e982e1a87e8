/*
 * One database object as listed for compiling. Its schema, name, type and status strings each
 * carry a resource-string header and a column width. It also holds a descriptor, a selection flag,
 * and private error, body and state values that are set only through setter methods.
 */
using Devart.Shell;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileObject
	{
		private string schema;

		private string name;

		private string type;

		private string status;

		private ItemError errors;

		private bool updateAvailable;

		private CompileObjectState state;

		[StringResource(typeof(OracleCompileManagerSR), "ColumnOwner")]
		[ColumnWidth(30)]
		public string Schema
		{
			get
			{
				return schema;
			}
			set
			{
				schema = value;
			}
		}

		[StringResource(typeof(OracleCompileManagerSR), "ColumnName")]
		[ColumnWidth(30)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Type is narrower than Schema and Name, which both use width 30, and Status is narrowest
		/// at 7.
		/// </summary>
		[ColumnWidth(19)]
		[StringResource(typeof(OracleCompileManagerSR), "ColumnType")]
		public string Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		[StringResource(typeof(OracleCompileManagerSR), "ColumnCompiled")]
		[ColumnWidth(7)]
		public string Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public ObjectDescriptor Descriptor { get; set; }

		public bool IsSelected { get; set; }

		public void SetErrors(ItemError errors)
		{
			this.errors = errors;
		}

		/// <summary>
		/// Set for a package or object type whose body was found too.
		/// </summary>
		public void SetUpdateAvailable(bool available)
		{
			updateAvailable = available;
		}

		/// <summary>
		/// Returns whatever SetUpdateAvailable last stored, and false until it is first called.
		/// </summary>
		public bool HasBody()
		{
			return updateAvailable;
		}

		public void SetState(CompileObjectState state)
		{
			this.state = state;
		}
	}
}
