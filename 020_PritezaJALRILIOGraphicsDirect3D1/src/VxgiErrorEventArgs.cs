/*
 * Carries the source file, line number and description of a VXGI error to event handlers. All
 * three are set once in the constructor and exposed only through read-only properties.
 */
using System;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
  public class VxgiErrorEventArgs : EventArgs
  {
    private String m_refFile;
    private int m_Line;
    private String m_refErrorDesc;

    public VxgiErrorEventArgs( String file, int line, String errorDesc )
    {
      m_refFile = file;
      m_Line = line;
      m_refErrorDesc = errorDesc;
    }

    public String File
    {
      get
      {
        return m_refFile;
      }
    }
    public int Line
    {
      get
      {
        return m_Line;
      }
    }
    public String ErrorDesc
    {
      get
      {
        return m_refErrorDesc;
      }
    }
  }
}
