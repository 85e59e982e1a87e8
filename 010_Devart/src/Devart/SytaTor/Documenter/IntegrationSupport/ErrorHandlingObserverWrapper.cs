/*
 * Base error handler that stores the handling mode and builds messages for the user, adding a
 * database line first when the exception names a database.
 */
using System;
using Devart.SytaTor.Readers;
using Devart.SytaTor.Repository;
using Devart.Shell;

namespace Devart.SytaTor.Documenter.IntegrationSupport
{
	abstract class ErrorHandlingObserverWrapper : ICategorizedErrorHandler
	{
		private ErrorHandlingMode mode;

		public abstract bool ProcessException(Exception e, ErrorCategory category);

		public ErrorHandlingMode Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		public virtual void Reset()
		{
		}
		
		protected string GetMessage(Exception e)
		{
			return GetMessage(e, GetDatabaseName(e));
		}

		/// <summary>
		/// Only ReadServerModelsException and DocumenterException carry a database name; any other
		/// exception gives null.
		/// </summary>
		protected string GetDatabaseName(Exception e)
		{
			ReadServerModelsException re = e as ReadServerModelsException;
			if (re != null)
				return re.DatabaseName;
			DocumenterException de = e as DocumenterException;
			return de == null ? null : de.DatabaseName;
		}

		string GetMessage(Exception e, string databaseName)
		{
			return string.IsNullOrEmpty(databaseName)
				? e.Message
				: GetDetailedMessage(e, databaseName);
		}

		/// <summary>
		/// Example: for database Sales, the text is the formatted ErrorDatabaseModelFailed line,
		/// then a line break, then e.Message.
		/// </summary>
		string GetDetailedMessage(Exception e, string databaseName)
		{
			return new System.Text.StringBuilder().
				AppendFormat(DocumenterSR.ErrorDatabaseModelFailed, databaseName).
				AppendLine().
				Append(e.Message).
				ToString();
		}
	}
}
