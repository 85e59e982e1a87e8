/*
 * Connection details for an Oracle compile session: a constant provider id, a settable connection,
 * and lists of schema names and object type names.
 */
using System;
using System.Collections.Generic;
using Devart.Shell;
using Devart.Shell.Integration;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileConnectionInfo : IConnectionInfo
	{
		public Guid ProviderId
		{
			get
			{
				return Devart.SytaTor.Constants.OracleProviderId;
			}
		}

		public IDataConnectionSupport Connection { get; set; }

		public IList<string> Schemas { get; set; }

		public IList<string> ObjectTypes { get; set; }

		/// <summary>
		/// Both lists start empty rather than null, so callers can add to them without creating
		/// them first.
		/// </summary>
		public CompileConnectionInfo()
		{
			ObjectTypes = new List<string>();
			Schemas = new List<string>();
		}
	}
}
