/*
 * Holds a project identifier string, given at construction and settable later.
 */
namespace Priteza.Framework.UI
{
  public class Priteza360ProjectInfo
  {
    public string ProjectID { get; set; }

    public Priteza360ProjectInfo(string id)
    {
      ProjectID = id;
    }
  }
}
