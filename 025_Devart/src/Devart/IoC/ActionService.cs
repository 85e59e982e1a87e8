/*
 * Looks up action objects by type, first through its own IocServiceProvider wrapped around the
 * given IServiceProvider and then through an optional fallback IActionService. If neither has the
 * action, GetAction throws InvalidOperationException. The RegisterAction and UnregisterAction
 * methods change only the own provider, so the fallback is only ever read from here. ExecuteAction
 * resolves the action first and then returns the result of its Execute call.
 */
using System;

namespace Devart.IoC
{
	public class ActionService : IActionService
	{
		private readonly IocServiceProvider _iocSvcProvider;

		private readonly IActionService _actionSvc;

		public ActionService(IServiceProvider svcProvider) : this(svcProvider, null)
		{
		}

		public ActionService(IServiceProvider svcProvider, IActionService actionSvc)
		{
			_actionSvc = actionSvc;
			_iocSvcProvider = new IocServiceProvider(svcProvider);
		}

		public IAction this[Type actionType] => GetAction(actionType);

		public IAction GetAction(Type actionType)
		{
			if (_iocSvcProvider.CanResolve(actionType))
			{
				return (IAction)_iocSvcProvider.Resolve(actionType);
			}
			// Reached only when the own provider cannot resolve the type, so a local registration
			// hides a fallback action of the same type.
			if (_actionSvc != null)
			{
				return _actionSvc.GetAction(actionType);
			}
			throw new InvalidOperationException($"Action {actionType} not found");
		}

		public T GetAction<T>() where T : IAction
		{
			// Casting through object lets the IAction result be converted to the type parameter T.
			return (T)(object)GetAction(typeof(T));
		}

		public bool HasAction(Type actionType)
		{
			return _iocSvcProvider.CanResolve(actionType) || (_actionSvc != null && _actionSvc.HasAction(actionType));
		}

		public bool HasAction<T>() where T : IAction
		{
			return HasAction(typeof(T));
		}

		public void RegisterAction<TAction>() where TAction : IAction
		{
			RegisterAction(typeof(TAction));
		}

		public void RegisterAction(Type actionType)
		{
			// The type is registered as its own implementor with the Singletone lifestyle.
			_iocSvcProvider.Add(actionType, actionType, IocLifestyle.Singletone);
		}

		public void RegisterAction(Type actionType, IAction action)
		{
			_iocSvcProvider.Add(actionType, action);
		}

		public void RegisterAction(Type actionType, Type actionInstanceType)
		{
			_iocSvcProvider.Add(actionType, actionInstanceType);
		}

		public void UnregisterAction(Type actionType)
		{
			_iocSvcProvider.Remove(actionType);
		}

		public bool ExecuteAction(Type actionType, params object[] args)
		{
			IAction action = GetAction(actionType);
			// GetAction throws rather than returning null when nothing is found, so this null
			// check only covers a resolver or fallback that returns null.
			return action != null && action.Execute(args);
		}

		public bool ExecuteAction<T>(params object[] args) where T : IAction
		{
			return ExecuteAction(typeof(T), args);
		}
	}
}
