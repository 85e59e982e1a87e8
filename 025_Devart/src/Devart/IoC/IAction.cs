/*
 * Interfaces for an action that can be run and a service that looks actions up by type.
 */
using System;

namespace Devart.IoC
{
	public interface IAction
	{
		bool Enabled { get; }

		bool Execute(params object[] args);
	}

	public interface IActionService
	{
		IAction GetAction(Type actionType);

		bool HasAction(Type actionType);
	}
}
