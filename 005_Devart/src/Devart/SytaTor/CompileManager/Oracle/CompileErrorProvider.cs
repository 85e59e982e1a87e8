/*
 * Records each error message's text while forwarding the error to an inner provider, so a caller
 * can check after one run whether that run produced errors. Navigation and removal calls pass
 * straight through when an inner provider is set.
 */
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor.CompileManager.Oracle
{
	internal class CompileErrorProvider : IErrorProvider
	{
		private readonly IErrorProvider _innerProvider;

		private readonly CompileObject _compileObject;

		private readonly StringBuilder _errors = new StringBuilder();

		public CompileErrorProvider(IErrorProvider innerProvider, CompileObject compileObject)
		{
			_innerProvider = innerProvider;
			_compileObject = compileObject;
		}

		public string Errors => _errors.ToString();

		public bool HasErrors => _errors.Length > 0;

		public IError AddError(ErrorCategory category, string message, string description, object source)
		{
			_errors.AppendLine(message);
			// The caller's source is replaced by the compile object, so each reported error points
			// to the object being compiled.
			return _innerProvider.AddError(category, message, description, _compileObject);
		}

		public bool CanNavigate(IError error)
		{
			if (_innerProvider != null)
			{
				return _innerProvider.CanNavigate(error);
			}
			return false;
		}

		public void NavigateToError(IError error)
		{
			if (_innerProvider != null)
			{
				_innerProvider.NavigateToError(error);
			}
		}

		public void OnRemoveError(IError error)
		{
			if (_innerProvider != null)
			{
				_innerProvider.OnRemoveError(error);
			}
		}
	}
}
