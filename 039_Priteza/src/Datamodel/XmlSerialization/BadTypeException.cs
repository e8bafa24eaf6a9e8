using System;

namespace Priteza.Datamodel.XmlSerialization
{
  /// <summary>
  /// Exception about bad type.
  /// </summary>
  public class BadTypeException : Exception
  {
    /// <summary>
    /// Null unless a constructor taking a Type received one.
    /// </summary>
    readonly Type m_type;

    #region Properties

    /// <summary>
    /// The type that causes the exception.
    /// </summary>
    public Type Type
    {
      get { return m_type; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Every constructor ends in the three-argument one. The Type-only form supplies the fixed XML
    /// serialization message.
    /// </summary>
    public BadTypeException()
      : this((Type)null)
    { }

    public BadTypeException(Type type)
      : this("Type was not suitable for xml serialization engine.", null, type)
    { }

    public BadTypeException(string message)
      : this(message, (Exception)null)
    { }

    public BadTypeException(string message, Type type)
      : this(message, null, type)
    { }

    public BadTypeException(string message, Exception inner)
      : this(message, inner, null)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="BadTypeException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="inner">The inner.</param>
    /// <param name="type">The type.</param>
    public BadTypeException(string message, Exception inner, Type type)
      : base(message, inner)
    {
      m_type = type;
    }
    #endregion
  }
}
