/*
 * Handles errors during a documenter operation according to Mode: it asks the user, skips silently
 * or aborts. Skipped errors go to the error list as warnings. An abort logs the error with its own
 * category and throws OperationCanceledException.
 */
using Devart.Shell;
using System;
using System.Windows.Forms;

namespace Devart.SytaTor.Documenter.IntegrationSupport
{
	class ErrorHandlingObserver : ErrorHandlingObserverWrapper
	{
		private readonly IDocument document;
		/// <summary>
		/// One lock per instance, so concurrent errors are asked about one at a time and each sees
		/// any Mode change made by the previous answer.
		/// </summary>
		private readonly object locker = new object();

		public ErrorHandlingObserver(IDocument document)
		{
			this.document = document;
		}

		public override bool ProcessException(Exception e, ErrorCategory category)
		{
			lock (locker)
			{
				if (Mode == ErrorHandlingMode.QuerySkip)
				{
					var result =
						ServiceManager.Messages.ShowMessage(
							document?.Window as IWin32Window,
							GetMessage(e),
							ServiceManager.Messages.DefaultCaption,
							new[] { GlossaryRes.IgnoreButton, GlossaryRes.IgnoreAllErrors, GlossaryRes.AbortButton},
							0,
							2,
							MessageIcon.Error);

					switch (result)
					{
						// Button index 1 (ignore all) stops further prompts, and 2 (abort)
						// switches to raising. Index 0 keeps QuerySkip, so the next error asks
						// again.
						case 1:
							Mode = ErrorHandlingMode.AlwaysSkip;
							break;
						case 2:
							Mode = ErrorHandlingMode.Raise;
							break;
					}
				}

				if (Mode == ErrorHandlingMode.Raise)
				{
					AddError(e, category);

					throw new OperationCanceledException(SR.UserAbort);
				}

				AddError(e, ErrorCategory.Warning);
				return true;
			}
		}

		public override void Reset()
		{
			Mode = ErrorHandlingMode.QuerySkip;
		}

		private void AddError(Exception e, ErrorCategory c)
		{
			Integration.ErrorList.Add(new Error(c, Wrap(e)){ErrorProvider = document as IErrorProvider, Moniker = document.Moniker});
		}

		private Exception Wrap(Exception e)
		{
			return Wrap(e, GetDatabaseName(e));
		}

		/// <summary>
		/// Only exceptions that carry a database name are wrapped, and the original is kept as the
		/// inner exception.
		/// </summary>
		Exception Wrap(Exception e, string databaseName)
		{
			return string.IsNullOrEmpty(databaseName)
				? e
				: new DocumenterException(string.Format(DocumenterSR.ErrorDatabaseModelFailed, databaseName), e, databaseName);
		}
	}
}
