/*
 * Gives each Oracle rule an editable list of enabled detectors and a way to report. The parser
 * reads Detectors on every dispatch, handlers edit the list, and RaiseWarning throws the formatted
 * warning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Devart.ComponentModel;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.ExecutionListener.Interfaces;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	internal abstract class RuleBase : BaseRule
	{
		private readonly List<DetectorBase> activeDetectors = new List<DetectorBase>();

		private int startLine;

		public RuleBase(IParsingContext context)
			: base(context)
		{
		}

		public IReadOnlyCollection<DetectorBase> Detectors
		{
			// A read-only view over the live list, not a copy, so it changes as handlers edit it.
			get { return activeDetectors.AsReadOnly(); }
		}

		protected int StartLine
		{
			get { return startLine; }
			set { startLine = value; }
		}

		protected void AddDetectors(params DetectorBase[] items)
		{
			Argument.VerifyNotNull(items, "items");
			foreach (DetectorBase item in items)
			{
				// Duplicates are skipped, so each detector gets at most one call per dispatch.
				if (!activeDetectors.Contains(item))
				{
					activeDetectors.Add(item);
				}
			}
		}

		protected void RemoveDetectors(params DetectorBase[] items)
		{
			Argument.VerifyNotNull(items, "items");
			foreach (DetectorBase item in items)
			{
				// Removing a detector that is not enabled does nothing.
				activeDetectors.Remove(item);
			}
		}

		protected void RaiseWarning(string errorMessageTemplate, string tokenText, string warningCode)
		{
			// The template receives the token text as argument 0 and the one-based line, StartLine
			// + 1, as argument 1.
			throw new ExecutionWarningException(string.Format(CultureInfo.CurrentCulture, errorMessageTemplate, tokenText, StartLine + 1), warningCode, base.Context.CategoryId);
		}
	}
}
