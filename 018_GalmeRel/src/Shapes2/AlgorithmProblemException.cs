using System;

namespace GalmeRel.Shapes2
{
  /// <summary>
  /// A geometric algorithm gave up on its input. The message carries the epsilon used and C# code
  /// that rebuilds the input entities, so the failing case can be replayed.
  /// </summary>
  public abstract class AlgorithmProblemException : Exception
  {
    public readonly float Epsilon;

    protected AlgorithmProblemException(float epsilon)
    {
      Epsilon = epsilon;
    }

    protected AlgorithmProblemException(float epsilon, Exception exception) : base(null, exception)
    {
      Epsilon = epsilon;
    }

    protected AlgorithmProblemException(string message) : base(message)
    {
    }

    public override string Message
    {
      get
      {
        var code = MakeEntitiesConstructionCodeImpl();
        if (string.IsNullOrEmpty(code))
          return base.Message;
        return base.Message + " Epsilon: " + Epsilon.ToString(System.Globalization.CultureInfo.InvariantCulture) + "f; " + code;
      }
    }

    /// <summary>
    /// Returns C# statements that rebuild the entities the algorithm failed on.
    /// </summary>
    protected abstract string MakeEntitiesConstructionCodeImpl();
  }
}
