/*
 * Problem exception with no entities to report.
 */
using System;

namespace GalmeRel.Shapes2
{
  public class UnknownAlgorithmProblemException : AlgorithmProblemException
  {
    /// <summary>
    /// Both non-message constructors pass 0.0f to the base constructor.
    /// </summary>
    public UnknownAlgorithmProblemException() : base(0.0f){}
    public UnknownAlgorithmProblemException(Exception exception) : base(0.0f, exception){}
    public UnknownAlgorithmProblemException(string message) : base(message){}

    /// <summary>
    /// Returns an empty string, so this exception adds no entity construction code.
    /// </summary>
    protected override string MakeEntitiesConstructionCodeImpl()
    {
      return string.Empty;
    }
  }
}
