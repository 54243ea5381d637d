namespace ZENMEREX.NCapture.IE.Extension.Core
{
	using System;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// Represets an derived exception of <see cref="ApplicationException"/> for facebook related issues
	/// </summary>
	[Serializable]
	public class FacebookUserPostRequestException : ApplicationException
	{
		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		public FacebookUserPostRequestException() 
		{
		}
		
		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="aMessage">The message that describes the error.</param>
		public FacebookUserPostRequestException(string aMessage) : base(aMessage)
		{
		}

		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="aMessage">The message that describes the error.</param>
		/// <param name="anInnerException">The exception that is the cause of the current exception.</param>
		public FacebookUserPostRequestException(string aMessage, Exception anInnerException) : base(aMessage, anInnerException)
		{
		}

		/// <summary>
		/// Initializes an instance of this type.
		/// </summary>
		/// <param name="anInfo">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="aContext">The StreamingContext that contains contextual information about the source or destination.</param>
		protected FacebookUserPostRequestException(SerializationInfo anInfo, StreamingContext aContext) : base(anInfo, aContext)
		{
		}
	}
}
