/*
 * Carries a new work mode and the object that sent it, both fixed in the constructor and exposed
 * read-only.
 */
using System.Xml.Serialization;

namespace Priteza.Framework.UI.Messages
{
  /// <summary>
  /// Сообщение о смене активного представления на чертеже
  /// </summary>
  public class ChangeUIModeMessage : IMessage
  {
    private WorkModes workMode;
    /// <summary>
    /// Supplied by the caller and stored without checks, so it may be null.
    /// </summary>
    private object sender;

    public ChangeUIModeMessage(
      object sender,
      WorkModes workMode)
    {
      this.sender = sender;
      this.workMode = workMode;
    }

    public WorkModes WorkMode
    {
      get
      {
        return this.workMode;
      }
    }

    public object Sender
    {
      get
      {
        return this.sender;
      }
    }

  }
}
