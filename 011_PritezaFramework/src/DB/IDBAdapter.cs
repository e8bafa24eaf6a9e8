namespace Priteza.Framework.DB
{
    /// <summary>
    /// Common type of the catalogue database adapters (tiles, sanitary objects, edges, grouts,
    /// material library, Drametro connection points) that the DB managers hold. Each adapter kind
    /// declares its own connection and query members in its own interface.
    /// </summary>
    public interface IDBAdapter
    {
    }
}
