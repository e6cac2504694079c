/*
 * A four-item tuple whose equality, hashing and ordering are all delegated to
 * TupleComparer.Default, plus a list type that builds and appends a tuple in one call. Equals and
 * GetHashCode go through the same per-item equality comparers, so equal tuples hash alike.
 * Ordering compares Item1 to Item4 in turn with each type's default comparer. Both interface
 * implementations are explicit, so CompareTo is reachable only through IComparable.
 */
namespace NorbeVel {
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Define a tuple with 4 values.
	/// Copied mostly from http://msdn.microsoft.com/en-us/library/dd383083.aspx
	/// </summary>
	/// <typeparam name="T1">Type of item 1.</typeparam>
	/// <typeparam name="T2">Type of item 2.</typeparam>
	/// <typeparam name="T3">Type of item 3.</typeparam>
	/// <typeparam name="T4">Type of item 4.</typeparam>
	[Serializable]
	public class Tuple<T1, T2, T3, T4> : IEquatable<Tuple<T1, T2, T3, T4>>, System.IComparable<Tuple<T1, T2, T3, T4>> {
		/// <summary>
		/// Item 1
		/// </summary>
		public T1 Item1 { get; private set; }
		/// <summary>
		/// Item 2
		/// </summary>
		public T2 Item2 { get; private set; }
		/// <summary>
		/// Item 3
		/// </summary>
		public T3 Item3 { get; private set; }
		/// <summary>
		/// Item 4
		/// </summary>
		public T4 Item4 { get; private set; }

		/// <summary>
		/// Constructor from 4 items
		/// </summary>
		/// <param name="item1">Item 1</param>
		/// <param name="item2">Item 2</param>
		/// <param name="item3">Item 3</param>
		/// <param name="item4">Item 4</param>
		public Tuple(T1 item1, T2 item2, T3 item3, T4 item4) {
			// The setters are private, so the four items cannot be replaced after construction,
			// though a mutable item can still change internally.
			Item1 = item1;
			Item2 = item2;
			Item3 = item3;
			Item4 = item4;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj) {
			// A null argument or an object of another type, including a tuple with different type
			// arguments, becomes null here and compares unequal.
			var other = obj as Tuple<T1, T2, T3, T4>;
			return ((IEquatable<Tuple<T1, T2, T3, T4>>)this).Equals(other);
		}

		#region IEquatable<Tuple<T1,T2,T3,T4>> Members
		bool IEquatable<Tuple<T1, T2, T3, T4>>.Equals(Tuple<T1, T2, T3, T4> other) {
			// This tuple is passed as x and is never null, so a null other always gives false.
			return TupleComparer<T1, T2, T3, T4>.Default.Equals(this, other);
		}
		#endregion

		#region IComparable<Tuple<T1,T2,T3,T4>> Members
		int IComparable<Tuple<T1, T2, T3, T4>>.CompareTo(Tuple<T1, T2, T3, T4> other) {
			// A null other sorts first, so CompareTo returns 1 for it.
			return TupleComparer<T1, T2, T3, T4>.Default.Compare(this, other);
		}
		#endregion

		/// <summary>
		/// Serves as a hash function for this type.
		/// </summary>
		/// <returns>A hash code for the current System.Object.</returns>
		public override int GetHashCode() {
			// Uses the same comparers as Equals, so two equal tuples get the same hash.
			return TupleComparer<T1, T2, T3, T4>.Default.GetHashCode(this);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString() {
			// Null items print as nothing, so a tuple of four nulls shows "(, , , )".
			return "(" + Item1 + ", " + Item2 + ", " + Item3 + ", " + Item4 + ")";
		}
	}

	/// <summary>
	/// Helper class for comparing Tuple objects.
	/// </summary>
	/// <typeparam name="T1">Type of first object to compare.</typeparam>
	/// <typeparam name="T2">Type of second object to compare.</typeparam>
	/// <typeparam name="T3">Type of third object to compare.</typeparam>
	/// <typeparam name="T4">Type of fourth object to compare.</typeparam>
	public class TupleComparer<T1, T2, T3, T4> : IComparer<Tuple<T1, T2, T3, T4>>, IEqualityComparer<Tuple<T1, T2, T3, T4>> {
		/// <summary>
		/// Per-item equality comparers used by Equals and GetHashCode, but not by Compare.
		/// </summary>
		private IEqualityComparer<T1> comparer1;
		private IEqualityComparer<T2> comparer2;
		private IEqualityComparer<T3> comparer3;
		private IEqualityComparer<T4> comparer4;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="comparer1">The comparer to use for comparing Tuple&lt;T1, T2, T3, T4&gt;.Item1.</param>
		/// <param name="comparer2">The comparer to use for comparing Tuple&lt;T1, T2, T3, T4&gt;.Item2.</param>
		/// <param name="comparer3">The comparer to use for comparing Tuple&lt;T1, T2, T3, T4&gt;.Item3.</param>
		/// <param name="comparer4">The comparer to use for comparing Tuple&lt;T1, T2, T3, T4&gt;.Item4.</param>
		public TupleComparer(IEqualityComparer<T1> comparer1, IEqualityComparer<T2> comparer2, IEqualityComparer<T3> comparer3, IEqualityComparer<T4> comparer4) {
			// A null comparer falls back to the type's default comparer, which is how Default is
			// built.
			this.comparer1 = comparer1 ?? EqualityComparer<T1>.Default;
			this.comparer2 = comparer2 ?? EqualityComparer<T2>.Default;
			this.comparer3 = comparer3 ?? EqualityComparer<T3>.Default;
			this.comparer4 = comparer4 ?? EqualityComparer<T4>.Default;
		}

