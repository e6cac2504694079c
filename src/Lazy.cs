/*
 * Defers creating a value until Value is first read, then keeps returning that same value. The
 * static Lazy class only offers Create shortcuts that infer T. The created flag guards the call to
 * the constructor delegate, and an optional lock object makes that call happen once even when
 * several threads read Value first at the same time.
 */
namespace NorbeVel {
	using System;

	/// <summary>
	/// Wraps an object that is instantiated when its Value property is accessed.
	/// </summary>
	/// <remarks>
	/// Lazy(T) and its static class Lazy are planned to be included in .NET 4.0.
	/// We wrote our implementation so as to have a similar interface with the .NET implementation.
	/// See http://msdn.microsoft.com/en-us/library/dd642331.aspx
	/// </remarks>
	/// <typeparam name="T">Type of the object to wrap.</typeparam>
	public class Lazy<T> {
		private Func<T> constructor;
		private T value;
		private bool created;
		/// <summary>
		/// Null when the instance was built without locking; whether it is null alone selects the
		/// locked path in Value.
		/// </summary>
		private object syncRoot;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="constructor">Function that returns the wrapped instance.</param>
		/// <param name="loadWithLock">Indicates whether the object will be instantiated with a lock.</param>
		public Lazy(Func<T> constructor, bool loadWithLock) {
			if (constructor == null) throw new ArgumentNullException("constructor");
			this.constructor = constructor;
			if (loadWithLock) {
				syncRoot = new object();
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="constructor">Function that returns the wrapped instance.</param>
		public Lazy(Func<T> constructor)
			: this(constructor, false) {
		}

		/// <summary>
		/// Gets the wrapped instance.
		/// </summary>
		public T Value {
			get {
				if (!created) {
					if (syncRoot != null) {
						lock (syncRoot) {
							// We have to check again inside, because the first check is cheap for repeated calls, but the lock will be acquired normally if called concurrently.
							if (!created) {
								// If the delegate throws, created stays false, so the next read of
								// Value calls it again.
								value = constructor();
								created = true;
							}
						}
					} else {
						// Since no lock is created, we do the same thing as above.
						value = constructor();
						// A null result still counts as created and is not recomputed. Without the
						// lock, threads that read Value together before this flag is set may each
						// run the constructor.
						created = true;
					}
				}
				return value;
			}
		}

		/// <summary>
		/// Override of ToString to defer to the wrapped instance.
		/// </summary>
		/// <returns>The result of ToString() called in the wrapped value.</returns>
		public override string ToString() {
			// Reading Value here creates the wrapped object if it does not exist yet.
			if (Value == null) return typeof(T).FullName + " (Empty)";
			return Value.ToString();
		}
	}

	/// <summary>
	/// Static class for Lazy&lt;T&gt;.
	/// </summary>
	public static class Lazy {
		/// <summary>
		/// Creates a Lazy&lt;T&gt; object.
		/// </summary>
		/// <typeparam name="T">Type to wrap.</typeparam>
		/// <param name="constructor">Function that instantiates the wrapped type.</param>
		/// <param name="loadWithLock">Indicates whether the object will be instantiated with a lock.</param>
		/// <returns>The initialized Lazy&lt;T&gt; object.</returns>
		public static Lazy<T> Create<T>(Func<T> constructor, bool loadWithLock) {
			return new Lazy<T>(constructor, loadWithLock);
		}

		/// <summary>
		/// Creates a Lazy&lt;T&gt; object.
		/// </summary>
		/// <typeparam name="T">Type to wrap.</typeparam>
		/// <param name="constructor">Function that instantiates the wrapped type.</param>
		/// <returns>The initialized Lazy&lt;T&gt; object.</returns>
		public static Lazy<T> Create<T>(Func<T> constructor) {
			return new Lazy<T>(constructor);
		}
	}
}
