/*
 * Holds the keyword sets offered per place: statement openers, expression words and data type
 * names. Each set is built once from a space-separated list and matched without regard to case.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The keywords each kind of place offers: statement openers, expression words, data types.
	/// </summary>
	internal static class ContextKeywords
	{
		public static readonly HashSet<string> Statement = Create(
			"ALTER BEGIN CALL COMMENT COMMIT CREATE DECLARE DELETE DROP EXPLAIN GRANT INSERT LOCK MERGE RENAME REVOKE ROLLBACK " +
			"SAVEPOINT SELECT SET TRUNCATE UPDATE WITH");

		public static readonly HashSet<string> Expression = Create(
			"ALL AND ANY BETWEEN CASE DISTINCT ELSE END EXISTS IN IS LIKE NOT NULL OR PRIOR SELECT THEN WHEN ROWNUM ROWID SYSDATE " +
			"USER LEVEL");

		public static readonly HashSet<string> DataType = Create(
			"CHAR DATE DECIMAL FLOAT INTEGER LONG NUMBER RAW ROWID SMALLINT VARCHAR VARCHAR2");

		/// <summary>
		/// Splits on single spaces only, so joined parts need exactly one space at each seam: a
		/// missing space fuses two words, and an extra one adds an empty entry.
		/// </summary>
		private static HashSet<string> Create(string words)
		{
			return new HashSet<string>(words.Split(' '), StringComparer.OrdinalIgnoreCase);
		}
	}
}
