using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.UI.Messages
{
  /// <summary>
  /// Сообщение о смене активного инструмента
  /// </summary>
  public class ChangeCurrentToolTypeMessage : IMessage
  {
    /// <summary>
    /// Set once in the constructor and never changed, so a message always reports the tool it was
    /// created with.
    /// </summary>
    ToolTypes toolType;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="toolType">Новый тип активного инструмента</param>
    public ChangeCurrentToolTypeMessage(ToolTypes toolType)
    {
      // The value is stored as given; no check is made that it is a valid tool type.
      this.toolType = toolType;
    }

    /// <summary>
    /// Тип активного инструмента
    /// </summary>
    public ToolTypes ToolType
    {
      get
      {
        return this.toolType;
      }
    }

    /// <summary>
    /// The message is made without a sender, so this is null.
    /// </summary>
    public object Sender => null;
  }
}
