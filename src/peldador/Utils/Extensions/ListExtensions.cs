/*
 * List helpers. RepeatUntil runs the action on each element in order and stops after the first one
 * for which until answers true. The list is walked by index and the walk ends there, so until may
 * remove that element from the list.
 */
using System;
using System.Collections.Generic;

namespace peldador.Utils.Extensions
{
	public static class ListExtensions
	{
		public static void RepeatUntil<T>(this List<T> list, Action<T> action, Func<T, bool> until)
		{
			for (int i = 0; i < list.Count; i++)
			{
				T element = list[i];
				action(element);
				if (until(element))
				{
					break;
				}
			}
		}
	}
}
