/*
 * Application exception that carries, besides the message and inner exception, the MethodBase of
 * the method that raised it. The shorter constructors all chain to the three-argument one and pass
 * null for what they omit, so CurrentMethod is null unless it is given.
 */
using System.Reflection;
namespace NorbeVel {
	using System;

	/// <summary>
    /// Base exception class for exceptions thrown by Ixvelia projects.
	/// </summary>
	public class IxveliaException : ApplicationException {

		/// <summary>
		/// Method in which the exception was thrown.
		/// </summary>
		public MethodBase CurrentMethod { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">Inner exception, if any.</param>
		/// <param name="currentMethod">Method in which the exception is thrown.</param>
		public IxveliaException(string message, Exception innerException, MethodBase currentMethod)
			: base(message, innerException) {
			// Set only here, and the private setter keeps it fixed afterwards. IxveliaUtils
			// passes MethodInfo.GetCurrentMethod() from its catch blocks.
			CurrentMethod = currentMethod;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		/// <param name="innerException">Inner exception, if any.</param>
		public IxveliaException(string message, Exception innerException)
			: this(message, innerException, null) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		/// <param name="currentMethod">Method in which the exception is thrown.</param>
		public IxveliaException(string message, MethodBase currentMethod)
			: this(message, null, currentMethod) {
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Error message</param>
		public IxveliaException(string message)
			: this(message, null, null) {
		}
		
	}
}
