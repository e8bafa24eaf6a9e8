using System.Xml.Serialization;

using Priteza.Datamodel.DraftElements;

namespace Priteza.Framework.UI.Messages
{
  /// <summary>
  /// Сообщение о смене активного представления на чертеже
  /// </summary>
  public class ChangeUIModeExMessage : IMessage
  {
    /// <summary>
    /// представление (2D/3D), на котором необходимо активировать данный режим
    /// </summary>
    private readonly string viewName;

    /// <summary>
    /// Mode to activate on the view named by viewName; stored as passed, with no null check.
    /// </summary>
    private AssociatedMode associatedMode;

    private object sender;

    /// <summary>
    /// All three values are fixed at construction; the message exposes only getters, so receivers
    /// cannot alter it.
    /// </summary>
    public ChangeUIModeExMessage(
      object sender,
      string viewName,
      AssociatedMode associatedMode)
    {
      this.sender = sender;
      this.associatedMode = associatedMode;
      this.viewName = viewName;
    }

    /// <summary>
    /// Присоединенный режим
    /// </summary>
    public AssociatedMode AssociatedMode
    {
      get
      {
        return this.associatedMode;
      }
    }

    /// <summary>
    /// Название представления (2D/3D), на котором необходимо активировать данный режим
    /// </summary>
    public string ViewName
    {
      get
      {
        return this.viewName;
      }
    }

    /// <summary>
    /// The object that raised the change, given back to receivers unchanged; it may be null if the
    /// caller passed null.
    /// </summary>
    public object Sender
    {
      get
      {
        return this.sender;
      }
    }
  }
}