		/// <summary>
		/// Compares two Tuple&lt;T1,T2,T3,T4&gt;
		/// </summary>
		/// <param name="x">A tuple.</param>
		/// <param name="y">Another tuple.</param>
		public int Compare(Tuple<T1, T2, T3, T4> x, Tuple<T1, T2, T3, T4> y) {
			// Null sorts before any tuple, and two nulls compare as equal.
			if (x == null && y == null) return 0;
			if (x == null) return -1;
			if (y == null) return 1;
			// Items are compared in order, and the first non-zero result decides: (1, "b", …)
			// against (1, "c", …) ties on Item1 and is ordered by Item2. Comparer<T>.Default
			// throws ArgumentException when an item type implements no comparison interface.
			int r = System.Collections.Generic.Comparer<T1>.Default.Compare(x.Item1, y.Item1);
			if (r != 0) return r;
			r = System.Collections.Generic.Comparer<T2>.Default.Compare(x.Item2, y.Item2);
			if (r != 0) return r;
			r = System.Collections.Generic.Comparer<T3>.Default.Compare(x.Item3, y.Item3);
			if (r != 0) return r;
			r = System.Collections.Generic.Comparer<T4>.Default.Compare(x.Item4, y.Item4);
			return r;
		}

		/// <summary>
		/// Determines whether the specified objects are equal.
		/// </summary>
		/// <param name="x">Tuple one.</param>
		/// <param name="y">Tuple two.</param>
		/// <returns>true if the specified objects are equal; otherwise, false.</returns>
		public bool Equals(Tuple<T1, T2, T3, T4> x, Tuple<T1, T2, T3, T4> y) {
			// Both null are equal and one null is not. Otherwise all four items must match, and
			// the && chain stops at the first mismatch.
			if (x == null && y == null) return true;
			if (x == null) return false;
			if (y == null) return false;
			return comparer1.Equals(x.Item1, y.Item1) && comparer2.Equals(x.Item2, y.Item2) && comparer3.Equals(x.Item3, y.Item3) && comparer4.Equals(x.Item4, y.Item4);
		}

		/// <summary>
		/// Returns a hash code for the specified object.
		/// </summary>
		/// <param name="obj">The System.Object for which a hash code is to be returned.</param>
		/// <exception cref="System.ArgumentNullException">
		/// The type of obj is a reference type and obj is null.
		/// </exception>
		/// <returns>A hash code for the specified object.</returns>
		public int GetHashCode(Tuple<T1, T2, T3, T4> obj) {
			// Each item's hash comes from the same comparer that Equals uses, so tuples equal
			// under this comparer feed identical values into the combination.
			return Tuple.CombineHashCodes(comparer1.GetHashCode(obj.Item1),
				comparer2.GetHashCode(obj.Item2),
				comparer3.GetHashCode(obj.Item3),
				comparer4.GetHashCode(obj.Item4));
		}

		/// <summary>
		/// Returns the default TupleComparer&lt;T1,T2,T3,T4&gt;
		/// </summary>
		public static readonly TupleComparer<T1, T2, T3, T4> Default = new TupleComparer<T1, T2, T3, T4>(null, null, null, null);
	}
	
	/// <summary>
	/// Helper tuple class that adds an Add method for ease of use.
	/// </summary>
	/// <typeparam name="T1">Type of item 1.</typeparam>
	/// <typeparam name="T2">Type of item 2.</typeparam>
	/// <typeparam name="T3">Type of item 3.</typeparam>
	/// <typeparam name="T4">Type of item 4.</typeparam>
	public class TupleList<T1, T2, T3, T4> : List<Tuple<T1, T2, T3, T4>> {
		/// <summary>
		/// Creates a Tuple&lt;T1,T2,T3,T4&gt; with the specified items and adds it to this list.
		/// </summary>
		/// <param name="item1">The first item.</param>
		/// <param name="item2">The second item.</param>
		/// <param name="item3">The third item.</param>
		/// <param name="item4">The fourth item.</param>
		/// <returns>The new item added to the list.</returns>
		public Tuple<T1, T2, T3, T4> Add(T1 item1, T2 item2, T3 item3, T4 item4) {
			var tuple = new Tuple<T1, T2, T3, T4>(item1, item2, item3, item4);
			// The argument is a tuple, so this call resolves to List.Add and does not recurse into
			// this overload.
			this.Add(tuple);
			// Returning the tuple lets the caller keep a reference to the element just added.
			return tuple;
		}
	}

	/// <summary>
	/// Static class for Tuple&lt;T1,T2,T3,T4&gt;.
	/// </summary>
	internal static class Tuple {
		/// <summary>
		/// Combines four hash codes into one, so that the same hashes in another order give another result.
		/// </summary>
		public static int CombineHashCodes(int h1, int h2, int h3, int h4) {
			return unchecked(((h1 * 31 + h2) * 31 + h3) * 31 + h4);
		}
	}
}
