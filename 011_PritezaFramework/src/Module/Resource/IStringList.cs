/*
 * String-keyed list with an indexer for reading and writing values, plus its collection of keys.
 */
using System.Collections;

namespace Priteza.Framework.Module.Resource
{
	public interface IStringList
	{
		string this[string key] { get;set;}
		ICollection Keys { get;}
	}
}
