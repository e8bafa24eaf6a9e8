/*
 * Abstract contract for an id-to-string lookup that also exposes its entry count and keys.
 */
namespace Priteza.Framework.Module.Resource
{
    public abstract class AbstractStringTranslator
    {
        public abstract string this[string id]{ get; set;}
        public abstract int Count { get; }
        public abstract System.Collections.IEnumerable Keys { get; }
    }
}
