/*
 * Exception type for the Sani database layer. The constructors that take an exception copy only
 * its type name and message into this exception's own message text.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Framework.DB.Sani;

[Serializable]
public class SaniDBException : Exception
{
	public SaniDBException(string message)
		: base(message)
	{
	}

	public SaniDBException(Exception e)
		: base(e.Message)
	{
	}

	public SaniDBException(Exception e, string message)
		: base($"{message}\n because of {e.GetType().Name} : {e.Message}")
	{
	}

	protected SaniDBException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
