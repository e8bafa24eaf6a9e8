/*
 * Describes an item with an id, a name and a callback that produces a string value.
 */
namespace Priteza.Datamodel
{
  public delegate string GetValueDelegate (params object[] parameters);
  
  public interface IValuable
  {
    int Id { get; }
    string Name { get; }
    GetValueDelegate GetValue { get; }
  }
}
