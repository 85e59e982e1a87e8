/*
 * Runs the action on each item in turn, in one enumeration of the sequence.
 */
using System;
using System.Collections.Generic;

namespace Devart.SytaTor.Utils
{
	public static class EnumerableExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
			{
				action(item);
			}
		}
	}
}
