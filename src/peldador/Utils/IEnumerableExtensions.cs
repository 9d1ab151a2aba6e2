/*
 * The project's own LINQ: the sequence helpers the code calls on arrays, lists and other
 * enumerables. Unlike System.Linq, First and Last give default (null) instead of throwing when
 * nothing matches, and Except removes a single element.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace peldador.Utils {
	public static class IEnumerableExtensions {

		public static IEnumerable<int> Range ( int start, int count ) {
			for ( int i = 0; i < count; i++ ) {
				yield return start + i;
			}
		}

		public static IEnumerable<T> Where<T> ( this IEnumerable<T> source, Func<T, bool> predicate ) {
			foreach ( T element in source ) {
				if ( predicate( element ) ) {
					yield return element;
				}
			}
		}

		public static IEnumerable<TResult> Select<T, TResult> ( this IEnumerable<T> source, Func<T, TResult> selector ) {
			foreach ( T element in source ) {
				yield return selector( element );
			}
		}

		public static IEnumerable<T> Cast<T> ( this IEnumerable source ) {
			foreach ( object element in source ) {
				yield return (T) element;
			}
		}

		/// <summary>Every element but those equal to the given one.</summary>
		public static IEnumerable<T> Except<T> ( this IEnumerable<T> source, T element ) {
			return source.Where( other => !EqualityComparer<T>.Default.Equals( other, element ) );
		}

		public static IEnumerable<T> Reverse<T> ( this IEnumerable<T> source ) {
			T[] lElements = source.ToArray();
			Array.Reverse( lElements );
			return lElements;
		}

		/// <summary>A stable ascending sort by the selected key.</summary>
		public static IEnumerable<T> NewOrderBy<T, TKey> ( this IEnumerable<T> source, Func<T, TKey> keySelector ) {
			List<T> lSorted = new List<T>();
			List<TKey> lKeys = new List<TKey>();
			foreach ( T element in source ) {
				TKey lKey = keySelector( element );
				int lIndex = lKeys.Count;
				while ( lIndex > 0 && Comparer<TKey>.Default.Compare( lKeys[lIndex - 1], lKey ) > 0 ) {
					lIndex--;
				}
				lKeys.Insert( lIndex, lKey );
				lSorted.Insert( lIndex, element );
			}
			return lSorted;
		}

		public static T First<T> ( this IEnumerable<T> source ) {
			foreach ( T element in source ) {
				return element;
			}
			return default( T );
		}

		/// <summary>The first element that matches, or default (null) when none does.</summary>
		public static T First<T> ( this IEnumerable<T> source, Func<T, bool> predicate ) {
			return source.Where( predicate ).First();
		}

		public static T Last<T> ( this IEnumerable<T> source ) {
			T lLast = default( T );
			foreach ( T element in source ) {
				lLast = element;
			}
			return lLast;
		}

		public static bool Any<T> ( this IEnumerable<T> source, Func<T, bool> predicate ) {
			foreach ( T element in source ) {
				if ( predicate( element ) ) {
					return true;
				}
			}
			return false;
		}

		public static bool TrueForAll<T> ( this IEnumerable<T> source, Func<T, bool> predicate ) {
			return !source.Any( element => !predicate( element ) );
		}

		public static bool Contains<T> ( this IEnumerable<T> source, T element ) {
			return source.Any( other => EqualityComparer<T>.Default.Equals( other, element ) );
		}

		public static int Count<T> ( this IEnumerable<T> source ) {
			int lCount = 0;
			foreach ( T element in source ) {
				lCount++;
			}
			return lCount;
		}

		public static float Sum<T> ( this IEnumerable<T> source, Func<T, float> selector ) {
			float lSum = 0;
			foreach ( T element in source ) {
				lSum += selector( element );
			}
			return lSum;
		}

		public static T[] ToArray<T> ( this IEnumerable<T> source ) {
			return new List<T>( source ).ToArray();
		}

		/// <summary>Runs the action on each element of a snapshot, so the action may change the source.</summary>
		public static void ForEach<T> ( this IEnumerable<T> source, Action<T> action ) {
			foreach ( T element in source.ToArray() ) {
				action( element );
			}
		}

		/// <summary>
		/// Runs the action on each element in turn and stops after the first element for which
		/// until answers true. It walks a snapshot, so until may remove that element from the source.
		/// </summary>
		public static void RepeatUntil<T> ( this IEnumerable<T> source, Action<T> action, Func<T, bool> until ) {
			foreach ( T element in source.ToArray() ) {
				action( element );
				if ( until( element ) ) {
					return;
				}
			}
		}
	}
}
