namespace ZENMEREX.NCapture.IE.Extension.Core
{
	using System;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// Represets an derived exception of <see cref="ApplicationException"/> for authentication issues
	/// </summary>
	[Serializable]
	public class AuthenticationException : ApplicationException
	{
		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		public AuthenticationException() 
		{
		}
		
		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="aMessage">The message that describes the error.</param>
		public AuthenticationException(string aMessage) : base(aMessage)
		{
		}

		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="aMessage">The message that describes the error.</param>
		/// <param name="anInnerException">The exception that is the cause of the current exception.</param>
		public AuthenticationException(string aMessage, Exception anInnerException) : base(aMessage, anInnerException)
		{
		}

		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="anInfo">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="aContext">The StreamingContext that contains contextual information about the source or destination.</param>
		protected AuthenticationException(SerializationInfo anInfo, StreamingContext aContext) : base(anInfo, aContext)
		{
		}
	}
	
	/// <summary>
	/// Represets an derived exception of <see cref="ApplicationException"/> for access permission issues
	/// </summary>
	[Serializable]
	public class NoWriteAccessException : ApplicationException
	{
		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		public NoWriteAccessException() 
		{
		}
		
		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="aMessage">The message that describes the error.</param>
		public NoWriteAccessException(string aMessage) : base(aMessage)
		{
		}

		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="aMessage">The message that describes the error.</param>
		/// <param name="anInnerException">The exception that is the cause of the current exception.</param>
		public NoWriteAccessException(string aMessage, Exception anInnerException) : base(aMessage, anInnerException)
		{
		}

		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="anInfo">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="aContext">The StreamingContext that contains contextual information about the source or destination.</param>
		protected NoWriteAccessException(SerializationInfo anInfo, StreamingContext aContext) : base(anInfo, aContext)
		{
		}
	}

    /// <summary>
    /// Represets an derived exception of <see cref="ApplicationException"/> for fail to write error
    /// </summary>
    [Serializable]
    public class FailToWriteException : ApplicationException
    {
        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        public FailToWriteException() 
        {
        }
		
        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="aMessage">The message that describes the error.</param>
        public FailToWriteException(string aMessage) : base(aMessage)
        {
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="aMessage">The message that describes the error.</param>
        /// <param name="anInnerException">The exception that is the cause of the current exception.</param>
        public FailToWriteException(string aMessage, Exception anInnerException) : base(aMessage, anInnerException)
        {
        }

        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="anInfo">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="aContext">The StreamingContext that contains contextual information about the source or destination.</param>
        protected FailToWriteException(SerializationInfo anInfo, StreamingContext aContext) : base(anInfo, aContext)
        {
        }
    }
}
